/*
 * Sends a POST that removes one user from a clan on an admin's behalf. The admin's mode and id go
 * into the route, while the target's mode and id go into form fields. Each value is checked for
 * emptiness where it is used, and a plain Exception is thrown on a blank one. ProcessResponse
 * always returns true and leaves reporting to ClanMemberRemovalResponse.
 */
using Miveria;
using Miveria.Internal;
using Miveria.Groups;

using UnityEngine;

using System;

namespace Miveria.Internal.Modules.Groups.Clan {
	internal class ClanMemberRemovalRequest : BaseRequest {
	    PBClan clan;
	    PBUser admin;
	    PBUser target_user;

	    public ClanMemberRemovalRequest(PBClan clan,
	                                         PBUser admin,
	                                         PBUser target_user,
	                                         string TAG = null) : base (REQ_TYPE.HTTP_POST, "groups/clan/{0}/user/{1}/{2}/remove", TAG) {
	        this.clan = clan;
	        this.admin = admin;
	        this.target_user = target_user;
	    }

	    public override string GetURL() {
	        if (string.IsNullOrEmpty(admin.mode)) {
	            throw new Exception("admin user's mode cannot be empty");
	        }
	        if (string.IsNullOrEmpty(admin.id)) {
	            throw new Exception("admin user's id cannot be empty");
	        }

	        // Slots fill in order: {0} is the clan id, {1} the admin mode and {2} the admin id.
	        return string.Format(req_url, clan.IdToString(), admin.mode, admin.id);
	    }

	    public override void Execute() {
	        populate_fields();
	        base.Execute();
	    }

	    public override bool ProcessResponse(string output) {
	        ClanMemberRemovalResponse obj = new ClanMemberRemovalResponse(this, 
	        															  this.clan, 
	        															  this.admin, 
	        															  this.target_user);
	        obj.Parse(output);

	        return true;
	    }

	    private void populate_fields() {
	        if (string.IsNullOrEmpty(target_user.mode)) {
	            throw new Exception("target_user mode cannot be empty");
	        }
	        if (string.IsNullOrEmpty(target_user.id)) {
	            throw new Exception("target_user id cannot be empty");
	        }

	        // A mode listed in PBUser.ID_ATTRS is swapped for the result of
	        // PBUser.getServiceForMode before sending. The swapped value is written back into
	        // target_user.mode, not just into the field.
	        if (PBUser.ID_ATTRS.Contains(target_user.mode)) {
	            target_user.mode = PBUser.getServiceForMode(target_user.mode);
	        } 
	        // The user: prefix keeps the target's values apart from the admin values carried in
	        // the route.
	        AddField("user:mode", target_user.mode);

	        AddField("user:id", target_user.id);
	    }
	}
}
