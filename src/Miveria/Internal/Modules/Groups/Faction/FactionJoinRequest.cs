/*
 * Asks the server to add a user to a faction. Everything is carried in the URL path, and the reply
 * goes to FactionJoinResponse, which raises the joined or failed event.
 */
using Miveria.MiniJSON;
using Miveria.Groups;


namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionJoinRequest : BaseRequest
    {
        private PBUser user;
        private PBFaction faction;

        public FactionJoinRequest(PBUser user, PBFaction faction, string TAG = null) : base(REQ_TYPE.HTTP_POST, "groups/faction/{0}/user/{1}/{2}/join", TAG)
        {
            this.user = user;
            this.faction = faction;
        }

        public override string GetURL()
        {
            // The faction id, then the user's mode and id, fill the three slots, giving
            // groups/faction/{faction}/user/{mode}/{id}/join.
            return string.Format(req_url, faction.IdToString(), user.mode, user.id);
        }

        public override bool ProcessResponse(string output)
        {
            FactionJoinResponse response = new FactionJoinResponse(this, user, faction);
            response.Parse(output);
            return true;
        }
    }
}
