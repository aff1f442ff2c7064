/*
 * Turns the reply to a faction activity post into a Faction event. Success raises
 * OnFactionActivityPosted with the sender, the faction and the TAG. Any other status raises
 * OnFactionActivityPostFailed with this response cast to PBException.
 */
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionActivityPostResponse : BaseResponse
    {
        private PBUser user;
        private PBFaction faction;

        public FactionActivityPostResponse(BaseRequest request, PBUser user, PBFaction faction) : base(request)
        {
            this.user = user;
            this.faction = faction;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // The user is the sender the request was built with, not a value read from the
                // reply.
                Events.Groups.Faction.RaiseEvent("OnFactionActivityPosted", user, faction, request.TAG);
            }
            else
            {
                Events.Groups.Faction.RaiseEvent("OnFactionActivityPostFailed", (PBException)this, request.TAG);
            }
        }
    }
}
