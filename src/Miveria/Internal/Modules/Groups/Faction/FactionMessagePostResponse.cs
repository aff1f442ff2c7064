/*
 * Turns a faction message post reply into a Faction event. Success raises OnFactionMsgPosted with
 * the sender, the faction and the TAG. Any other status raises OnFactionMsgPostFailed with this
 * response cast to PBException.
 */
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionMessagePostResponse : BaseResponse
    {
        private PBUser user;
        private PBFaction faction;

        public FactionMessagePostResponse(BaseRequest request, PBUser user, PBFaction faction) : base(request)
        {
            this.user = user;
            this.faction = faction;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // The user here is the sender passed to the request. Nothing is read from the
                // reply body.
                Events.Groups.Faction.RaiseEvent("OnFactionMsgPosted", user, faction, request.TAG);
            }
            else
            {
                Events.Groups.Faction.RaiseEvent("OnFactionMsgPostFailed", (PBException)this, request.TAG);
            }
        }
    }
}
