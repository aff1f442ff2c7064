/*
 * Requests the details of one faction and passes the reply to FactionDetailsResponse, which
 * updates the given faction object.
 */
using Miveria.MiniJSON;
using Miveria.Groups;


namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionDetailsRequest : BaseRequest
    {
        private PBFaction faction;

        public FactionDetailsRequest(PBFaction faction, string TAG = null) : base("groups/faction/{0}", TAG)
        {
            this.faction = faction;
        }

        public override string GetURL()
        {
            // Fills the template with faction.id directly, where the other faction requests use
            // IdToString.
            return string.Format(req_url, faction.id);
        }

        public override bool ProcessResponse(string output)
        {
            FactionDetailsResponse response = new FactionDetailsResponse(this, faction);
            response.Parse(output);
            // Always returns true once the response has parsed and raised its event.
            return true;
        }
    }
}
