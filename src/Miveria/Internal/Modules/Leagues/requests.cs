/*
 * Builds the league HTTP requests: listing a user's running, future and past leagues, fetching one
 * league's details, and joining a league as a user or as a group. Each request fills the route
 * template it gave BaseRequest inside GetURL and adds its query or form fields. ProcessResponse
 * hands the raw reply to the matching league response class, which raises the league events.
 * Requests that override Execute add their fields there, just before base.Execute, so the fields
 * reflect the values stored at send time.
 */
using System;
using System.Collections.Generic;

using Miveria;
using Miveria.Groups;
using Miveria.Events;
using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Leagues
{
    internal class RunningLeaguesRequest : BaseRequest
    {
        PBUser user;

        public RunningLeaguesRequest(PBUser user, string TAG = null) : base("leagues/{0}/{1}/running", TAG)
        {
            this.user = user;
        }

        public override string GetURL()
        {
            // user.mode fills {0} and user.id fills {1}. For example, mode "m" and id "42" give
            // "leagues/m/42/running".
            return String.Format(this.req_url, user.mode, user.id);
        }

        public override bool ProcessResponse(string output)
        {
            var res = new RunningLeaguesResponse(this, this.user);
            res.Parse(output);
            // Returns true whatever the reply held, because success or failure reaches callers
            // only through the events the response raises.
            return true;
        }
    }

    internal class FutureLeaguesRequest : BaseRequest
    {
        PBUser user;
        uint start;
        uint limit;

        /// <summary>
        /// With the defaults, start 0 and limit 5, the request asks for the first five future
        /// leagues. The same values are passed on to the response.
        /// </summary>
        public FutureLeaguesRequest(PBUser user, uint start = 0, uint limit = 5, string TAG = null) : base("leagues/{0}/{1}/future", TAG)
        {
            this.user = user;
            this.start = start;
            this.limit = limit;
        }

        public override void Execute()
        {
            this.populate_fields();
            base.Execute();
        }

        public override string GetURL()
        {
            return String.Format(this.req_url, user.mode, user.id);
        }

        public override bool ProcessResponse(string output)
        {
            var res = new FutureLeaguesResponse(this, this.user, start, limit);
            res.Parse(output);
            return true;
        }


        private void populate_fields()
        {
            // Both values are unsigned, so they are sent as non-negative decimal strings such as
            // "0" and "5".
            this.AddField("start", this.start.ToString());
            this.AddField("limit", this.limit.ToString());
        }
    }

    internal class PastLeaguesRequest : BaseRequest
    {
        PBUser user;
        IDictionary<string, SortOrder> order_by;
        uint start;
        uint limit;

        public PastLeaguesRequest(PBUser user, IDictionary<string, SortOrder> order_by = null, uint start = 0, uint limit = 5, string TAG = null) : base("leagues/{0}/{1}/past", TAG)
        {
            this.user = user;
            this.start = start;
            this.limit = limit;
            this.order_by = order_by;
        }

        public override void Execute()
        {
            this.populate_fields();
            base.Execute();
        }

        public override string GetURL()
        {
            return String.Format(this.req_url, user.mode, user.id);
        }

        public override bool ProcessResponse(string output)
        {
            var res = new PastLeaguesResponse(this, this.user, start, limit);
            res.Parse(output);
            return true;
        }

        private void populate_fields()
        {
            this.AddField("start", this.start.ToString());
            this.AddField("limit", this.limit.ToString());
            
            // With a null order_by, only start and limit are sent.
            if(this.order_by!=null)
            {
                foreach(var p in this.order_by)
                {
                    string order_dir = null;

                    // SORT_ASC maps to "asc" and SORT_DESC maps to "desc".
                    switch(p.Value)
                    {
                        case SortOrder.SORT_ASC : order_dir = "asc"; break;
                        case SortOrder.SORT_DESC : order_dir = "desc"; break;
                    }

                    // Each dictionary entry becomes a separate "order_by" field, added in the
                    // dictionary's enumeration order. For example, {score: SORT_DESC, name:
                    // SORT_ASC} sends "score=desc" and then "name=asc".
                    string order_by = String.Format("{0}={1}", p.Key, order_dir);
                    this.AddField("order_by", order_by);
                }
            }
        }
    }

    internal class LeagueDetailsRequest : BaseRequest
    {
        string league_id;

        public LeagueDetailsRequest(string league_id, string TAG = null) : base("leagues/{0}", TAG)
        {
            this.league_id = league_id;
        }

        public override string GetURL()
        {
            return String.Format(this.req_url, this.league_id);
        }

        public override bool ProcessResponse(string output)
        {
            var res = new LeagueDetailsResponse(this, this.league_id);
            res.Parse(output);
            return true;
        }
    }

    internal class LeagueJoinRequest : BaseRequest
    {
        PBLeague league;
        PBUser user;
        PBUserGroup group;
        PBUser caller;
        string mode;

        /// <summary>
        /// The group join picks its mode string from the group's runtime type; the checks run in
        /// order and the first match wins. A group of none of these types leaves mode null, and
        /// populate_fields then takes the group branch because null is not "user".
        /// </summary>
        public LeagueJoinRequest(PBLeague league, PBUserGroup group, PBUser caller, string TAG = null) : base(REQ_TYPE.HTTP_POST, "leagues/{0}/join", TAG)
        {
            this.league = league;
            this.group = group;
            this.caller = caller;

            if(this.group is PBClanZ)   this.mode = "groups:clanz";
            else if(this.group is PBClan)   this.mode = "groups:clan";
            else if(this.group is PBFaction)    this.mode = "groups:faction";

        }

        public LeagueJoinRequest(PBLeague league, PBUser user, string TAG = null) : base(REQ_TYPE.HTTP_POST, "leagues/{0}/join", TAG)
        {
            this.league = league;
            this.user = user;
            // The value "user" both selects the user branch in populate_fields and is handed to
            // LeagueJoinResponse.
            this.mode = "user";
        }

        public override string GetURL()
        {
            // The join route uses only the league's id; who joins is carried in the POST fields.
            return String.Format(this.req_url, this.league.league_id);
        }

        public override void Execute()
        {
            this.populate_fields();
            base.Execute();
        }

        public override bool ProcessResponse(string output)
        {
            var res = new LeagueJoinResponse(this, this.league, this.mode);
            res.Parse(output);
            return true;
        }

        private void populate_fields()
        {
            // For a user join, the user's own mode and id are sent. For a group join, the mode
            // string, the group id from IdToString and, if a caller was given, the caller encoded
            // as JSON, such as {"mode":"m","id":"7"}, are sent.
            if(this.mode == "user")
            {
                this.AddField("mode", this.user.mode);
                this.AddField("id", this.user.id);
            }

            else
            {
                this.AddField("mode", this.mode);
                this.AddField("id", this.group.IdToString());

                if(this.caller!=null)
                {
                    var caller_data = new Dictionary<string, string>();
                    caller_data.Add("mode", this.caller.mode);
                    caller_data.Add("id", this.caller.id);
                    this.AddField("caller", Json.Serialize(caller_data));
                }
            }
        }
    }
}
