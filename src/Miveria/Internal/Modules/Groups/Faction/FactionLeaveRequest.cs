/*
 * Asks the server to remove a user from a faction. The ids go in the URL path, and the reply goes
 * to FactionLeaveResponse, which raises the left or leave-failed event.
 */
using Miveria.MiniJSON;
using Miveria.Groups;


namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionLeaveRequest : BaseRequest
    {
        private PBUser user;
        private PBFaction faction;

        public FactionLeaveRequest(PBUser user, PBFaction faction, string TAG = null) : base(REQ_TYPE.HTTP_POST, "groups/faction/{0}/user/{1}/{2}/leave", TAG)
        {
            this.user = user;
            this.faction = faction;
        }

        public override string GetURL()
        {
            // Same slot order as the join request, giving
            // groups/faction/{faction}/user/{mode}/{id}/leave.
            return string.Format(req_url, faction.IdToString(), user.mode, user.id);
        }

        public override bool ProcessResponse(string output)
        {
            FactionLeaveResponse response = new FactionLeaveResponse(this, user, faction);
            response.Parse(output);
            return true;
        }
    }
}
