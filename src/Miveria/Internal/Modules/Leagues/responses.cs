/*
 * Turns league replies into league events. Each class first lets BaseResponse.Parse set status and
 * raw_data. On OK it casts raw_data to a dictionary, builds PBLeague or PBLeagueSegmentInfo
 * objects through their update methods, and raises the matching success event in
 * Miveria.Events.Leagues with the request's TAG. Any other status raises the matching failure
 * event, passing the response itself as the PBException. The list classes share the same shape and
 * differ only in event names.
 */
using System.Collections.Generic;

using Miveria;
using Miveria.Events;
using Miveria.Internal.Modules;

namespace Miveria.Internal.Modules.Leagues
{
    internal class RunningLeaguesResponse : BaseResponse
    {
        PBUser user;

        public RunningLeaguesResponse(RunningLeaguesRequest request, PBUser user) : base(request)
        {
            this.user = user;
        }

        public override void Parse(string output)
        {
            // This call sets status and raw_data, which the rest of the method reads.
            base.Parse(output);

            if(this.status == REQ_STATUS.OK)
            {
                var data = (IDictionary<string, object>) this.raw_data;

                // JSON numbers arrive as long and are narrowed to int. When count is 0, no event
                // of either kind is raised.
                int count = (int) ((long)data["count"]);

                if(count > 0)
                {
                    // The "leagues" list must be present whenever count is positive. Its length is
                    // not compared with count, so the event carries however many entries the list
                    // holds.
                    var raw_leagues = ((List<object>) data["leagues"]);

                    var leagues = new List<PBLeague>();
                    foreach(var raw_league in raw_leagues)
                    {
                        var l = new PBLeague();
                        l.update(raw_league);
                        leagues.Add(l);
                    }

                    Miveria.Events.Leagues.RaiseEvent("OnRunningLeaguesRetrieved", leagues, this.request.TAG);
                }
            }

            else
            {
                // The response object is cast and passed as the error, so handlers get the status
                // details BaseResponse recorded.
                Miveria.Events.Leagues.RaiseEvent("OnRunningLeaguesRequestFailed", (PBException)this, this.request.TAG);
            }
        }
    }

    internal class FutureLeaguesResponse : BaseResponse
    {
        PBUser user;
        uint start;
        uint limit;

        public FutureLeaguesResponse(FutureLeaguesRequest request, PBUser user, uint start = 0, uint limit = 5) : base(request)
        {
            this.user = user;
            this.start = start;
            this.limit = limit;
        }

        public override void Parse(string output)
        {
            // As in RunningLeaguesResponse, a zero count raises no event.
            base.Parse(output);

            if(this.status == REQ_STATUS.OK)
            {
                var data = (IDictionary<string, object>) this.raw_data;

                int count = (int) ((long)data["count"]);

                if(count > 0)
                {
                    var raw_leagues = ((List<object>) data["leagues"]);

                    var leagues = new List<PBLeague>();
                    foreach(var raw_league in raw_leagues)
                    {
                        var l = new PBLeague();
                        l.update(raw_league);
                        leagues.Add(l);
                    }

                    Miveria.Events.Leagues.RaiseEvent("OnFutureLeaguesRetrieved", leagues, this.request.TAG);
                }
            }

            else
            {
                Miveria.Events.Leagues.RaiseEvent("OnFutureLeaguesRequestFailed", (PBException)this, this.request.TAG);
            }
        }
    
    }

    internal class PastLeaguesResponse : BaseResponse
    {
        PBUser user;
        uint start;
        uint limit;

        public PastLeaguesResponse(PastLeaguesRequest request, PBUser user, uint start = 0, uint limit = 5) : base(request)
        {
            this.user = user;
            this.start = start;
            this.limit = limit;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(this.status == REQ_STATUS.OK)
            {
                var data = (IDictionary<string, object>) this.raw_data;

                // Same flow as the running list: count is read as long, and nothing is raised when
                // it is 0.
                int count = (int) ((long)data["count"]);

                if(count > 0)
                {
                    var raw_leagues = ((List<object>) data["leagues"]);

                    var leagues = new List<PBLeague>();
                    foreach(var raw_league in raw_leagues)
                    {
                        var l = new PBLeague();
                        l.update(raw_league);
                        leagues.Add(l);
                    }

                    Miveria.Events.Leagues.RaiseEvent("OnPastLeaguesRetrieved", leagues, this.request.TAG);
                }
            }

            else
            {
                Miveria.Events.Leagues.RaiseEvent("OnPastLeaguesRequestFailed", (PBException)this, this.request.TAG);
            }
        }
    }

    internal class LeagueDetailsResponse : BaseResponse
    {
        string league_id;

        public LeagueDetailsResponse(LeagueDetailsRequest request, string league_id) : base(request)
        {
            this.league_id = league_id;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(this.status == REQ_STATUS.OK)
            {
                var data = (IDictionary<string, object>) this.raw_data;
                // The reply must hold a "league" dictionary; otherwise a KeyNotFoundException or
                // InvalidCastException escapes Parse.
                var raw_league = (IDictionary<string, object>)data["league"];
                var league = new PBLeague();
                league.update(raw_league);

                Miveria.Events.Leagues.RaiseEvent("OnLeagueDetailsRetrieved", league, this.request.TAG);
            }

            else
            {
                Miveria.Events.Leagues.RaiseEvent("OnLeagueDetailsRetrievalFailed", (PBException)this, this.request.TAG);
            }
        }
    }

    internal class LeagueJoinResponse : BaseResponse
    {
        PBLeague league;
        string mode;

        public LeagueJoinResponse(BaseRequest request, PBLeague league, string mode) : base(request)
        {
            this.league = league;
            this.mode = mode;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(this.status == REQ_STATUS.OK)
            {
                // The cast requires raw_data to be a concrete Dictionary, not just any
                // IDictionary.
                var data = (Dictionary<string, object>) this.raw_data;

                PBLeagueSegmentInfo segment = null;
                object segment_raw = null;
                // "segment" is optional. A missing key and a JSON null both leave segment null in
                // the OnLeagueJoined event.
                bool exists = data.TryGetValue("segment", out segment_raw);

                if(exists && segment_raw!=null)
                {
                    segment = new PBLeagueSegmentInfo();
                    var raw_segment = (Dictionary<string, object>) segment_raw;
                    segment.update(raw_segment);
                }

                // The league passed to handlers is the one given in the request, not one parsed
                // from the reply.
                Miveria.Events.Leagues.RaiseEvent("OnLeagueJoined", this.league, segment, this.request.TAG);
            }

            else
            {
                Miveria.Events.Leagues.RaiseEvent("OnLeagueJoinFailed", (PBException)this, this.request.TAG);
            }
        }
    }

}
