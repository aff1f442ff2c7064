using System;
using System.Collections.Generic;

using Miveria;
using Miveria.Internal.Modules.Leagues;

namespace Miveria.Events
{
    /// <summary>
    /// Static event hub for league replies. Every event ends with the request TAG.
    /// </summary>
    public class Leagues
    {
        #region League Events
        //-------------------------- EVENTS --------------------------

        /// <summary>
        /// Fires after running leagues have been retrieved.
        /// </summary>
        public static event Action<List<PBLeague>, string> OnRunningLeaguesRetrieved;

        /// <summary>
        /// Fires when running leagues failed to be retrieved.
        /// </summary>
        public static event Action<PBException, string> OnRunningLeaguesRequestFailed;

        /// <summary>
        /// Fires after future leagues have been retrieved.
        /// </summary>
        public static event Action<List<PBLeague>, string> OnFutureLeaguesRetrieved;

        /// <summary>
        /// Fires when future leagues failed to be retrieved.
        /// </summary>
        public static event Action<PBException, string> OnFutureLeaguesRequestFailed;

        /// <summary>
        /// Fires after past leagues have been retrieved.
        /// </summary>
        public static event Action<List<PBLeague>, string> OnPastLeaguesRetrieved;

        /// <summary>
        /// Fires when past leagues failed to be retrieved.
        /// </summary>
        public static event Action<PBException, string> OnPastLeaguesRequestFailed;
        
        /// <summary>
        /// Fires after league details have been retrieved.
        /// </summary>
        public static event Action<PBLeague, string> OnLeagueDetailsRetrieved;

        /// <summary>
        /// Fires when league details failed to be retrieved.
        /// </summary>
        public static event Action<PBException, string> OnLeagueDetailsRetrievalFailed;
        
        /// <summary>
        /// Fires after user has successfully joined league.
        /// </summary>
        public static event Action<PBLeague, PBLeagueSegmentInfo, string> OnLeagueJoined;

        /// <summary>
        /// Fires when user failed to join league.
        /// </summary>
        public static event Action<PBException, string> OnLeagueJoinFailed;
        #endregion League Events

        #region Event Raising
        //-------------------------- RAISING -------------------------
        internal static void RaiseEvent(string event_name, params object[] args)
        {
            // Unknown names fall through silently. The casts require args in signature order, and
            // a mismatch throws.
            switch (event_name)
            {
                case "OnRunningLeaguesRetrieved":
                    if (OnRunningLeaguesRetrieved != null)
                        OnRunningLeaguesRetrieved((List<PBLeague>)args[0], (string)args[1]);
                    break;
                case "OnRunningLeaguesRequestFailed":
                    if (OnRunningLeaguesRequestFailed != null)
                        OnRunningLeaguesRequestFailed((PBException)args[0], (string)args[1]);
                    break;
                case "OnFutureLeaguesRetrieved":
                    if (OnFutureLeaguesRetrieved != null)
                        OnFutureLeaguesRetrieved((List<PBLeague>)args[0], (string)args[1]);
                    break;
                case "OnFutureLeaguesRequestFailed":
                    if (OnFutureLeaguesRequestFailed != null)
                        OnFutureLeaguesRequestFailed((PBException)args[0], (string)args[1]);
                    break;
                case "OnPastLeaguesRetrieved":
                    if (OnPastLeaguesRetrieved != null)
                        OnPastLeaguesRetrieved((List<PBLeague>)args[0], (string)args[1]);
                    break;
                case "OnPastLeaguesRequestFailed":
                    if (OnPastLeaguesRequestFailed != null)
                        OnPastLeaguesRequestFailed((PBException)args[0], (string)args[1]);
                    break;
                case "OnLeagueDetailsRetrieved":
                    if (OnLeagueDetailsRetrieved != null)
                        OnLeagueDetailsRetrieved((PBLeague)args[0], (string)args[1]);
                    break;
                case "OnLeagueDetailsRetrievalFailed":
                    if (OnLeagueDetailsRetrievalFailed != null)
                        OnLeagueDetailsRetrievalFailed((PBException)args[0], (string)args[1]);
                    break;
                case "OnLeagueJoined":
                    // args[1] may be null when the join reply has no segment. A null reference
                    // casts fine here.
                    if (OnLeagueJoined != null)
                        OnLeagueJoined((PBLeague)args[0], (PBLeagueSegmentInfo)args[1], (string)args[2]);
                    break;
                case "OnLeagueJoinFailed":
                    if (OnLeagueJoinFailed != null)
                        OnLeagueJoinFailed((PBException)args[0], (string)args[1]);
                    break;
                default:
                    break;
            }
        }
        #endregion Event Raising
    }
}
