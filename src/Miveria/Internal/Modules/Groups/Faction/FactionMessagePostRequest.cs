/*
 * Posts a message to a faction. The message dictionary becomes a single "msg" form field when the
 * request is built, and the reply goes to FactionMessagePostResponse, which raises the posted or
 * failed event.
 */
using System.Collections;
using System.Collections.Generic;

using Miveria.MiniJSON;
using Miveria.Groups;


namespace Miveria.Internal.Modules.Groups.Faction
{
    internal class FactionMessagePostRequest : BaseRequest
    {
        private PBUser sender;
        private PBFaction faction;
        /// <summary>
        /// Kept alongside the field, but the sent content is the JSON taken in the constructor.
        /// </summary>
        private IDictionary<string, object> msg;

        /// <summary>
        /// The message dictionary is sent as one JSON string.
        /// </summary>
        public FactionMessagePostRequest(PBUser sender, PBFaction faction, IDictionary<string, object> msg, string TAG = null) : base(REQ_TYPE.HTTP_POST, "groups/faction/{0}/msg/post", TAG)
        {
            this.sender = sender;
            this.faction = faction;
            this.msg = msg;
            // Serialized at construction, so changes made to the dictionary afterwards are not
            // sent.
            AddField("msg", Json.Serialize(msg));
        }

        public override string GetURL()
        {
            // The faction's IdToString value fills the single slot, for example
            // groups/faction/{id}/msg/post.
            return string.Format(req_url, faction.IdToString());
        }

        public override bool ProcessResponse(string output)
        {
            FactionMessagePostResponse response = new FactionMessagePostResponse(this, sender, faction);
            response.Parse(output);
            return true;
        }
    }
}
