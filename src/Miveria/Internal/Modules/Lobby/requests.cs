/*
 * Builds the two opponent-search requests. Both target "lobby/{mode}/{id}" from the user, and the
 * random search appends "/random". Both send the comparison filter, delta and limit as fields.
 * OppnSearchRequest adds its fields in the constructor, while RandomOppnSearchRequest adds them in
 * Execute just before sending. ProcessResponse passes the raw reply and the original parameters to
 * the matching lobby response class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Miveria;
using Miveria.Events;

namespace Miveria.Internal.Modules.Lobby
{
    internal class OppnSearchRequest : BaseRequest
    {
        PBUser user;
        LobbyFilter filter;
        float delta;
        int start;
        int limit = 10;

        public OppnSearchRequest(PBUser user, LobbyFilter filter, float delta, int start, int limit, string TAG = null) : base("lobby/{0}/{1}", TAG)
        {
            this.user = user;
            this.filter = filter;
            this.delta = delta;
            this.start = start;
            this.limit = limit;

            // Fields are added here at construction, so they are fixed at that point.
            this.populate_fields();
        }

        public override string GetURL()
        {
            return String.Format(req_url, this.user.mode, this.user.id);
        }

        public override bool ProcessResponse (string output)
        {
            var res = new OppnSearchResponse(this, this.user, this.filter, this.delta, this.start, this.limit);
            res.Parse(output);
            return true;
        }

        private void populate_fields()
        {
            // The enum name is lowercased, so LobbyFilter.LEVEL is sent as "level".
            string filter = this.filter.ToString().ToLower();
            AddField("compare", filter);
            // float.ToString uses the invariant culture here, so 3.5 is always sent as "3.5".
            AddField("delta", this.delta.ToString(CultureInfo.InvariantCulture));
            // Integers are sent as plain decimal strings, such as "0" and "10".
            AddField("start", this.start.ToString());
            AddField("limit", this.limit.ToString());
        }
    }

    internal class RandomOppnSearchRequest : BaseRequest
    {
        PBUser user;
        LobbyFilter filter;
        float delta;
        float epsilon;
        int limit;
        bool exclude_friends;
        bool online_only;
        IDictionary<string, string> custom_queries;
        
        public RandomOppnSearchRequest(PBUser user, LobbyFilter filter, float delta, float epsilon, int limit, bool exclude_friends, bool online_only, IDictionary<string, string> custom_queries = null, string TAG = null) : base("lobby/{0}/{1}/random", TAG)
        {
            this.user = user;
            this.filter = filter;
            this.delta = delta;
            this.epsilon = epsilon;
            this.limit = limit;
            this.exclude_friends = exclude_friends;
            this.online_only = online_only;
            this.custom_queries = custom_queries;
        }

        public override string GetURL()
        {
            return String.Format(req_url, this.user.mode, this.user.id);
        }

        public override void Execute()
        {
            this.populate_fields();
            base.Execute();
        }

        public override bool ProcessResponse (string output)
        {
            var res = new RandomOppnSearchResponse(this, this.user, this.filter, this.delta, this.epsilon, this.limit, this.exclude_friends, this.online_only);
            res.Parse(output);
            return true;
        }

        private void populate_fields()
        {
            string filter = this.filter.ToString().ToLower();
            // exclude_friends is always sent, as "1" or "0".
            int excludef_int = exclude_friends ? 1 : 0;

            AddField("compare", filter);
            AddField("delta", this.delta.ToString(CultureInfo.InvariantCulture));
            AddField("epsilon", this.epsilon.ToString(CultureInfo.InvariantCulture));
            AddField("limit", this.limit.ToString());
            AddField("exclude_friends", excludef_int.ToString());

            // online_only is sent only when true, so false means the field is absent rather than
            // "0".
            if(this.online_only == true)
            {
                AddField("online_only", "1");
            }

            // Custom queries are added after the fixed fields, with their keys used exactly as
            // given.
            if(this.custom_queries != null)
            {
                foreach(var p in this.custom_queries)
                {
                    AddField(p.Key, p.Value);
                }
            }
        }
    }
}
