/*
 * Posts an activity to a faction on the sender's behalf. The request fields (sender mode and id,
 * upper-cased type, optional JSON extra data and a comma-joined scope list) are added only when
 * Execute runs, just before the base request is sent. ProcessResponse passes the reply to
 * FactionActivityPostResponse, which raises the posted or failed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Miveria.MiniJSON;
using Miveria.Groups;


namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionActivityPostRequest : BaseRequest
    {
        private PBUser sender;
        private PBFaction faction;
        private string activity_type;
        /// <summary>
        /// Null means no "scopes" field is sent. An empty array still sends the field with an empty
        /// value.
        /// </summary>
        private PBActivityRecord.Scopes[] scopes;
        /// <summary>
        /// Null means no "extra_data" field is sent.
        /// </summary>
        private IDictionary<string, object> extra_data;


        public FactionActivityPostRequest(PBUser sender, PBFaction faction, string activity_type, PBActivityRecord.Scopes[] scopes = null, IDictionary<string, object> extra_data = null, string TAG = null) : base(REQ_TYPE.HTTP_POST, "groups/faction/{0}/activities", TAG)
        {
            this.sender = sender;
            this.faction = faction;
            this.activity_type = activity_type;
            this.scopes = scopes;
            this.extra_data = extra_data;
        }

        public override string GetURL()
        {
            return string.Format(req_url, faction.IdToString());
        }

        /// <summary>
        /// The fields are filled here rather than in the constructor, so they reflect the object's
        /// state at send time. They must be added before base.Execute or the request goes out
        /// without them.
        /// </summary>
        public override void Execute()
        {
            // populate fields
            populate_fields();

            // execute the request as usual
            base.Execute();
        }

        public override bool ProcessResponse(string output)
        {
            FactionActivityPostResponse response = new FactionActivityPostResponse(this, sender, faction);
            response.Parse(output);
            return true;
        }

        /// <summary>
        /// Populates the request with appropriate fields
        /// </summary>
        private void populate_fields()
        {
            // The sender is identified by mode and id, the same pair the join and leave URLs use.
            AddField("mode", sender.mode);
            AddField("id", sender.id);

            // For example, a type of "level_up" is sent as "LEVEL_UP".
            AddField("type", activity_type.ToUpper());

            if(extra_data != null)
            {
                // The whole dictionary goes out as one JSON string in a single form field, not as
                // separate fields.
                AddField("extra_data", Json.Serialize(extra_data));
            }

            if(scopes != null)
            {   
                string str_scopes = string.Empty;
                // Each scope's enum name is lower-cased and followed by a comma. For example, two
                // scopes named A and B build "a,b,".
                foreach (PBActivityRecord.Scopes item in scopes)
                {
                    str_scopes += item.ToString().ToLower();
                    str_scopes += ",";
                }

                // Removes the trailing comma, so "a,b," becomes "a,b".
                str_scopes = str_scopes.TrimEnd(',');
                
                AddField("scopes", str_scopes);
            }
        }
    }
}
