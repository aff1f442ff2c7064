/*
 * Holds two parallel requests: one promotes a clan member to a named role and one demotes a member
 * to a named role. They differ only in route and response type. The calling member's mode and id
 * go into the route through GetURL. The target user and the role go into form fields, which
 * Execute checks and adds before base.Execute. Each ProcessResponse passes the reply, together
 * with clan, caller, target and role, to its matching response class and always returns true.
 */
using Miveria;
using Miveria.Internal;
using Miveria.Groups;

using UnityEngine;

using System;

namespace Miveria.Internal.Modules.Groups.Clan {
	internal class ClanPromotionRequest : BaseRequest {
	    PBClan clan;
	    PBUser	caller;
	    PBUser user;
	    /// <summary>
	    /// The role the target user is to end up with; it is sent under the target_role key.
	    /// </summary>
	    string new_role;

	    public ClanPromotionRequest (PBClan clan, 
	                                 PBUser caller,
	                                 PBUser user,
	                                 string new_role,
	                                 string TAG = null) : base (REQ_TYPE.HTTP_POST, "groups/clan/{0}/{1}/{2}/promote", TAG) {
	        this.clan = clan;
	        this.caller = caller;
	        this.user = user;
	        this.new_role = new_role;
	    }

	    public override string GetURL() {
	        if (string.IsNullOrEmpty(caller.mode)) {
	            throw new Exception("caller's mode cannot be empty");
	        }
	        if (string.IsNullOrEmpty(caller.id)) {
	            throw new Exception("caller's id cannot be empty");
	        }

	        // Route slots: {0} is the clan id, {1} the caller's mode and {2} the caller's id. The
	        // caller, not the target user, fills the route.
	        return string.Format(req_url, clan.IdToString(), 
	                             caller.mode, caller.id);
	    }

	    public override void Execute() {
	        populate_fields();
	        base.Execute();
	    }

	    public override bool ProcessResponse(string output) {
	        ClanPromotionResponse obj = new ClanPromotionResponse(this, this.clan,
	                                                              this.caller, this.user,
	                                                              this.new_role);
	        obj.Parse(output);

	        return true;
	    }

	    private void populate_fields() {
	        // Checks run in this order and stop at the first failure. An empty role is therefore
	        // reported even when the target user is also blank.
	        if (string.IsNullOrEmpty(this.new_role))
	            throw new Exception("new role cannot be empty");
	        if (string.IsNullOrEmpty(this.user.mode))
	            throw new Exception("target user's mode cannot be empty");
	        if (string.IsNullOrEmpty(this.user.id))
	            throw new Exception("target user's id cannot be empty");

	        // The user: prefix keeps the target's values apart from the caller values carried in
	        // the route.
	        AddField("user:mode", this.user.mode);
	        AddField("user:id", this.user.id);
	        AddField("target_role", this.new_role);
	    }
	}

	/// <summary>
	/// Same shape as ClanPromotionRequest; only the route ends in demote and the reply goes to
	/// ClanDemotionResponse.
	/// </summary>
	internal class ClanDemotionRequest : BaseRequest {
	    PBClan clan;
	    PBUser	caller;
	    PBUser user;
	    string new_role;

	    public ClanDemotionRequest(PBClan clan, 
	                               PBUser caller,
	                               PBUser user,
	                               string new_role,
	                               string TAG = null) : base (REQ_TYPE.HTTP_POST, "groups/clan/{0}/{1}/{2}/demote", TAG) {
	        this.clan = clan;
	        this.caller = caller;
	        this.user = user;
	        this.new_role = new_role;
	    }

	    public override string GetURL() {
	        if (string.IsNullOrEmpty(caller.mode)) {
	            throw new Exception("caller's mode cannot be empty");
	        }
	        if (string.IsNullOrEmpty(caller.id)) {
	            throw new Exception("caller's id cannot be empty");
	        }

	        // As in promotion, the caller's identity, not the target's, fills slots {1} and {2}.
	        return string.Format(req_url, clan.IdToString(), 
	                             caller.mode, caller.id);
	    }

	    public override void Execute() {
	        populate_fields();
	        base.Execute();
	    }

	    public override bool ProcessResponse(string output) {
	        ClanDemotionResponse obj = new ClanDemotionResponse(this, this.clan,
	                                                            this.caller, this.user,
	                                                            this.new_role);
	        obj.Parse(output);

	        return true;
	    }

	    private void populate_fields() {
	        // Same check order as promotion: role first, then the target's mode, then the target's
	        // id.
	        if (string.IsNullOrEmpty(this.new_role))
	            throw new Exception("new role cannot be empty");
	        if (string.IsNullOrEmpty(this.user.mode))
	            throw new Exception("target user's mode cannot be empty");
	        if (string.IsNullOrEmpty(this.user.id))
	            throw new Exception("target user's id cannot be empty");

	        AddField("user:mode", this.user.mode);
	        AddField("user:id", this.user.id);
	        // The requested role goes under target_role, the same key that promotion uses.
	        AddField("target_role", this.new_role);
	    }
	}	
}
