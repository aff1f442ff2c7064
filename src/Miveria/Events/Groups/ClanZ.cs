/*
 * Gives every clan operation a pair of static events, one for success and one for failure, and
 * lets the response parsers fire them by name through RaiseEvent. A parser passes an event name
 * plus an argument array; RaiseEvent finds the matching event with a string switch and calls it
 * through DynamicInvoke, so the arguments must match that event's Action parameters in count,
 * order and type. Each failure event has the same (PBException, string) shape. The events are
 * static, so one set of subscriptions is shared by every caller and lasts until handlers are
 * removed.
 */
using System;
using System.Collections.Generic;

namespace Miveria.Events.Groups
{
    public class ClanZ
    {
        /// <summary>
        /// Success event for the clan list, carrying the parsed clans and a string. In the response
        /// classes shown, the last string of every event is the TAG of the request that produced
        /// it, which lets a handler tell apart calls that are in flight at the same time.
        /// </summary>
        public static event Action<List<Miveria.Groups.PBClanZ>, string>                    OnClanZListRetrieved;
        /// <summary>
        /// Failure counterpart of OnClanZListRetrieved. Like every failure event here it carries a
        /// PBException followed by the request TAG, so one handler method with that signature can
        /// be attached to any of them.
        /// </summary>
        public static event Action<PBException, string>                             OnClanZListFailed;

        /// <summary>
        /// Carries the user, the clan and the TAG, in that order. DynamicInvoke matches arguments
        /// by position, so a raise site must pass them in exactly this order.
        /// </summary>
        public static event Action<PBUser, Miveria.Groups.PBClanZ, string>                  OnClanZCreated;
        public static event Action<PBException, string>                             OnClanZCreationFailed;

        /// <summary>
        /// Carries only the clan and the TAG, with no user argument, so a raise site for it passes
        /// two values.
        /// </summary>
        public static event Action<Miveria.Groups.PBClanZ, string>                          OnClanZDetailsRetrieved;
        public static event Action<PBException, string>                             OnClanZDetailsFailed;

        /// <summary>
        /// Join success ends with two strings, so a raise site must pass four values in total.
        /// Passing three makes DynamicInvoke throw instead of calling the handlers.
        /// </summary>
        public static event Action<PBUser, Miveria.Groups.PBClanZ, string, string>          OnClanZJoined;
        public static event Action<PBException, string>                             OnClanZJoinFailed;

        public static event Action<PBUser, Miveria.Groups.PBClanZ, string>                  OnClanZLeft;
        public static event Action<PBException, string>                             OnClanZLeaveFailed;

        /// <summary>
        /// Members arrive as a dictionary keyed by PBUser with one string per member, so one user
        /// cannot appear twice. Key lookups rely on PBUser's own equality.
        /// </summary>
        public static event Action<Miveria.Groups.PBClanZ, Dictionary<PBUser, string>, string>  OnClanZMemberListRetrieved;
        public static event Action<PBException, string>                             OnClanZMemberListFailed;

        /// <summary>
        /// Carries the clan and its admins as a plain list of users.
        /// </summary>
        public static event Action<Miveria.Groups.PBClanZ, List<PBUser>, string>            OnClanZAdminListRetrieved;
        public static event Action<PBException, string>                             OnClanZAdminListFailed;

        /// <summary>
        /// Carries the clan and the activity records read from the feed reply, followed by the TAG.
        /// </summary>
        public static event Action<Miveria.Groups.PBClanZ, List<PBActivityRecord>, string>  OnClanZActivityFeedRetrieved;
        public static event Action<PBException, string>                             OnClanZActivityFeedFailed;

        /// <summary>
        /// Activity posts and message posts (next pair) have the same user, clan, TAG shape, so one
        /// handler type fits both.
        /// </summary>
        public static event Action<PBUser, Miveria.Groups.PBClanZ, string>                  OnClanZActivityPosted;
        public static event Action<PBException, string>                             OnClanZActivityPostFailed;

        public static event Action<PBUser, Miveria.Groups.PBClanZ, string>                  OnClanZMsgPosted;
        public static event Action<PBException, string>                             OnClanZMsgPostFailed;

        /// <summary>
        /// Search results carry an Int64 between the clan list and the TAG, so a raise site needs
        /// three values, the middle one boxed as a long.
        /// </summary>
        public static event Action<List<Miveria.Groups.PBClanZ>, System.Int64, string>      OnClanZSearchCompleted;
        public static event Action<PBException, string>                             OnClanZSearchFailed;

        public static event Action<List<Miveria.Groups.PBGroupConfig>, string>              OnClanZConfigRetrieved;
        public static event Action<PBException, string>                             OnClanZConfigListFailed;

        public static event Action<List<Miveria.Groups.PBClanZRole>, string>                OnClanZRolesRetrieved;
        public static event Action<PBException, string>                             OnClanZRoleListFailed;

        /// <summary>
        /// Permissions arrive as names mapped to booleans, with no clan argument, only the
        /// dictionary and the TAG.
        /// </summary>
        public static event Action<Dictionary<string, bool>, string>                OnClanZPermissionsRetrieved;
        public static event Action<PBException, string>                             OnClanZPermissionListFailed;

        /// <summary>
        /// Carries a user and that user's group invites.
        /// </summary>
        public static event Action<PBUser, List<Miveria.Groups.PBGroupInvite>, string>      OnClanZInvitesRetrieved;
        public static event Action<PBException, string>                             OnClanZInviteListFailed;

        public static event Action<List<Miveria.Groups.PBGroupTrailRecord>, string>         OnClanZTrailRetrieved;
        public static event Action<PBException, string>                             OnClanZTrailFailed;

        /// <summary>
        /// Deletion success carries a bool between the clan and the TAG, making four values in all.
        /// </summary>
        public static event Action<PBUser, Miveria.Groups.PBClanZ, bool, string>            OnClanZDeleted;
        public static event Action<PBException, string>                             OnClanZDeletionFailed;

        public static event Action<PBUser, Miveria.Groups.PBClanZ, string>                  OnClanZUpdated;
        public static event Action<PBException, string>                             OnClanZUpdateFailed;

        /// <summary>
        /// Carries the user, the clan and the admin list, followed by the TAG.
        /// </summary>
        public static event Action<PBUser, Miveria.Groups.PBClanZ, List<PBUser>, string>    OnClanZAdminsUpdated;
        public static event Action<PBException, string>                             OnClanZAdminsUpdateFailed;

        /// <summary>
        /// Membership requests come with the clan they belong to. The failure event below it is
        /// named ...ReqListingFailed, and RaiseEvent must be given exactly that name.
        /// </summary>
        public static event Action<Miveria.Groups.PBClanZ, List<Miveria.Groups.PBClanZMembershipRequest>, string>   OnClanZMembershipRequestsRetrieved;
        public static event Action<PBException, string>                                             OnClanZMembershipReqListingFailed;

        public static event Action<PBUser, Miveria.Groups.PBClanZ, string>                              OnClanZMembershipsUpdated;
        public static event Action<PBException, string>                                         OnClanZMembershipUpdateFailed;

        public static event Action<PBUser, Miveria.Groups.PBClanZ, string>                              OnClanZInvitesSent;
        public static event Action<PBException, string>                                         OnClanZInvitesFailed;

        /// <summary>
        /// ClanZMemberRemovalResponse fills this as clan, the acting admin, the removed user, then
        /// the TAG, so the two PBUser slots are told apart only by position.
        /// </summary>
        public static event Action<Miveria.Groups.PBClanZ, PBUser, PBUser, string>                      OnClanZMemberRemoved;
        public static event Action<PBException, string>                                         OnClanZMemberRemovalFailed;

        /// <summary>
        /// ClanZOwnershipTransferResponse fills this as clan, current owner, new owner, then the
        /// TAG, after updating the clan from the reply.
        /// </summary>
        public static event Action<Miveria.Groups.PBClanZ, PBUser, PBUser, string>                      OnClanZOwnershipTransferred;
        public static event Action<PBException, string>                                         OnClanZOwnershipTransferFailed;

        /// <summary>
        /// The promotion and demotion responses fill this and OnClanZDemotionSucceeded as clan,
        /// affected user, new role, then the TAG.
        /// </summary>
        public static event Action<Miveria.Groups.PBClanZ, PBUser, string, string>                      OnClanZPromotionSucceeded;
        public static event Action<PBException, string>                                         OnClanZPromotionFailed;

        public static event Action<Miveria.Groups.PBClanZ, PBUser, string, string>                      OnClanZDemotionSucceeded;
        public static event Action<PBException, string>                                         OnClanZDemotionFailed;

        /// <summary>
        /// Looks up the event by exact, case-sensitive name and forwards args unchanged to
        /// DynamicInvoke. If the count or types do not fit the delegate, DynamicInvoke throws. An
        /// exception thrown by a handler comes back wrapped in TargetInvocationException and stops
        /// any handlers after it on that event.
        /// </summary>
        internal static void RaiseEvent(string event_name, params object[] args)
        {
            // Each case label must equal an event's name character for character. Adding an event
            // without adding its case means it can never be raised through this method.
            switch(event_name)
            {
                case "OnClanZListRetrieved":
                    // The null test skips events that have no subscribers. Without it,
                    // DynamicInvoke would be called on a null delegate and throw
                    // NullReferenceException.
                    if(OnClanZListRetrieved != null)
                    {
                        // Runs every handler attached to the event, in subscription order, on the
                        // thread that called RaiseEvent.
                        OnClanZListRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZListFailed":
                    if(OnClanZListFailed != null)
                    {
                        OnClanZListFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZCreated":
                    if(OnClanZCreated != null)
                    {
                        OnClanZCreated.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZCreationFailed":
                    if(OnClanZCreationFailed != null)
                    {
                        OnClanZCreationFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZDetailsRetrieved":
                    if(OnClanZDetailsRetrieved != null)
                    {
                        OnClanZDetailsRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZDetailsFailed":
                    if(OnClanZDetailsFailed != null)
                    {
                        OnClanZDetailsFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZJoined":
                    if(OnClanZJoined != null)
                    {
                        OnClanZJoined.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZJoinFailed":
                    if(OnClanZJoinFailed != null)
                    {
                        OnClanZJoinFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZLeft":
                    if(OnClanZLeft != null)
                    {
                        OnClanZLeft.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZLeaveFailed":
                    if(OnClanZLeaveFailed != null)
                    {
                        OnClanZLeaveFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMemberListRetrieved":
                    if(OnClanZMemberListRetrieved != null)
                    {
                        OnClanZMemberListRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMemberListFailed":
                    if(OnClanZMemberListFailed != null)
                    {
                        OnClanZMemberListFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZAdminListRetrieved":
                    if(OnClanZAdminListRetrieved != null)
                    {
                        OnClanZAdminListRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZAdminListFailed":
                    if(OnClanZAdminListFailed != null)
                    {
                        OnClanZAdminListFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZActivityFeedRetrieved":
                    if(OnClanZActivityFeedRetrieved != null)
                    {
                        OnClanZActivityFeedRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZActivityFeedFailed":
                    if(OnClanZActivityFeedFailed != null)
                    {
                        OnClanZActivityFeedFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZActivityPosted":
                    if(OnClanZActivityPosted != null)
                    {
                        OnClanZActivityPosted.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZActivityPostFailed":
                    if(OnClanZActivityPostFailed != null)
                    {
                        OnClanZActivityPostFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMsgPosted":
                    if(OnClanZMsgPosted != null)
                    {
                        OnClanZMsgPosted.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMsgPostFailed":
                    if(OnClanZMsgPostFailed != null)
                    {
                        OnClanZMsgPostFailed.DynamicInvoke(args);
                    }
                    break;
                // Expects three values: the list, an Int64 and the TAG.
                case "OnClanZSearchCompleted":
                    if(OnClanZSearchCompleted != null)
                    {
                        OnClanZSearchCompleted.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZSearchFailed":
                    if(OnClanZSearchFailed != null)
                    {
                        OnClanZSearchFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZConfigRetrieved":
                    if(OnClanZConfigRetrieved != null)
                    {
                        OnClanZConfigRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZConfigListFailed":
                    if(OnClanZConfigListFailed != null)
                    {
                        OnClanZConfigListFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZRolesRetrieved":
                    if(OnClanZRolesRetrieved != null)
                    {
                        OnClanZRolesRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZRoleListFailed":
                    if(OnClanZRoleListFailed != null)
                    {
                        OnClanZRoleListFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZPermissionsRetrieved":
                    if(OnClanZPermissionsRetrieved != null)
                    {
                        OnClanZPermissionsRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZPermissionListFailed":
                    if(OnClanZPermissionListFailed != null)
                    {
                        OnClanZPermissionListFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZInvitesRetrieved":
                    if(OnClanZInvitesRetrieved != null)
                    {
                        OnClanZInvitesRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZInviteListFailed":
                    if(OnClanZInviteListFailed != null)
                    {
                        OnClanZInviteListFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZTrailRetrieved":
                    if(OnClanZTrailRetrieved != null)
                    {
                        OnClanZTrailRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZTrailFailed":
                    if(OnClanZTrailFailed != null)
                    {
                        OnClanZTrailFailed.DynamicInvoke(args);
                    }
                    break;
                // Expects four values: user, clan, a bool and the TAG.
                case "OnClanZDeleted":
                    if(OnClanZDeleted != null)
                    {
                        OnClanZDeleted.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZDeletionFailed":
                    if(OnClanZDeletionFailed != null)
                    {
                        OnClanZDeletionFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZUpdated":
                    if(OnClanZUpdated != null)
                    {
                        OnClanZUpdated.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZUpdateFailed":
                    if(OnClanZUpdateFailed != null)
                    {
                        OnClanZUpdateFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZAdminsUpdated":
                    if(OnClanZAdminsUpdated != null)
                    {
                        OnClanZAdminsUpdated.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZAdminsUpdateFailed":
                    if(OnClanZAdminsUpdateFailed != null)
                    {
                        OnClanZAdminsUpdateFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMembershipRequestsRetrieved":
                    if(OnClanZMembershipRequestsRetrieved != null)
                    {
                        OnClanZMembershipRequestsRetrieved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMembershipReqListingFailed":
                    if(OnClanZMembershipReqListingFailed != null)
                    {
                        OnClanZMembershipReqListingFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMembershipsUpdated":
                    if(OnClanZMembershipsUpdated != null)
                    {
                        OnClanZMembershipsUpdated.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMembershipUpdateFailed":
                    if(OnClanZMembershipUpdateFailed != null)
                    {
                        OnClanZMembershipUpdateFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZInvitesSent":
                    if(OnClanZInvitesSent != null)
                    {
                        OnClanZInvitesSent.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZInvitesFailed":
                    if(OnClanZInvitesFailed != null)
                    {
                        OnClanZInvitesFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMemberRemoved":
                    if(OnClanZMemberRemoved != null)
                    {
                        OnClanZMemberRemoved.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZMemberRemovalFailed":
                    if(OnClanZMemberRemovalFailed != null)
                    {
                        OnClanZMemberRemovalFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZOwnershipTransferred":
                    if(OnClanZOwnershipTransferred != null)
                    {
                        OnClanZOwnershipTransferred.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZOwnershipTransferFailed":
                    if(OnClanZOwnershipTransferFailed != null)
                    {
                        OnClanZOwnershipTransferFailed.DynamicInvoke(args);
                    }
                    break;
                // Reached from ClanZPromotionResponse with clan, user, new role and TAG.
                case "OnClanZPromotionSucceeded":
                    if(OnClanZPromotionSucceeded != null)
                    {
                        OnClanZPromotionSucceeded.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZPromotionFailed":
                    if(OnClanZPromotionFailed != null)
                    {
                        OnClanZPromotionFailed.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZDemotionSucceeded":
                    if(OnClanZDemotionSucceeded != null)
                    {
                        OnClanZDemotionSucceeded.DynamicInvoke(args);
                    }
                    break;
                case "OnClanZDemotionFailed":
                    if(OnClanZDemotionFailed != null)
                    {
                        OnClanZDemotionFailed.DynamicInvoke(args);
                    }
                    break;
                // Unknown names, including misspellings at a raise site, fall through silently, so
                // the notification is dropped with no error.
                default:
                    break;
            }
        }
    }
}
