/*
 * Holds the static events that clan operations report through, and routes named notifications to
 * them. Response parsers call RaiseEvent with an event name and the arguments that event expects,
 * usually ending with the request's TAG. RaiseEvent forwards them to whatever handlers application
 * code has attached. Each operation has a success event and a failure event, and every failure
 * event carries a PBException built from the failed response plus the TAG. Dispatch is by string
 * and by an untyped argument array, so the name and argument order a parser passes must match the
 * declarations below exactly; the compiler checks neither.
 */
using System;
using Miveria.Groups;
using System.Collections.Generic;

namespace Miveria.Events.Groups {
	/// <summary>
	/// Provides actionable events for Clans
	/// </summary>
	public class Clan {
		private static Dictionary<string,int> cov;

		/// <summary>
		/// Dispatches on an exact, case-sensitive name, and a name that matches no case does
		/// nothing and raises no error. DynamicInvoke checks arguments only at run time. A wrong
		/// count or type against the event's delegate throws TargetParameterCountException or
		/// ArgumentException, and an exception thrown inside a handler reaches the caller wrapped
		/// in TargetInvocationException. For example, ClanDeleteResponse passes user, clan, force
		/// and TAG, which line up one to one with Action&lt;PBUser,PBClan,bool,string&gt;.
		/// </summary>
		internal static void RaiseEvent(string event_name,params object[] args){
			switch (event_name) {
			// Each null check skips an event that has no subscribers, since invoking a null
			// delegate would throw.
			case "OnClanListRetrieved":
				if (OnClanListRetrieved != null)
					OnClanListRetrieved.DynamicInvoke (args);
				break;
			case "OnClanListFailed":
				if (OnClanListFailed != null)
					OnClanListFailed.DynamicInvoke (args);
				break;
			case "OnClanCreated":
				if (OnClanCreated != null)
					OnClanCreated.DynamicInvoke (args);
				break;
			case "OnClanCreationFailed":
				if (OnClanCreationFailed != null)
					OnClanCreationFailed.DynamicInvoke (args);
				break;
			case "OnClanDetailsRetrieved":
				if (OnClanDetailsRetrieved != null)
					OnClanDetailsRetrieved.DynamicInvoke (args);
				break;
			case "OnClanDetailsFailed":
				if (OnClanDetailsFailed != null)
					OnClanDetailsFailed.DynamicInvoke (args);
				break;
			case "OnClanJoined":
				if (OnClanJoined != null)
					OnClanJoined.DynamicInvoke (args);
				break;
			case "OnClanJoinFailed":
				if (OnClanJoinFailed != null)
					OnClanJoinFailed.DynamicInvoke (args);
				break;
			case "OnClanLeft":
				if (OnClanLeft != null)
					OnClanLeft.DynamicInvoke (args);
				break;
			case "OnClanLeaveFailed":
				if (OnClanLeaveFailed != null)
					OnClanLeaveFailed.DynamicInvoke (args);
				break;
			case "OnClanMemberListRetrieved":
				if (OnClanMemberListRetrieved != null)
					OnClanMemberListRetrieved.DynamicInvoke (args);
				break;
			case "OnClanMemberListFailed":
				if (OnClanMemberListFailed != null)
					OnClanMemberListFailed.DynamicInvoke (args);
				break;
			case "OnClanAdminListRetrieved":
				if (OnClanAdminListRetrieved != null)
					OnClanAdminListRetrieved.DynamicInvoke (args);
				break;
			case "OnClanAdminListFailed":
				if (OnClanAdminListFailed != null)
					OnClanAdminListFailed.DynamicInvoke (args);
				break;
			case "OnClanActivityFeedRetrieved":
				if (OnClanActivityFeedRetrieved != null)
					OnClanActivityFeedRetrieved.DynamicInvoke (args);
				break;
			case "OnClanActivityFeedFailed":
				if (OnClanActivityFeedFailed != null)
					OnClanActivityFeedFailed.DynamicInvoke (args);
				break;
			case "OnClanActivityPosted":
				if (OnClanActivityPosted != null)
					OnClanActivityPosted.DynamicInvoke (args);
				break;
			case "OnClanActivityPostFailed":
				if (OnClanActivityPostFailed != null)
					OnClanActivityPostFailed.DynamicInvoke (args);
				break;
			case "OnClanMsgPosted":
				if (OnClanMsgPosted != null)
					OnClanMsgPosted.DynamicInvoke (args);
				break;
			case "OnClanMsgPostFailed":
				if (OnClanMsgPostFailed != null)
					OnClanMsgPostFailed.DynamicInvoke (args);
				break;
			case "OnClanSearchCompleted":
				if (OnClanSearchCompleted != null)
					OnClanSearchCompleted.DynamicInvoke (args);
				break;
			case "OnClanSearchFailed":
				if (OnClanSearchFailed != null)
					OnClanSearchFailed.DynamicInvoke (args);
				break;
			case "OnClanConfigRetrieved":
				if (OnClanConfigRetrieved != null)
					OnClanConfigRetrieved.DynamicInvoke (args);
				break;
			// Failure names are not built mechanically from the success names (ConfigRetrieved
			// pairs with ConfigListFailed, RolesRetrieved with RoleListFailed), so a parser must
			// copy each string exactly or its notification is silently dropped.
			case "OnClanConfigListFailed":
				if (OnClanConfigListFailed != null)
					OnClanConfigListFailed.DynamicInvoke (args);
				break;
			case "OnClanRolesRetrieved":
				if (OnClanRolesRetrieved != null)
					OnClanRolesRetrieved.DynamicInvoke (args);
				break;
			case "OnClanRoleListFailed":
				if (OnClanRoleListFailed != null)
					OnClanRoleListFailed.DynamicInvoke (args);
				break;
			case "OnClanPermissionsRetrieved":
				if (OnClanPermissionsRetrieved != null)
					OnClanPermissionsRetrieved.DynamicInvoke (args);
				break;
			case "OnClanPermissionListFailed":
				if (OnClanPermissionListFailed != null)
					OnClanPermissionListFailed.DynamicInvoke (args);
				break;
			case "OnClanInvitesRetrieved":
				if (OnClanInvitesRetrieved != null)
					OnClanInvitesRetrieved.DynamicInvoke (args);
				break;
			case "OnClanInviteListFailed":
				if (OnClanInviteListFailed != null)
					OnClanInviteListFailed.DynamicInvoke (args);
				break;
			case "OnClanTrailRetrieved":
				if (OnClanTrailRetrieved != null)
					OnClanTrailRetrieved.DynamicInvoke (args);
				break;
			case "OnClanTrailFailed":
				if (OnClanTrailFailed != null)
					OnClanTrailFailed.DynamicInvoke (args);
				break;
			case "OnClanDeleted":
				if (OnClanDeleted != null)
					OnClanDeleted.DynamicInvoke (args);
				break;
			case "OnClanDeletionFailed":
				if (OnClanDeletionFailed != null)
					OnClanDeletionFailed.DynamicInvoke (args);
				break;
			case "OnClanUpdated":
				if (OnClanUpdated != null)
					OnClanUpdated.DynamicInvoke (args);
				break;
			case "OnClanUpdateFailed":
				if (OnClanUpdateFailed != null)
					OnClanUpdateFailed.DynamicInvoke (args);
				break;
			case "OnClanAdminsUpdated":
				if (OnClanAdminsUpdated != null)
					OnClanAdminsUpdated.DynamicInvoke (args);
				break;
			case "OnClanAdminsUpdateFailed":
				if (OnClanAdminsUpdateFailed != null)
					OnClanAdminsUpdateFailed.DynamicInvoke (args);
				break;
			case "OnClanMembershipRequestsRetrieved":
				if (OnClanMembershipRequestsRetrieved != null)
					OnClanMembershipRequestsRetrieved.DynamicInvoke (args);
				break;
			// This pair differs in stem as well ("MembershipRequests" versus
			// "MembershipReqListing"), so a guessed name would fall through every case unnoticed.
			case "OnClanMembershipReqListingFailed":
				if (OnClanMembershipReqListingFailed != null)
					OnClanMembershipReqListingFailed.DynamicInvoke (args);
				break;
			case "OnClanMembershipsUpdated":
				if (OnClanMembershipsUpdated != null)
					OnClanMembershipsUpdated.DynamicInvoke (args);
				break;
			case "OnClanMembershipUpdateFailed":
				if (OnClanMembershipUpdateFailed != null)
					OnClanMembershipUpdateFailed.DynamicInvoke (args);
				break;
			case "OnClanInvitesSent":
				if (OnClanInvitesSent != null)
					OnClanInvitesSent.DynamicInvoke (args);
				break;
			case "OnClanInvitesFailed":
				if (OnClanInvitesFailed != null)
					OnClanInvitesFailed.DynamicInvoke (args);
				break;
			case "OnClanMemberRemoved":
				if (OnClanMemberRemoved != null)
					OnClanMemberRemoved.DynamicInvoke (args);
				break;
			case "OnClanMemberRemovalFailed":
				if (OnClanMemberRemovalFailed != null)
					OnClanMemberRemovalFailed.DynamicInvoke (args);
				break;
			case "OnClanOwnershipTransferred":
				if (OnClanOwnershipTransferred != null)
					OnClanOwnershipTransferred.DynamicInvoke (args);
				break;
			case "OnClanOwnershipTransferFailed":
				if (OnClanOwnershipTransferFailed != null)
					OnClanOwnershipTransferFailed.DynamicInvoke (args);
				break;
			case "OnClanPromotionSucceeded":
				if (OnClanPromotionSucceeded != null)
					OnClanPromotionSucceeded.DynamicInvoke (args);
				break;
			case "OnClanPromotionFailed":
				if (OnClanPromotionFailed != null)
					OnClanPromotionFailed.DynamicInvoke (args);
				break;
			case "OnClanDemotionSucceeded":
				if (OnClanDemotionSucceeded != null)
					OnClanDemotionSucceeded.DynamicInvoke (args);
				break;
			case "OnClanDemotionFailed":
				if (OnClanDemotionFailed != null)
					OnClanDemotionFailed.DynamicInvoke (args);
				break;

			}
		}

		/// <summary>
		/// In every event below, the final string is the TAG the originating request was created
		/// with, so a handler can match a notification to the call that caused it.
		/// </summary>
		public static event Action<List<PBClan>,string> OnClanListRetrieved;
		/// <summary>
		/// Every failure event has this (PBException, string) shape. The shown parsers build the
		/// exception from the failed response object itself.
		/// </summary>
		public static event Action<PBException,string> OnClanListFailed;
		public static event Action<PBUser,PBClan,string> OnClanCreated;
		public static event Action<PBException,string> OnClanCreationFailed;
		public static event Action<PBClan,string> OnClanDetailsRetrieved;
		public static event Action<PBException,string> OnClanDetailsFailed;
		public static event Action<PBUser,PBClan,string,string> OnClanJoined;
		public static event Action<PBException,string> OnClanJoinFailed;
		public static event Action<PBUser,PBClan,string> OnClanLeft;
		public static event Action<PBException,string> OnClanLeaveFailed;
		public static event Action<PBClan,Dictionary<PBUser,string>,string> OnClanMemberListRetrieved;
		public static event Action<PBException,string> OnClanMemberListFailed;
		public static event Action<PBClan,List<PBUser>,string> OnClanAdminListRetrieved;
		public static event Action<PBException,string> OnClanAdminListFailed;
		public static event Action<PBClan,List<PBActivityRecord>,string> OnClanActivityFeedRetrieved;
		public static event Action<PBException,string> OnClanActivityFeedFailed;
		public static event Action<PBUser,PBClan,string> OnClanActivityPosted;
		public static event Action<PBException,string> OnClanActivityPostFailed;
		public static event Action<PBUser,PBClan,string> OnClanMsgPosted;
		public static event Action<PBException,string> OnClanMsgPostFailed;
		public static event Action<List<PBClan>,long,string> OnClanSearchCompleted;
		public static event Action<PBException,string> OnClanSearchFailed;
		public static event Action<List<PBGroupConfig>,string> OnClanConfigRetrieved;
		public static event Action<PBException,string> OnClanConfigListFailed;
		public static event Action<List<PBClanRole>,string> OnClanRolesRetrieved;
		public static event Action<PBException,string> OnClanRoleListFailed;
		public static event Action<Dictionary<string,bool>,string> OnClanPermissionsRetrieved;
		public static event Action<PBException,string> OnClanPermissionListFailed;
		public static event Action<PBUser,List<PBGroupInvite>,string> OnClanInvitesRetrieved;
		public static event Action<PBException,string> OnClanInviteListFailed;
		public static event Action<List<PBGroupTrailRecord>,string> OnClanTrailRetrieved;
		public static event Action<PBException,string> OnClanTrailFailed;
		/// <summary>
		/// The bool is the force flag the delete response was given, passed through unchanged.
		/// </summary>
		public static event Action<PBUser,PBClan,bool,string> OnClanDeleted;
		public static event Action<PBException,string> OnClanDeletionFailed;
		public static event Action<PBUser,PBClan,string> OnClanUpdated;
		public static event Action<PBException,string> OnClanUpdateFailed;
		/// <summary>
		/// Raised both after admins are added and after admins are removed. The list is built from
		/// the "admins" array in the server's reply, with each entry a new PBUser.
		/// </summary>
		public static event Action<PBUser,PBClan,List<PBUser>,string> OnClanAdminsUpdated;
		public static event Action<PBException,string> OnClanAdminsUpdateFailed;
		/// <summary>
		/// Raised by ClanListMembershipsResponse. On each request, expiry_time is null when the
		/// server sent no expiry.
		/// </summary>
		public static event Action<PBClan,List<PBClanMembershipRequest>,string> OnClanMembershipRequestsRetrieved;
		public static event Action<PBException,string> OnClanMembershipReqListingFailed;
		/// <summary>
		/// The list holds only the requests the server reported as failed, and it is empty when all
		/// succeeded. Those entries are the caller's own request objects, already flagged failed
		/// and given any extra data.
		/// </summary>
		public static event Action<PBUser,PBClan,List<PBClanMembershipRequest>,string> OnClanMembershipsUpdated;
		public static event Action<PBException,string> OnClanMembershipUpdateFailed;
		public static event Action<PBUser,PBClan,string> OnClanInvitesSent;
		public static event Action<PBException,string> OnClanInvitesFailed;
		/// <summary>
		/// Arguments are the clan, the admin who acted, then the removed user, in that order.
		/// </summary>
		public static event Action<PBClan,PBUser,PBUser,string> OnClanMemberRemoved;
		public static event Action<PBException,string> OnClanMemberRemovalFailed;
		/// <summary>
		/// Arguments are the clan, the previous owner, then the new owner. The clan has already
		/// been updated in place from the server's reply before this fires.
		/// </summary>
		public static event Action<PBClan,PBUser,PBUser,string> OnClanOwnershipTransferred;
		public static event Action<PBException,string> OnClanOwnershipTransferFailed;  
		/// <summary>
		/// Carries the clan, the promoted user and the requested role. The calling user is not
		/// among the arguments.
		/// </summary>
		public static event Action<PBClan, PBUser, string, string> OnClanPromotionSucceeded;
		public static event Action<PBException, string> OnClanPromotionFailed;
		/// <summary>
		/// Same shape as promotion: clan, the demoted user and the requested role, then the TAG.
		/// </summary>
		public static event Action<PBClan, PBUser, string, string> OnClanDemotionSucceeded;
		public static event Action<PBException, string> OnClanDemotionFailed;
	}	
}
