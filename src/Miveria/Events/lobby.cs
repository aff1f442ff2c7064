/*
 * Declares the lobby's public search events and raises them by name. Response parsers call
 * RaiseEvent with an event name and a positional argument array. RaiseEvent casts each argument to
 * the event's parameter type and invokes the event only if it has subscribers. A name that matches
 * no case is ignored without error.
 */
using System.Collections.Generic;

using Miveria;
using Miveria.Internal.Modules.Lobby;

namespace Miveria.Events
{
    public class Lobby
    {
        #region Opponent Events
        //-------------------------- EVENTS --------------------------

        /// <summary>
        /// Fires after an opponent search attempt.
        /// </summary>
        public static event System.Action<List<PBUser>, List<PBFriend>, string> OnOppnsFound;

        /// <summary>
        /// Fires after an opponent search attempt has failed.
        /// </summary>
        public static event System.Action<PBException, string> OnOppnSearchFailed;

        /// <summary>
        /// Fires after a random user search attempt.
        /// </summary>
        public static event System.Action<List<PBUser>, string> OnRandomOppnsFound;

        /// <summary>
        /// Fires after an random user search attempt has failed.
        /// </summary>
        public static event System.Action<PBException, string> OnRandomOppnSearchFailed;
        #endregion Opponent Events

        #region Event Raising
        //-------------------------- RAISING -------------------------
        internal static void RaiseEvent(string event_name, params object[] args)
        {
            // The name must match a case label exactly, since a misspelled name silently does
            // nothing. The args must arrive in the order and types the casts expect, or an
            // InvalidCastException or IndexOutOfRangeException surfaces at the raise site.
            switch (event_name)
            {
                case "OnOppnsFound":
                    // Invoking an event with no subscribers would throw NullReferenceException, so
                    // each case checks first.
                    if (OnOppnsFound != null)
                        OnOppnsFound((List<PBUser>)args[0], (List<PBFriend>)args[1], (string)args[2]);
                    break;
                case "OnOppnSearchFailed":
                    if (OnOppnSearchFailed != null)
                        OnOppnSearchFailed((PBException)args[0], (string)args[1]);
                    break;
                case "OnRandomOppnsFound":
                    if (OnRandomOppnsFound != null)
                        OnRandomOppnsFound((List<PBUser>)args[0], (string)args[1]);
                    break;
                case "OnRandomOppnSearchFailed":
                    if (OnRandomOppnSearchFailed != null)
                        OnRandomOppnSearchFailed((PBException)args[0], (string)args[1]);
                    break;
                default:
                    break;
            }
        }
        #endregion Event Raising
    }
}
