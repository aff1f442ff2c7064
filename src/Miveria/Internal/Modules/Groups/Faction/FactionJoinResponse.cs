/*
 * Turns a faction join reply into a Faction event. Success raises OnFactionJoined with the user
 * and faction from the request plus the TAG. Otherwise it raises OnFactionJoinFailed with this
 * response cast to PBException.
 */
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionJoinResponse : BaseResponse
    {
        private PBUser user;
        private PBFaction faction;

        public FactionJoinResponse(BaseRequest request, PBUser user, PBFaction faction) : base(request)
        {
            this.user = user;
            this.faction = faction;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // Nothing is read from the reply body. The event carries the request's own user
                // and faction objects.
                Events.Groups.Faction.RaiseEvent("OnFactionJoined", user, faction, request.TAG);
            }
            else
            {
                Events.Groups.Faction.RaiseEvent("OnFactionJoinFailed", (PBException)this, request.TAG);
            }
        }
    }
}
