/*
 * Requests one faction's activity feed. The URL template gets the faction's IdToString value.
 * Paging start and limit (defaults 0 and 100) go to the base feed request, and the reply is handed
 * to FactionActivityFeedResponse.
 */
using Miveria.MiniJSON;
using Miveria.Groups;


namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionActivityFeedRequest : ActivityFeed.BaseActivityFeedRequest
    {
        private PBFaction faction;

        public FactionActivityFeedRequest(PBFaction faction, uint start = 0, uint limit = 100, string TAG = null) : base("groups/faction/{0}/activities", start, limit, TAG)
        {
            this.faction = faction;
        }

        public override string GetURL()
        {
            return string.Format(req_url, faction.IdToString());
        }

        public override bool ProcessResponse(string output)
        {
            FactionActivityFeedResponse response = new FactionActivityFeedResponse(this, faction);
            response.Parse(output);
            // Returns true once the response has raised its event, whether the server reported
            // success or failure.
            return true;
        }
    }
}
