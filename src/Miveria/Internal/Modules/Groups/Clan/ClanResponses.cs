/*
 * Response parsers for clan operations. Each Parse first calls base.Parse to set status and
 * raw_data. On SUCCESS it casts raw_data to a string-keyed dictionary and turns the parts it needs
 * into PBClan, PBUser or record objects. It then raises a named success event on
 * Events.Groups.Clan with request.TAG as the last argument. On any other status it raises the
 * matching failure event, carrying this response cast to PBException. Shape is checked only by
 * direct casts and indexers, so a missing required key or a wrong type throws instead of raising
 * the failure event.
 */
using Miveria;
using Miveria.Internal;
using Miveria.Groups;

using UnityEngine;

using System;
using System.Collections.Generic;

using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Groups.Clan {
    /// <summary>
    /// Builds a fresh PBClan for every record under clans, keeping the server's order.
    /// </summary>
    internal class ClanListResponse : BaseResponse {
        public ClanListResponse(BaseRequest request) : base (request) {}

        public override void Parse (string output) {
            base.Parse (output);
                    
            if (status == PBManager.OP_STATUS.SUCCESS) {
                Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
                List<PBClan> clans = new List<PBClan> ();

                // Required: a reply without a clans key throws KeyNotFoundException, and every
                // item must be a dictionary.
                List<object> records = (List<object>)data ["clans"];
                foreach (object item in records) {
                    Dictionary<string, object> raw_clan = (Dictionary<string, object>)item;
                    PBClan clan = new PBClan ();
                    clan.update (raw_clan); 

                    clans.Add (clan);
                }
                Events.Groups.Clan.RaiseEvent ("OnClanListRetrieved", new object[] {clans, request.TAG});
            }
            else {
                Events.Groups.Clan.RaiseEvent ("OnClanListFailed", new object[] {(PBException)this, request.TAG});
            }
        }
    }

	internal class NewClanResponse : BaseResponse	{
		PBUser user;
		public NewClanResponse (BaseRequest request, PBUser user) : base (request) {this.user = user;}

		public override void Parse (string output)
		{
			base.Parse (output);
			
			if (status == PBManager.OP_STATUS.SUCCESS) {
				Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
				// The created clan is a new object filled from the clan record. The user given by
				// the request is passed back beside it.
				Dictionary<string, object> raw_clan = (Dictionary<string, object>)data ["clan"];
				PBClan clan = new PBClan ();
				clan.update (raw_clan);

				Events.Groups.Clan.RaiseEvent ("OnClanCreated", new object[] {user, clan, request.TAG});
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanCreationFailed", new object[] {(PBException)this, request.TAG});
			}
		}
	}

	internal class ClanDetailsResponse : BaseResponse {
	    PBClan clan;
	    public ClanDetailsResponse (BaseRequest request, PBClan clan) : base (request) {this.clan = clan;}

	    public override void Parse (string output) {
	        base.Parse (output);
	                
	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            Dictionary<string, object> raw_clan = (Dictionary<string, object>)data ["clan"];
	            // Updates the clan object handed in by the request instead of creating one, and
	            // raises that same object.
	            clan.update (raw_clan);

	            Events.Groups.Clan.RaiseEvent ("OnClanDetailsRetrieved", new object[] {clan, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent ("OnClanDetailsFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }
	}


	internal class ClanJoinResponse : BaseResponse {
	    PBClan clan;
	    PBUser user;
	    string role;

	    public ClanJoinResponse(BaseRequest request, PBUser user, PBClan clan, string role = null) : base(request) {
	        this.clan = clan;
	        this.user = user;
	        this.role = role;
	    }

	    public override void Parse(string output) {
	        base.Parse(output);

	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            string request_id = null;

	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            bool found = false;
	            object rid_value = null;
	            // A non-null membership_request_id is passed on as request_id, and the clan is
	            // left unchanged. Otherwise request_id stays null and the user and role are
	            // written onto the clan. That branch needs clan.member_role to be non-null
	            // already, and role is null when none was given.
	            found = data.TryGetValue("membership_request_id", out rid_value);
	            if (found && rid_value != null) {
	                request_id = (string)rid_value;
	            } else {
	                clan.member = user;
	                clan.member_role.name = role;
	            }

	            // Listeners tell the two outcomes apart by whether the third argument, request_id,
	            // is null.
	            Events.Groups.Clan.RaiseEvent("OnClanJoined", new object[] {user, clan, request_id, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent("OnClanJoinFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }
	}

	internal class ClanLeaveResponse : BaseResponse	{
	    PBUser user;
	    PBClan clan;

		public ClanLeaveResponse (BaseRequest request, PBUser user,
								  PBClan clan) : base (request)
		{
			this.user = user;
	        this.clan = clan;
		}

		public override void Parse (string output)
		{
			base.Parse (output);
			
			if (status == PBManager.OP_STATUS.SUCCESS) {
	            // No part of the reply body is read; the event only echoes the user and clan given
	            // by the request.
	            Events.Groups.Clan.RaiseEvent ("OnClanLeft", new object[] {user, clan, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent ("OnClanLeaveFailed", new object[] {(PBException)this, request.TAG});
	        }
		}
	}


	internal class ClanListMembersResponse : BaseResponse {
	    PBClan clan;
	    public ClanListMembersResponse(BaseRequest request, PBClan clan) : base(request) {
	        this.clan = clan;
	    }

	    public override void Parse(string output) {
	        base.Parse(output);

	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            List<object> members = (List<object>)data["members"];
	            // Maps each member to a role, which is null when a record has no role key. Every
	            // key is a new PBUser built from one record.
	            Dictionary<PBUser, string> members_dict = new Dictionary<PBUser, string>();

	            foreach (object member_info in members) {
	                Dictionary<string, object> record = (Dictionary<string, object>)member_info;
	                
	                // create user
	                PBUser user = new PBUser(null, null);
	                user.update_attribs(record);

	                // check if new score maps are present
	                if (record.ContainsKey("profile_scores")) {
	                    object score_map_data = null;
	                    bool found = false;
	                    found = record.TryGetValue("profile_scores", out score_map_data);
	                    if (found && score_map_data != null) {
	                        user.update_scores(record);
	                    }
	                }

	                string member_role = null;
	                if (record.ContainsKey("role")) {
	                    // A role value that is not a string throws InvalidCastException here.
	                    member_role = (string)record["role"];
	                }
	                members_dict.Add(user, member_role);
	            }

	            Events.Groups.Clan.RaiseEvent("OnClanMemberListRetrieved", new object[] {clan, members_dict, request.TAG});
	        } else {
	            Events.Groups.Clan.RaiseEvent("OnClanMemberListFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }
	}


	internal class ClanListAdminsResponse : BaseResponse {
	    PBClan clan;
	    public ClanListAdminsResponse(BaseRequest request, PBClan clan) : base(request) {
	        this.clan = clan;
	    }

	    public override void Parse(string output) {
	        base.Parse(output);

	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            // Unlike the member list, admins get only update_attribs; no role or scores are
	            // read.
	            List<object> admins = (List<object>)data["admins"];
	            List<PBUser> admins_List = new List<PBUser>();

	            foreach (object admin_info in admins) {
	                Dictionary<string, object> record = (Dictionary<string, object>)admin_info;
	                // create user
	                PBUser user = new PBUser(null, null);
	                user.update_attribs(record);

	                admins_List.Add(user);
	            }

	            Events.Groups.Clan.RaiseEvent("OnClanAdminListRetrieved", new object[] {clan, admins_List, request.TAG});
	        } else {
	            Events.Groups.Clan.RaiseEvent("OnClanAdminListFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }
	}


	internal class ClanActivityFeedResponse : Miveria.Internal.Modules.ActivityFeed.BaseActivityFeedResponse {
	    PBClan clan;
	    public ClanActivityFeedResponse (BaseRequest request, PBClan clan) : base (request) {this.clan = clan;}

	    public override void Parse (string output) {
	        base.Parse (output);
	                
	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            List<PBActivityRecord> result = null;
	            // ParseActivityRecords, from BaseActivityFeedResponse, does the record parsing and
	            // fills result through the out parameter.
	            ParseActivityRecords(out result);

	            Events.Groups.Clan.RaiseEvent ("OnClanActivityFeedRetrieved", new object[] {clan, result, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent ("OnClanActivityFeedFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }
	}

	internal class ClanActivityPostResponse : BaseResponse	{
	    PBUser user;
	    PBClan clan;

		public ClanActivityPostResponse (BaseRequest request,
	    								 PBUser user, 
	    								 PBClan clan) : base (request)
		{
	        this.user = user;
	        this.clan = clan;
		}

		public override void Parse (string output)
		{
			base.Parse (output);
			
			if (status == PBManager.OP_STATUS.SUCCESS) {
				// As with leaving, only the status matters; nothing is read from the reply.
				Events.Groups.Clan.RaiseEvent ("OnClanActivityPosted", new object[] {user, clan, request.TAG});
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanActivityPostFailed", new object[] {(PBException)this, request.TAG});
			}
		}
	}

	internal class ClanMessagePostResponse : BaseResponse	{
	    PBUser user;
	    PBClan clan;

		public ClanMessagePostResponse (BaseRequest request,
	    								 PBUser user, 
	    								 PBClan clan) : base (request)
		{
	        this.user = user;
	        this.clan = clan;
		}

		public override void Parse (string output)
		{
			base.Parse (output);
			
			if (status == PBManager.OP_STATUS.SUCCESS) {
				// The reply body is not read; the user and clan are echoed back from the request.
				Events.Groups.Clan.RaiseEvent ("OnClanMsgPosted", new object[] {user, clan, request.TAG});
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanMsgPostFailed", new object[] {(PBException)this, request.TAG});
			}
		}
	}

	internal class ClanSearchResponse : BaseResponse	{
	    public ClanSearchResponse (BaseRequest request) : base (request) {}

	    public override void Parse (string output) {
	        base.Parse (output);
	                
	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            List<object> raw_clans = (List<object>)data ["clans"];

	            List<PBClan> result = new List<PBClan>();
	            // -1 is kept when total_count is absent or null. When present, the value must be
	            // boxed as a long, because the unboxing cast throws InvalidCastException for any
	            // other type, such as double.
	            long total_count = -1;
	            bool found = false;
	            object total_count_o = null;
	            found = data.TryGetValue("total_count", out total_count_o);
	            if (found && total_count_o != null) {
	                total_count = (long)total_count_o;
	            }
	            foreach(object _clan in raw_clans) {
	                Dictionary<string, object> clan_data= (Dictionary<string, object>)_clan;
	                PBClan clan = new PBClan ();
	                clan.update(clan_data);

	                result.Add(clan);
	            }
	            // total_count travels as a long between the clan list and TAG.
	            Events.Groups.Clan.RaiseEvent ("OnClanSearchCompleted", new object[] {result, total_count, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent ("OnClanSearchFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }
	}

	internal class PermissionListResponse : BaseResponse {
	    public PermissionListResponse (BaseRequest request) : base (request) {}
	    public override void Parse (string output) {
	        base.Parse (output);
	                
	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            // Each entry is a two-item list holding a name and then a bool. For example, ["x",
	            // false] adds result["x"] = false. A repeated name makes Dictionary.Add throw
	            // ArgumentException, and an entry with fewer than two items throws on the index.
	            List<object> perms = (List<object>)data ["available_perms"];
	            Dictionary<string, bool> result = new Dictionary<string, bool>();
	            foreach(object item in perms) {
	                List<object> perm_info = (List<object>)item;
	                string perm_name = (string)perm_info[0];
	                bool can_be_denied = (bool)perm_info[1];
	                result.Add(perm_name, can_be_denied);
	            }
	            Events.Groups.Clan.RaiseEvent ("OnClanPermissionsRetrieved", new object[] {result, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent ("OnClanPermissionListFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }
	}

	internal class RolesListResponse : BaseResponse {
	    public RolesListResponse (BaseRequest request) : base (request) {}

	    public override void Parse (string output) {
	        base.Parse (output);
	                
	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            List<object> roles = (List<object>)data ["roles"];
	            List<PBClanRole> result = new List<PBClanRole>();
	            foreach(object item in roles) {
	                // Null entries are skipped rather than turned into empty roles.
	                if (item == null)
	                    continue;
	                Dictionary<string, object> role_info = (Dictionary<string, object>)item;
	                PBClanRole role = new PBClanRole();
	                parse_one_role(role_info, ref role);

	                result.Add(role);
	            }
	            Events.Groups.Clan.RaiseEvent ("OnClanRolesRetrieved", new object[] {result, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent ("OnClanRoleListFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }

	    /// <summary>
	    /// name and description are required and cast straight to string. perms and conditions are
	    /// optional; when absent or null, the role keeps whatever new PBClanRole() left in them.
	    /// </summary>
	    void parse_one_role(IDictionary<string, object> role_data, ref PBClanRole role) {
	        role.name = (string)role_data["name"];
	        role.description = (string)role_data["description"];
	        
	        object perms = null;
	        bool found = false;
	        found = role_data.TryGetValue("perms", out perms);
	        if (found && perms != null) {
	            role.perms = new List<string>();
	            List<object> raw_perms = (List<object>)perms;
	            foreach(object item in raw_perms) {
	                role.perms.Add((string)item);
	            }
	        }

	        found = false;
	        perms = null; 
	        found = role_data.TryGetValue("conditions", out perms);
	        if (found && perms != null) {
	            role.conditions = new Dictionary<string, string>();
	            Dictionary<string, object> raw_conditions = (Dictionary<string, object>)perms;
	            foreach(KeyValuePair<string, object> item in raw_conditions) {
	                // Every condition value must be a string or null; any other type throws
	                // InvalidCastException.
	                role.conditions.Add(item.Key, (string)item.Value);
	            }
	        }
	    }
	}

	/// <summary>
	/// Shared base for the two config parsers; ParseConfig turns one config dictionary into a
	/// PBGroupConfig.
	/// </summary>
	internal class BaseConfigResponse : BaseResponse {
	    public BaseConfigResponse(BaseRequest request) : base(request) {}
	    protected void ParseConfig(IDictionary<string, object> data, out PBGroupConfig record) {
	        record = new PBGroupConfig();
	        record.group_type = (string)data["group_type"];
	        record.config_type = (string)data["config_type"];

	        record.config_data = new List<Dictionary<string, object>>();
	        // config_data is required, and each element must itself be a dictionary. Elements are
	        // added by reference, not copied.
	        List<object> configs = (List<object>)data["config_data"];
	        foreach(object item in configs) {
	            Dictionary<string, object> config = (Dictionary<string, object>)item;
	            record.config_data.Add(config);
	        }
	    }
	}

	internal class ConfigListResponse : BaseConfigResponse {
	    public ConfigListResponse (BaseRequest request) : base (request) {}

	    public override void Parse (string output) {
	        base.Parse (output);
	                
	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            List<object> configs = (List<object>)data ["configs"];
	            List<PBGroupConfig> result = new List<PBGroupConfig>();
	            // Adds one PBGroupConfig for each entry under configs.
	            foreach(object item in configs) {
	                Dictionary<string, object> config_info = (Dictionary<string, object>)item;
	                PBGroupConfig config;
	                this.ParseConfig(config_info, out config);

	                result.Add(config);
	            }
	            Events.Groups.Clan.RaiseEvent ("OnClanConfigRetrieved", new object[] {result, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent ("OnClanConfigListFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }

	}

	internal class ConfigDetailsResponse : BaseConfigResponse {
	    string config_type;
	    public ConfigDetailsResponse (BaseRequest request, string config_type) : base (request) 
	    {this.config_type = config_type;}

	    public override void Parse (string output) {
	        base.Parse (output);
	                
	        if (status == PBManager.OP_STATUS.SUCCESS) {
	            Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
	            // The config key is required, but its value may be null. The result then holds no
	            // record when the value is null and one record otherwise. Both config parsers
	            // raise the same event names, so listeners always receive a list.
	            Dictionary<string, object> config = (Dictionary<string, object>)data ["config"];

	            List<PBGroupConfig> result = new List<PBGroupConfig>();
	            if (config != null) {
	                PBGroupConfig details;
	                this.ParseConfig(config, out details);
	                result.Add(details);
	            }

	            Events.Groups.Clan.RaiseEvent ("OnClanConfigRetrieved", new object[] {result, request.TAG});
	        }
	        else {
	            Events.Groups.Clan.RaiseEvent ("OnClanConfigListFailed", new object[] {(PBException)this, request.TAG});
	        }
	    }

	}

	internal class ClanListInvitesResponse : BaseResponse {
		PBUser user;

		public ClanListInvitesResponse (BaseRequest request, PBUser user) : base (request) 
		{this.user = user;}

		public override void Parse (string output) {
            base.Parse (output);
                    
            if (status == PBManager.OP_STATUS.SUCCESS) {
                Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
                List<object> invites_data = (List<object>)data ["clan_invites"];

                List<PBGroupInvite> result = new List<PBGroupInvite>();
                // A null or empty clan_invites value gives an empty list; only a missing key
                // throws.
                if (invites_data != null && invites_data.Count > 0) {
                	foreach(object item in invites_data) {
	                    Dictionary<string, object> invite_info = (Dictionary<string, object>)item;
	                    PBGroupInvite invite = new PBGroupInvite();
	                    parse_one_invite(invite_info, ref invite);

	                    result.Add(invite);
	                }
                }
                    
                Events.Groups.Clan.RaiseEvent ("OnClanInvitesRetrieved", new object[] {user, result, request.TAG});
            }
            else {
                Events.Groups.Clan.RaiseEvent ("OnClanInviteListFailed", new object[] {(PBException)this, request.TAG});
            }
        }

        void parse_one_invite(IDictionary<string, object> data, ref PBGroupInvite invite) {
            // id must be a Guid string, or new Guid throws FormatException.
            invite.id = new Guid((string)data["id"]);
            // expiry_time is cleared so that an invite without an expiry reports none. sent_time,
            // by contrast, is left as it was when absent.
            invite.expiry_time = null;

            object t = null;
	        bool found = data.TryGetValue("sent_time", out t);
	        if (found && t != null) {
	            // The text must match PBManager.DEFAULT_DATE_FORMAT exactly, or FormatException is
	            // thrown. With AssumeUniversal and no AdjustToUniversal, a time without zone
	            // information is read as UTC and returned converted to local time.
	            invite.sent_time = DateTime.ParseExact((string)t, PBManager.DEFAULT_DATE_FORMAT,
	                                                   null, System.Globalization.DateTimeStyles.AssumeUniversal);
	        } 

            object t2 = null;
	        found = data.TryGetValue("expiry_time", out t2);
	        if (found && t2 != null) {
	            invite.expiry_time = DateTime.ParseExact((string)t2, PBManager.DEFAULT_DATE_FORMAT,
	                                                     null, System.Globalization.DateTimeStyles.AssumeUniversal);
	        } 

	        object group_data;
	        found = data.TryGetValue("clan", out group_data);
	        if (found && group_data != null) {
	            var group_data_dict = (Dictionary<string, object>)group_data;
	            // The invite's group is built from the clan record through the PBClan constructor.
	            invite.group = new PBClan(group_data_dict);
	        }

	        // A role key holding null sets role to null; a missing key leaves role unchanged.
	        if (data.ContainsKey("role")) {
	            invite.role = (string)data["role"];
	        }            
        }
	}

    internal class ClanTrailResponse : BaseResponse {
        PBUser user;
        PBClan clan;
        string evt_type;
        ulong start;
        ulong limit;

        public ClanTrailResponse (BaseRequest request, PBUser user, 
                                    PBClan clan = null, string evt_type = null,
                                    ulong start = 0, ulong limit = 10) : base (request) 
        {
             this.user = user;  
             this.clan = clan;
             this.evt_type = evt_type;
             this.start = start;
             this.limit = limit;
        }

        public override void Parse (string output) {
            base.Parse (output);
                    
            if (status == PBManager.OP_STATUS.SUCCESS) {
                Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
                List<object> events_data = (List<object>)data ["events"];

                List<PBGroupTrailRecord> result = new List<PBGroupTrailRecord>();
                foreach(object item in events_data) {
                    Dictionary<string, object> evt_info = (Dictionary<string, object>)item;
                    PBGroupTrailRecord evt = new PBGroupTrailRecord();
                    parse_one_evt(evt_info, ref evt);

                    result.Add(evt);
                }
                    
                // The event carries only the parsed records and TAG.
                Events.Groups.Clan.RaiseEvent ("OnClanTrailRetrieved", new object[] {result, request.TAG});
            }
            else {
                Events.Groups.Clan.RaiseEvent ("OnClanTrailFailed", new object[] {(PBException)this, request.TAG});
            }
        }

        /// <summary>
        /// group_type, group_id and evt are required, and group_id must parse as a Guid. evt_time,
        /// evt_data and user are set only when present and non-null.
        /// </summary>
        void parse_one_evt(IDictionary<string, object> evt_data, ref PBGroupTrailRecord evt) {
            evt.group_type = (string)evt_data["group_type"];
            evt.group_id = new Guid((string)evt_data["group_id"]);

            evt.event_name = (string)evt_data["evt"];

            object t;
            bool found = evt_data.TryGetValue("evt_time", out t);
            if (found && t != null) {
                // Follows the same rules as the invite times: the exact default format, read as
                // UTC.
                evt.event_time = DateTime.ParseExact((string)t, PBManager.DEFAULT_DATE_FORMAT,
                                null, System.Globalization.DateTimeStyles.AssumeUniversal);
            }

            found = false;
            t = null;
            found = evt_data.TryGetValue("evt_data", out t);
            if (found && t != null) {
                // evt_data must be a dictionary and is stored as that same object.
                evt.event_data = (Dictionary<string, object>)t;
            }

            found = false;
            t = null;
            found = evt_data.TryGetValue("user", out t);
            if (found && t != null) {
                // The actor is built the same way as listed members and admins: a new PBUser(null,
                // null) filled by update_attribs.
                evt.actor = new PBUser(null, null);
                evt.actor.update_attribs((Dictionary<string, object>)t);
            }
        }

    }
}
