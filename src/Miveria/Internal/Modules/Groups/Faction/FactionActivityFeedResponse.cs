/*
 * Turns a faction activity feed reply into a Faction event. After BaseResponse sets the status,
 * success collects the records and raises OnFactionActivityFeedRetrieved with the faction, the
 * records and the TAG. Otherwise it raises the failure event with this response as the
 * PBException.
 */
using System.Collections.Generic;
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionActivityFeedResponse : ActivityFeed.BaseActivityFeedResponse
    {
        private PBFaction faction;

        public FactionActivityFeedResponse(BaseRequest request, PBFaction faction) : base(request)
        {
            this.faction = faction;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // parse activity records
                List<PBActivityRecord> act_records;
                // The base feed response reads the records from the parsed reply into a new list.
                ParseActivityRecords(out act_records);
                
                Events.Groups.Faction.RaiseEvent("OnFactionActivityFeedRetrieved", faction, act_records, request.TAG);
            }
            else
            {
                Events.Groups.Faction.RaiseEvent("OnFactionActivityFeedFailed", (PBException)this, request.TAG);
            }
        }
    }
}
