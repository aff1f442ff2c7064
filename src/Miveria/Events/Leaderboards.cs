using System;

using Miveria;
using Miveria.Internal.Modules.Leaderboards;

namespace Miveria.Events
{
    /// <summary>
    /// Static event hub for leaderboard replies. Response parsers call RaiseEvent by event name,
    /// and subscribers get typed arguments. The trailing string argument on every event is the
    /// request TAG, which callers can use to match replies to requests.
    /// </summary>
    public class Leaderboards
    {
        /// <summary>
        /// Five-argument delegate used by OnUserLBEntryRetrieved. Inside this class the name
        /// Action&lt;...&gt; with five type arguments resolves to this nested type, while the other
        /// events name System.Action explicitly.
        /// </summary>
        public delegate void Action<T1, T2, T3, T4, T5>(T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        #region Leaderboard Events
        //-------------------------- EVENTS --------------------------
        /// <summary>
        /// Fires after a global leaderboard has been retrieved.
        /// </summary>
        public static event System.Action<PBLeaderboard, string> OnGlobalLBRetrieved;

        /// <summary>
        /// Fires after a global leaderboard has failed to be retrieved.
        /// </summary>
        public static event System.Action<PBException, string> OnGlobalLBFailed;
        
        /// <summary>
        /// Fires after a user leaderboard has been retrieved.
        /// </summary>
        public static event System.Action<LBEntry, PBLeaderboard, PBLeaderboard, string> OnUserLBRetrieved;

        /// <summary>
        /// Fires after a user leaderboard has failed to be retrieved.
        /// </summary>
        public static event System.Action<PBException, string> OnUserLBFailed;

        /// <summary>
        /// Fires after a user leaderboard entry has been retrieved.
        /// </summary>
        public static event Action<LBEntry, long, double, string, string> OnUserLBEntryRetrieved;

        /// <summary>
        /// Fires after a user leaderboard entry has failed to be retrieved.
        /// </summary>
        public static event System.Action<PBException, string> OnUserLBEntryFailed;

        /// <summary>
        /// Fires after the leaderboard entries near a user have been retrieved.
        /// </summary>
        public static event System.Action<LBEntry, PBLeaderboard, PBLeaderboard, string> OnUserLBNearbyEntriesRetrieved;

        /// <summary>
        /// Fires after the leaderboard entries near a user have failed to be retrieved.
        /// </summary>
        public static event System.Action<PBException, string> OnUserLBNearbyEntriesFailed;
        #endregion Leaderboard Events

        #region Event Raising
        //-------------------------- RAISING -------------------------
        internal static void RaiseEvent(string event_name, params object[] args)
        {
            // The name must match a case exactly, since an unknown or misspelled name falls to
            // default and is dropped silently. The casts assume args arrive in the order and types
            // of the event's signature. A wrong type throws InvalidCastException, and too few args
            // throws IndexOutOfRangeException.
            switch (event_name)
            {
                case "OnGlobalLBRetrieved":
                    // Each handler is null-checked because invoking an event with no subscribers
                    // would throw.
                    if (OnGlobalLBRetrieved != null)
                        OnGlobalLBRetrieved((PBLeaderboard)args[0], (string)args[1]);
                    break;
                case "OnGlobalLBFailed":
                    if (OnGlobalLBFailed != null)
                        OnGlobalLBFailed((PBException)args[0], (string)args[1]);
                    break;
                case "OnUserLBRetrieved":
                    if (OnUserLBRetrieved != null)
                        OnUserLBRetrieved((LBEntry)args[0], (PBLeaderboard)args[1], (PBLeaderboard)args[2], (string)args[3]);
                    break;
                case "OnUserLBFailed":
                    if (OnUserLBFailed != null)
                        OnUserLBFailed((PBException)args[0], (string)args[1]);
                    break;
                case "OnUserLBEntryRetrieved":
                    if (OnUserLBEntryRetrieved != null)
                        OnUserLBEntryRetrieved((LBEntry)args[0], (long) args[1], (double) args[2], (string)args[3], (string)args[4]);
                    break;
                case "OnUserLBEntryFailed":
                    if (OnUserLBEntryFailed != null)
                        OnUserLBEntryFailed((PBException)args[0], (string)args[1]);

                    break;
                case "OnUserLBNearbyEntriesRetrieved":
                    if (OnUserLBNearbyEntriesRetrieved != null)
                        OnUserLBNearbyEntriesRetrieved((LBEntry)args[0], (PBLeaderboard)args[1], (PBLeaderboard)args[2], (string)args[3]);
                    break;
                case "OnUserLBNearbyEntriesFailed":
                    if (OnUserLBNearbyEntriesFailed != null)
                        OnUserLBNearbyEntriesFailed((PBException)args[0], (string)args[1]);
                    break;
                default:
                    break;
            }
        }
        #endregion Event Raising
    }
}
