/*
 * Turns server replies to clan requests into model objects and events for listeners. Every Parse
 * override first calls base.Parse, which supplies the status and raw_data read afterwards, so that
 * call must stay first. On Success a class reads keys from the raw_data dictionary, builds or
 * updates PBClanZ, PBUser or record objects, and raises a named event on Events.Groups.ClanZ. On
 * any other status it raises a failure event carrying the response itself cast to PBException.
 * Constructors keep the objects the request was made with so they can be handed back in the event
 * payload, and every payload ends with request.TAG.
 */
using System.Collections.Generic;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	/// <summary>
	/// Builds a new PBClanZ from the reply's "clan" object and reports it together with the
	/// creating user given at construction; the user is not read from the reply.
	/// </summary>
	internal class NewClanZResponse : BaseResponse
	{
		private PBUser user;
		public NewClanZResponse (BaseRequest request, PBUser user) 
			: base(request)
		{
			this.user = user;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				// The cast uses as, so a body that is not a dictionary leaves root null and the
				// indexer below throws NullReferenceException; a missing "clan" key throws
				// KeyNotFoundException instead.
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				Dictionary<string, System.Object> clan_dict = root ["clan"] as Dictionary<string, System.Object>;
				// A fresh, empty clan is filled by update here, unlike ClanZDetailsResponse and
				// ClanZUpdateResponse, which refresh the caller's instance.
				Miveria.Groups.PBClanZ clan = new Miveria.Groups.PBClanZ ();
				clan.update (clan_dict);
				Events.Groups.ClanZ.RaiseEvent ("OnClanZCreated", new object[]{this.user, clan, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZCreationFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Refreshes the PBClanZ given at construction in place, so the listener receives the very
	/// instance the caller holds, now updated from the reply's "clan" object.
	/// </summary>
	internal class ClanZDetailsResponse : BaseResponse
	{
		private Miveria.Groups.PBClanZ clan;
		public ClanZDetailsResponse (BaseRequest request, Miveria.Groups.PBClanZ clan) 
			: base(request)
		{
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> responseDict = raw_data as Dictionary<string, System.Object>;
				Dictionary<string, System.Object> clan_dict = responseDict ["clan"] as Dictionary<string, System.Object>;
				clan.update (clan_dict);
				Events.Groups.ClanZ.RaiseEvent ("OnClanZDetailsRetrieved", new object[]{clan, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZDetailsFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	internal class ClanZJoinResponse : BaseResponse
	{
		private Miveria.Groups.PBClanZ clan;
		private PBUser user;
		private string role;
		/// <summary>
		/// role defaults to null and is used only when the reply shows the join took effect
		/// directly, in which case it becomes the clan's member_role name.
		/// </summary>
		public ClanZJoinResponse (BaseRequest request, 
		                          PBUser user,
		                          Miveria.Groups.PBClanZ clan,
		                          string role = null) 
			: base(request)
		{
			this.clan = clan;
			this.user = user;
			this.role = role;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				string request_id = null;
				Dictionary<string, System.Object> responseDict = raw_data as Dictionary<string, System.Object>;
				bool exists = false;
				System.Object tmpData = null;
				exists = responseDict.TryGetValue ("membership_request_id", out tmpData);
				// Only a present, non-null "membership_request_id" selects the pending branch; a
				// value that is not a string still takes that branch but leaves request_id null
				// through the as cast.
				if (exists && tmpData != null) {
					// Hmm! that's odd, no auto-acceptance of memberships, so populate request id
					request_id = tmpData as string;
				} else {
					// Already a member, update clan object with membership and role details
					this.clan.member = user;
					// member_role must already be non-null on the clan, because only its name is
					// assigned here; with the default argument the name becomes null.
					this.clan.member_role.name  = role;
				}

				// request_id stays null when the membership was applied directly, so listeners can
				// tell a pending request from a completed join by that payload element.
				Events.Groups.ClanZ.RaiseEvent ("OnClanZJoined", new object[]{this.user, this.clan, request_id, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZJoinFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Leaving needs no data from the reply: only the status decides between the two events, and
	/// the stored user and clan are passed back unchanged.
	/// </summary>
	internal class ClanZLeaveResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		public ClanZLeaveResponse (BaseRequest request, 
		                           PBUser user,
		                           Miveria.Groups.PBClanZ clan) 
			: base(request)
		{
			this.user = user;
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZLeft", new object[]{this.user, this.clan, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZLeaveFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Parses the "members" array into a map from freshly built PBUser objects to role strings and
	/// reports it with the clan given at construction, which is not modified.
	/// </summary>
	internal class ClanZListMembersResponse : BaseResponse
	{
		private Miveria.Groups.PBClanZ clan;
		public ClanZListMembersResponse (BaseRequest request, Miveria.Groups.PBClanZ clan) 
			: base(request)
		{
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				// A missing "members" key throws KeyNotFoundException; a value that is not a list
				// makes membersArr null and the foreach throws NullReferenceException.
				List<System.Object> membersArr = root ["members"] as List<System.Object>;
				Dictionary<PBUser, string> members = new Dictionary<PBUser, string>();
				foreach (var tmp in membersArr) {
					Dictionary<string, System.Object> memberDict = tmp as Dictionary<string, System.Object>;
					PBUser usr = new PBUser();
					usr.update_attribs(memberDict);
					// update_scores is given the whole member dictionary, not the "profile_scores"
					// value, and runs only when that key holds a non-null value.
					if (memberDict.ContainsKey("profile_scores")) {
						System.Object tmpData = null;
						bool exists = false;
						exists = memberDict.TryGetValue ("profile_scores", out tmpData);
						if (exists && tmpData != null) {
							usr.update_scores(memberDict);
						}
					}
					// role stays null when the key is absent or its value is not a string, so the
					// map can hold null roles.
					string role = null;
					if(memberDict.ContainsKey("role")) {
						role = memberDict["role"] as string;
					}
					// Dictionary.Add throws ArgumentException if an equal key is already present;
					// whether two PBUser objects count as equal depends on PBUser's own equality.
					members.Add(usr, role);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZMemberListRetrieved", new object[]{clan, members, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZMemberListFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Builds a plain list of PBUser objects from the "admins" array; no roles or scores are read,
	/// and the stored clan is passed back unchanged.
	/// </summary>
	internal class ClanZListAdminsResponse : BaseResponse
	{
		private Miveria.Groups.PBClanZ clan;
		public ClanZListAdminsResponse (BaseRequest request, Miveria.Groups.PBClanZ clan) 
			: base(request)
		{
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> adminsArr = root ["admins"] as List<System.Object>;
				List<PBUser> admins = new List<PBUser>();
				foreach (var tmp in adminsArr) {
					Dictionary<string, System.Object> memberDict = tmp as Dictionary<string, System.Object>;
					PBUser usr = new PBUser();
					usr.update_attribs(memberDict);
					admins.Add(usr);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZAdminListRetrieved", new object[]{clan, admins, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZAdminListFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Record parsing is left to ParseActivityRecords in BaseActivityFeedResponse; this class only
	/// adds the stored clan to the success payload.
	/// </summary>
	internal class ClanZActivityFeedResponse : Miveria.Internal.Modules.ActivityFeed.BaseActivityFeedResponse
	{
		private Miveria.Groups.PBClanZ clan;
		public ClanZActivityFeedResponse (BaseRequest request, 
		                                  Miveria.Groups.PBClanZ clan)
			: base(request)
		{
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				List<PBActivityRecord> logs;
				// logs is an out argument, so it is assigned by ParseActivityRecords before being
				// placed in the event payload.
				this.ParseActivityRecords(out logs);
				Events.Groups.ClanZ.RaiseEvent ("OnClanZActivityFeedRetrieved", new object[]{clan, logs, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZActivityFeedFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Only the reply status matters here; the stored user and clan are echoed back in the success
	/// event.
	/// </summary>
	internal class ClanZActivityPostResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		public ClanZActivityPostResponse (BaseRequest request, 
		                                  PBUser user,
		                                  Miveria.Groups.PBClanZ clan)
			: base(request)
		{
			this.user = user;
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZActivityPosted", new object[]{user, clan, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZActivityPostFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Same shape as ClanZActivityPostResponse but with its own event names, so message and
	/// activity posts reach different handlers.
	/// </summary>
	internal class ClanZMessagePostResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		public ClanZMessagePostResponse (BaseRequest request, 
		                                 PBUser user,
		                                 Miveria.Groups.PBClanZ clan)
			: base(request)
		{
			this.user = user;
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZMsgPosted", new object[]{this.user, this.clan, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZMsgPostFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Builds one PBClanZ per entry of the "clans" array and reports them with the total match
	/// count, which can differ from the number of clans in this reply.
	/// </summary>
	internal class ClanZSearchResponse : BaseResponse
	{
		public ClanZSearchResponse (BaseRequest request)
			: base(request)
		{

		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> clansArr = root ["clans"] as List<System.Object>;
				List<Miveria.Groups.PBClanZ> clans = new List<Miveria.Groups.PBClanZ>();
				// -1 marks a reply without a count: for example a reply holding "total_count": 42
				// yields 42, while an absent or null value leaves -1.
				long count = -1;
				// Total count of searched clans
				bool exists = false;
				System.Object tmpData = null;
				exists = root.TryGetValue ("total_count", out tmpData);
				if (exists && tmpData != null) {
					// This is an unboxing cast, so the parsed value must be a boxed long; any
					// other numeric type throws InvalidCastException.
					count = (long)tmpData;
				}
				foreach (var tmp in clansArr) {
					Dictionary<string, System.Object> clanDict = tmp as Dictionary<string, System.Object>;
					Miveria.Groups.PBClanZ cln = new Miveria.Groups.PBClanZ();
					cln.update(clanDict);
					clans.Add(cln);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZSearchCompleted", new object[]{clans, count, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZSearchFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Turns the "available_perms" array into a map from permission name to flag.
	/// </summary>
	internal class PermissionListResponse : BaseResponse
	{
		public PermissionListResponse (BaseRequest request)
			: base(request)
		{

		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> permsArr = root ["available_perms"] as List<System.Object>;
				Dictionary<string, bool> perms = new Dictionary<string, bool>();
				// The typed foreach casts each entry to List<object>, throwing
				// InvalidCastException otherwise; an entry ["a", false] yields perms["a"] = false.
				foreach (List<System.Object> p in permsArr) {
					string name = p [0] as string;
					// Unboxing requires a boxed bool at index 1, and an entry with fewer than two
					// elements throws ArgumentOutOfRangeException.
					bool attribute = (bool)p [1];
					// A repeated name throws ArgumentException from Dictionary.Add, which aborts
					// parsing before any event is raised.
					perms.Add (name, attribute);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZPermissionsRetrieved", new object[]{perms as IDictionary<string, bool>, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZPermissionListFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Turns the "roles" array into PBClanZRole objects and reports them as a read-only-typed
	/// IList.
	/// </summary>
	internal class RolesListResponse : BaseResponse
	{
		public RolesListResponse (BaseRequest request)
			: base(request)
		{

		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> rolesArr = root ["roles"] as List<System.Object>;
				List<Miveria.Groups.PBClanZRole> roles = new List<Miveria.Groups.PBClanZRole>();
				foreach (var tmp in rolesArr) {
					// Null entries are skipped, so the result can be shorter than the array:
					// [null, {role}] yields one role.
					if (tmp == null) {
						continue;
					}
					Dictionary<string, System.Object> roleDict = tmp as Dictionary<string, System.Object>;
					Miveria.Groups.PBClanZRole r = new Miveria.Groups.PBClanZRole();
					// parse_one_role fills the new object's fields in place; the ref lets it work
					// on the caller's variable.
					this.parse_one_role(roleDict, ref r);
					roles.Add(r);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZRolesRetrieved", new object[]{roles as IList<Miveria.Groups.PBClanZRole>, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZRoleListFailed", new object[]{ (PBException)this, request.TAG });
			}
		}

		/// <summary>
		/// Copies one role dictionary onto a PBClanZRole: name and description are required keys,
		/// while perms and conditions are optional and left as the role object already has them
		/// when absent or null.
		/// </summary>
		private void parse_one_role(IDictionary<string, System.Object> role_data,
		                            ref Miveria.Groups.PBClanZRole role) {
			// The indexer throws KeyNotFoundException if "name" or "description" is missing; a
			// non-string value becomes null through as.
			role.name = role_data ["name"] as string;
			role.description = role_data ["description"] as string;

			System.Object tmpData = null;
			bool exists = false;
			exists = role_data.TryGetValue ("perms", out tmpData);
			if (exists && tmpData != null) {
				// A new list replaces whatever perms the role held, so perms reflect only this
				// reply.
				role.perms = new List<string>();
				List<System.Object> perms = tmpData as List<System.Object>;
				// The typed foreach casts each element to string and throws InvalidCastException
				// on any other type.
				foreach(string p in perms) {
					role.perms.Add (p);
				}
			}

			exists = false;
			tmpData = null;
			exists = role_data.TryGetValue ("conditions", out tmpData);
			if (exists && tmpData != null) {
				role.conditions = new Dictionary<string, string>();
				Dictionary<string, System.Object> conds = tmpData as Dictionary<string, System.Object>;
				foreach(KeyValuePair<string, System.Object> pair in conds) {
					// Condition values that are not strings are stored as null rather than
					// rejected.
					role.conditions.Add(pair.Key, pair.Value as string);
				}
			}
		}
	}

	/// <summary>
	/// Has no Parse override of its own; it exists to share ParseConfig between ConfigListResponse
	/// and ConfigDetailsResponse.
	/// </summary>
	internal class BaseConfigResponse : BaseResponse
	{
		public BaseConfigResponse(BaseRequest request)
			: base(request)
		{

		}
		/// <summary>
		/// Creates a new record on every call, so the out parameter never keeps earlier data;
		/// "group_type", "config_type" and "config_data" are required keys.
		/// </summary>
		protected void ParseConfig(IDictionary<string, System.Object> data,
		                           out Miveria.Groups.PBGroupConfig record)
		{
			record = new Miveria.Groups.PBGroupConfig();
			record.group_type = data ["group_type"] as string;
			record.config_type = data ["config_type"] as string;
			record.config_data = new List<Dictionary<string, System.Object>>();

			List<System.Object> datas = data ["config_data"] as List<System.Object>;
			// Entries that are not dictionaries are added as null, so config_data always has as
			// many entries as the array it came from.
			foreach (var tmp in datas) {
				Dictionary<string, System.Object> confData = tmp as Dictionary<string, System.Object>;
				record.config_data.Add(confData);
			}
		}
	}

	/// <summary>
	/// Parses every object in the "configs" array through ParseConfig and reports the records as an
	/// IList.
	/// </summary>
	internal class ConfigListResponse : BaseConfigResponse
	{
		public ConfigListResponse (BaseRequest request)
			: base(request)
		{

		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> configArr = root ["configs"] as List<System.Object>;
				List<Miveria.Groups.PBGroupConfig> configs = new List<Miveria.Groups.PBGroupConfig>();
				foreach (var tmp in configArr) {
					Dictionary<string, System.Object> conf_dict = tmp as Dictionary<string, System.Object>;
					Miveria.Groups.PBGroupConfig conf;
					this.ParseConfig(conf_dict, out conf);
					configs.Add(conf);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZConfigRetrieved", new object[]{configs as IList<Miveria.Groups.PBGroupConfig>, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZConfigListFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Fetches a single config but reports it through the same event names as ConfigListResponse,
	/// as a list of zero or one record.
	/// </summary>
	internal class ConfigDetailsResponse : BaseConfigResponse
	{
		private string config_type;
		public ConfigDetailsResponse (BaseRequest request, string config_type)
			: base(request)
		{
			this.config_type = config_type;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				Dictionary<string, System.Object> configDict = root ["config"] as Dictionary<string, System.Object>;
				List<Miveria.Groups.PBGroupConfig> configs = new List<Miveria.Groups.PBGroupConfig>();
				// A null or non-dictionary "config" value gives an empty list instead of an error,
				// and the success event is still raised.
				if (configDict != null) {
					Miveria.Groups.PBGroupConfig conf;
					this.ParseConfig(configDict, out conf);
					configs.Add(conf);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZConfigRetrieved", new object[]{configs as IList<Miveria.Groups.PBGroupConfig>, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZConfigListFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Parses the "clan_invites" array into PBGroupInvite records and reports them with the user
	/// given at construction.
	/// </summary>
	internal class ClanZListInvitesResponse : BaseResponse
	{
		private PBUser user;
		public ClanZListInvitesResponse (BaseRequest request, PBUser user) 
			: base(request)
		{
			this.user = user;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> invitesArr = root ["clan_invites"] as List<System.Object>;
				List<Miveria.Groups.PBGroupInvite> invites = new List<Miveria.Groups.PBGroupInvite>();
				// A null or empty array skips parsing, and the success event is still raised with
				// an empty list.
				if (invitesArr != null && invitesArr.Count > 0) {
					foreach (var tmp in invitesArr) {
						Dictionary<string, System.Object> inviteDict = tmp as Dictionary<string, System.Object>;
						Miveria.Groups.PBGroupInvite invite = new Miveria.Groups.PBGroupInvite();
						this.parse_one_invite(inviteDict, ref invite);
						invites.Add(invite);
					}
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZInvitesRetrieved", new object[]{user, invites, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZInviteListFailed", new object[]{ (PBException)this, request.TAG });
			}
		}

		/// <summary>
		/// Fills one invite from its dictionary: "id" is required, while sent_time, expiry_time,
		/// clan and role are set only when present.
		/// </summary>
		private void parse_one_invite(IDictionary<string, System.Object> data,
		                              ref Miveria.Groups.PBGroupInvite invite)
		{
			// The Guid constructor throws ArgumentNullException when "id" is missing as a string
			// and FormatException when its text is not a GUID.
			invite.id = new System.Guid (data ["id"] as string);
			// expiry_time is cleared first so an absent key yields null, whereas sent_time keeps
			// whatever value the new invite started with.
			invite.expiry_time = null;
			System.Object tmpData = null;
			bool exists = false;
			exists = data.TryGetValue("sent_time", out tmpData);
			if (exists && tmpData != null) {
				// ParseExact needs the text to match PBManager.DEFAULT_DATE_FORMAT exactly,
				// throwing FormatException otherwise; the null provider means the current culture,
				// and AdjustToUniversal returns the time in UTC.
				invite.sent_time = System.DateTime.ParseExact ((string)tmpData, PBManager.DEFAULT_DATE_FORMAT, 
				                                               null, System.Globalization.DateTimeStyles.AdjustToUniversal);
			}
			tmpData = null;
			exists = data.TryGetValue("expiry_time", out tmpData);
			if (exists && tmpData != null) {
				invite.expiry_time = System.DateTime.ParseExact ((string)tmpData, PBManager.DEFAULT_DATE_FORMAT, 
				                                               null, System.Globalization.DateTimeStyles.AdjustToUniversal);
			}
			tmpData = null;
			exists = data.TryGetValue("clan", out tmpData);
			if (exists && tmpData != null) {
				Dictionary<string, System.Object> clanDict = tmpData as Dictionary<string, System.Object> ;
				// The nested clan dictionary goes to the PBClanZ constructor rather than to update
				// as elsewhere in this file.
				invite.group = new Miveria.Groups.PBClanZ(clanDict);
			}
			// role is assigned only when the key exists, and a non-string value becomes null.
			if (data.ContainsKey ("role")) {
				invite.role = data ["role"] as string;
			}
		}
	}

	/// <summary>
	/// Parses the "events" array into PBGroupTrailRecord objects; of the stored request arguments,
	/// none reach the event payload.
	/// </summary>
	internal class ClanZTrailResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		private string evt_type;
		private ulong start;
		private ulong limit;
		public ClanZTrailResponse (BaseRequest request, 
		                           PBUser user,
		                           Miveria.Groups.PBClanZ clan = null,
		                           string evt_type = null,
		                           ulong start = 0,
		                           ulong limit = 10) 
			: base(request)
		{
			this.user = user;
			this.clan = clan;
			this.evt_type = evt_type;
			this.start = start;
			this.limit = limit;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				// A missing "events" key throws KeyNotFoundException and aborts parsing before any
				// event is raised.
				List<System.Object> eventsArr = root ["events"] as List<System.Object>;
				List<Miveria.Groups.PBGroupTrailRecord> events = new List<Miveria.Groups.PBGroupTrailRecord>();
				foreach (var tmp in eventsArr) {
					Dictionary<string, System.Object> evtDict = tmp as Dictionary<string, System.Object>;
					Miveria.Groups.PBGroupTrailRecord evt = new Miveria.Groups.PBGroupTrailRecord();
					this.parse_one_evt(evtDict, ref evt);
					events.Add(evt);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZTrailRetrieved", new object[]{events as IList<Miveria.Groups.PBGroupTrailRecord>, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZTrailFailed", new object[]{ (PBException)this, request.TAG });
			}
		}

		/// <summary>
		/// Fills one trail record: "group_type", "group_id" and "evt" are required keys, while the
		/// time, extra data and acting user are optional.
		/// </summary>
		private void parse_one_evt(IDictionary<string, System.Object> evt_data,
		                           ref Miveria.Groups.PBGroupTrailRecord evt) {
			evt.group_type = evt_data ["group_type"] as string;
			// group_id must be GUID text; a missing or malformed value throws from the Guid
			// constructor.
			evt.group_id = new System.Guid (evt_data ["group_id"] as string);
			evt.event_name = evt_data ["evt"] as string;

			System.Object tmpData = null;
			bool exists = false;
			exists = evt_data.TryGetValue("evt_time", out tmpData);
			if (exists && tmpData != null) {
				// Uses the same exact format and UTC adjustment as the invite dates, so both must
				// follow PBManager.DEFAULT_DATE_FORMAT.
				evt.event_time = System.DateTime.ParseExact ((string)tmpData, PBManager.DEFAULT_DATE_FORMAT, 
			                                             		null, System.Globalization.DateTimeStyles.AdjustToUniversal);
			}

			// We will handle any extra data that we find inside root as user provided data
			exists = false;
			tmpData = null;
			exists = evt_data.TryGetValue("evt_data", out tmpData);
			if (exists && tmpData != null) {
				// A non-dictionary "evt_data" value is stored as null through the as cast.
				evt.event_data = tmpData as Dictionary<string, System.Object>;
			}
			exists = false;
			tmpData = null;
			exists = evt_data.TryGetValue("user", out tmpData);
			if (exists && tmpData != null) {
				// An actor is created only when "user" holds a non-null value; otherwise actor
				// keeps its initial value.
				evt.actor = new PBUser();
				evt.actor.update_attribs(tmpData as Dictionary<string, System.Object>);
			}
		}
	}

	/// <summary>
	/// Deletion reads nothing from the reply; the force flag given at construction is echoed in the
	/// success payload between the clan and the tag.
	/// </summary>
	internal class ClanZDeleteResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		private bool force;
		public ClanZDeleteResponse (BaseRequest request, 
		                           PBUser user,
		                           Miveria.Groups.PBClanZ clan,
		                            bool force = false) : base(request)
		{
			this.user = user;
			this.clan = clan;
			this.force = force;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZDeleted", new object[]{user, clan, force, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZDeletionFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Like ClanZDetailsResponse, this refreshes the caller's PBClanZ in place from the reply's
	/// "clan" object before raising the event.
	/// </summary>
	internal class ClanZUpdateResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		private System.Collections.Generic.IDictionary<string, System.Object> attribs;
		public ClanZUpdateResponse (BaseRequest request, 
		                            PBUser user, 
		                            Miveria.Groups.PBClanZ clan,
		                            System.Collections.Generic.IDictionary<string, System.Object> attribs) 
			: base(request)
		{
			this.user = user;
			this.clan = clan;
			this.attribs = attribs;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> responseDict = raw_data as Dictionary<string, System.Object>;
				Dictionary<string, System.Object> clan_dict = responseDict ["clan"] as Dictionary<string, System.Object>;
				clan.update (clan_dict);
				Events.Groups.ClanZ.RaiseEvent ("OnClanZUpdated", new object[]{user, clan, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZUpdateFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Rebuilds the full admin list from the reply's "admins" array rather than applying a change
	/// to the clan object.
	/// </summary>
	internal class ClanZUpdateAdminsResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		public ClanZUpdateAdminsResponse (BaseRequest request, 
		                                  PBUser user,
		                                  Miveria.Groups.PBClanZ clan) 
			: base(request)
		{
			this.user = user;
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> adminsArr = root ["admins"] as List<System.Object>;
				List<PBUser> admins = new List<PBUser>();
				foreach (var tmp in adminsArr) {
					Dictionary<string, System.Object> memberDict = tmp as Dictionary<string, System.Object>;
					PBUser usr = new PBUser();
					usr.update_attribs(memberDict);
					admins.Add(usr);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZAdminsUpdated", new object[]{user, clan, admins, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZAdminsUpdateFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Parses the reply exactly as ClanZUpdateAdminsResponse does and raises the same event names,
	/// so one handler receives both outcomes.
	/// </summary>
	internal class ClanZAdminsRemoveResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		public ClanZAdminsRemoveResponse (BaseRequest request, 
		                                  PBUser user,
		                                  Miveria.Groups.PBClanZ clan) 
			: base(request)
		{
			this.user = user;
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> adminsArr = root ["admins"] as List<System.Object>;
				List<PBUser> admins = new List<PBUser>();
				foreach (var tmp in adminsArr) {
					Dictionary<string, System.Object> memberDict = tmp as Dictionary<string, System.Object>;
					PBUser usr = new PBUser();
					usr.update_attribs(memberDict);
					admins.Add(usr);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZAdminsUpdated", new object[]{user, clan, admins, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZAdminsUpdateFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Builds one PBClanZMembershipRequest per entry of "membership_requests" and reports them with
	/// the stored clan.
	/// </summary>
	internal class ClanZListMembershipsResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		public ClanZListMembershipsResponse (BaseRequest request, 
		                                 PBUser user,
		                                 Miveria.Groups.PBClanZ clan)
			: base(request)
		{
			this.user = user;
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Dictionary<string, System.Object> root = raw_data as Dictionary<string, System.Object>;
				List<System.Object> membershipsArr = root ["membership_requests"] as List<System.Object>;
				List<Miveria.Groups.PBClanZMembershipRequest> memberships = new List<Miveria.Groups.PBClanZMembershipRequest>();
				foreach (var tmp in membershipsArr) {
					Dictionary<string, System.Object> memberDict = tmp as Dictionary<string, System.Object>;
					// "user" and "request_id" are required in each entry; a missing key throws
					// KeyNotFoundException and a non-GUID id throws from the Guid constructor.
					Dictionary<string, System.Object> userDict = memberDict["user"] as Dictionary<string, System.Object>;
					Miveria.Groups.PBClanZMembershipRequest req = new Miveria.Groups.PBClanZMembershipRequest();
					req.request_id = new System.Guid(memberDict["request_id"] as string);
					// expiry_time is reset to null so requests without an expiry report none.
					req.expiry_time = null;
					req.user = new PBUser();
					req.user.update_attribs(userDict);
					
					System.Object tmpData = null;
					bool exists = false;
					exists = memberDict.TryGetValue("expiry_time", out tmpData);
					if (exists && tmpData != null) {
						req.expiry_time = System.DateTime.ParseExact ((string)tmpData, PBManager.DEFAULT_DATE_FORMAT, 
					                                               null, System.Globalization.DateTimeStyles.AdjustToUniversal);
					}
					memberships.Add(req);
				}
				Events.Groups.ClanZ.RaiseEvent ("OnClanZMembershipRequestsRetrieved", new object[]{clan, memberships, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZMembershipReqListingFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Only the reply status is used; the stored user and clan are passed back, and nothing about
	/// individual requests reaches the event.
	/// </summary>
	internal class ClanZUpdateMembershipsResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		private List<Miveria.Groups.PBClanZMembershipRequest> accepted;
		private List<Miveria.Groups.PBClanZMembershipRequest> rejected;
		public ClanZUpdateMembershipsResponse (BaseRequest request, 
		                                 PBUser user,
		                                 Miveria.Groups.PBClanZ clan,
		                                 List<Miveria.Groups.PBClanZMembershipRequest> accepted,
		                                 List<Miveria.Groups.PBClanZMembershipRequest> rejected) 
			: base(request)
		{
			this.user = user;
			this.clan = clan;
			this.accepted = accepted;
			this.rejected = rejected;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZMembershipsUpdated", new object[]{user, clan, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZMembershipUpdateFailed", new object[]{ (PBException)this, request.TAG });
			}
		}
	}

	/// <summary>
	/// Sending invites reads nothing from the reply; the success event echoes the stored user and
	/// clan.
	/// </summary>
	internal class ClanZInvitesResponse : BaseResponse
	{
		private PBUser user;
		private Miveria.Groups.PBClanZ clan;
		public ClanZInvitesResponse (BaseRequest request, PBUser user, Miveria.Groups.PBClanZ clan) 
			: base(request)
		{
			this.user = user;
			this.clan = clan;
		}
		public override void Parse (string output)
		{
			base.Parse (output);
			if (this.status == Status.Success) {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZInvitesSent", new object[]{user, clan, request.TAG});
			} else {
				Events.Groups.ClanZ.RaiseEvent ("OnClanZInvitesFailed", new object[]{(PBException)this, request.TAG});
			}
		}
	}
}
