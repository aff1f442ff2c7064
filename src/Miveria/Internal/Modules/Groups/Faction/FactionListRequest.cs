/*
 * Requests the list of all factions. The URL has no placeholders, and the reply goes to
 * FactionListResponse.
 */
using Miveria.MiniJSON;
using Miveria.Groups;


namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionListRequest : BaseRequest
    {
        public FactionListRequest(string TAG = null) : base("groups/faction/list", TAG)
        {
        }

        public override string GetURL()
        {
            // The fixed path is used as is, with no string formatting.
            return req_url;
        }

        public override bool ProcessResponse(string output)
        {
            FactionListResponse response = new FactionListResponse(this);
            response.Parse(output);
            return true;
        }
    }
}
