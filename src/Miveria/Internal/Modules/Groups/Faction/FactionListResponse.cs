/*
 * Turns a faction list reply into a Faction event. On success it builds a new PBFaction from each
 * entry in the reply's "factions" array and raises OnFactionListRetrieved with the list and the
 * TAG. On any other status it raises OnFactionListFailed with this response as the PBException.
 */
using System.Collections.Generic;
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionListResponse : BaseResponse
    {
        public FactionListResponse(BaseRequest request) : base(request)
        {
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // convert raw data to dictionary
                Dictionary<string, object> dict = (Dictionary<string, object>)raw_data;

                // parse the faction list
                List<PBFaction> faction_list = new List<PBFaction>();

                // The reply must hold a "factions" array, or a KeyNotFoundException or
                // InvalidCastException is thrown. An empty array yields an empty list and still
                // raises the success event.
                List<object> temp0 = (List<object>)dict["factions"];
                foreach (object item in temp0)
                {
                    // convert item raw data to dictionary
                    Dictionary<string, object> dict_item = (Dictionary<string, object>)item;

                    // parse faction details
                    PBFaction faction = new PBFaction();
                    // Each entry must be a JSON object. It fills a fresh PBFaction, so the list
                    // shares no instances with the caller's faction objects.
                    faction.update(dict_item);

                    // add to faction list
                    faction_list.Add(faction);
                }

                Events.Groups.Faction.RaiseEvent("OnFactionListRetrieved", faction_list, request.TAG);
            }
            else
            {
                Events.Groups.Faction.RaiseEvent("OnFactionListFailed", (PBException)this, request.TAG);
            }
        }
    }
}
