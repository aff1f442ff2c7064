/*
 * Turns a faction details reply into a Faction event. On success it copies the reply's "faction"
 * object into the caller's PBFaction and raises OnFactionDetailsRetrieved with that same instance.
 * Otherwise it raises the failure event with this response as the PBException.
 */
using System.Collections.Generic;
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionDetailsResponse : BaseResponse
    {
        private PBFaction faction;

        public FactionDetailsResponse(BaseRequest request, PBFaction faction) : base(request)
        {
            this.faction = faction;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // convert raw data to dictionary
                Dictionary<string, object> dict = (Dictionary<string, object>)raw_data;

                // parse faction details
                Dictionary<string, object> temp1 = (Dictionary<string, object>)dict["faction"];
                // Updates in place, so the object the caller passed to the request now holds the
                // fetched details.
                faction.update(temp1);

                Events.Groups.Faction.RaiseEvent("OnFactionDetailsRetrieved", faction, request.TAG);
            }
            else
            {
                Events.Groups.Faction.RaiseEvent("OnFactionDetailsFailed", (PBException)this, request.TAG);
            }
        }
    }
}
