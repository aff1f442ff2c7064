/*
 * Sends a POST that hands clan ownership from the current owner to a new owner. GetURL checks the
 * current owner and puts it in the route. Execute checks the new owner and an optional role for
 * the old owner, and adds them as form fields before base.Execute runs. ProcessResponse passes the
 * reply and both owners to ClanOwnershipTransferResponse and always returns true.
 */
using Miveria;
using Miveria.Internal;
using Miveria.Groups;

using UnityEngine;

using System;

namespace Miveria.Internal.Modules.Groups.Clan {
	internal class ClanOwnershipTransferRequest : BaseRequest {
	    PBClan clan;
	    PBUser	cur_owner;
	    PBUser new_owner;
	    /// <summary>
	    /// Optional: when null or empty, no new_role field is sent at all.
	    /// </summary>
	    string old_owner_new_role;

	    public ClanOwnershipTransferRequest(PBClan clan, 
	                                        PBUser cur_owner,
	                                        PBUser new_owner,
	                                        string old_owner_new_role = null,
	                                        string TAG = null) : base (REQ_TYPE.HTTP_POST, "groups/clan/{0}/{1}/{2}/ownership/transfer", TAG) {
	        this.clan = clan;
	        this.cur_owner = cur_owner;
	        this.new_owner = new_owner;
	        this.old_owner_new_role = old_owner_new_role;
	    }

	    public override string GetURL() {
	        if (string.IsNullOrEmpty(cur_owner.mode)) {
	            throw new Exception("cur_owner's mode cannot be empty");
	        }
	        if (string.IsNullOrEmpty(cur_owner.id)) {
	            throw new Exception("cur_owner's id cannot be empty");
	        }

	        // Fills {0} with the clan id, {1} with the current owner's mode and {2} with the
	        // current owner's id.
	        return string.Format(req_url, clan.IdToString(), 
	                             cur_owner.mode, cur_owner.id);
	    }

	    public override void Execute() {
	        populate_fields();
	        base.Execute();
	    }

	    public override bool ProcessResponse(string output) {
	        ClanOwnershipTransferResponse obj = new ClanOwnershipTransferResponse(this, this.clan,
	                                                                              this.cur_owner,
	                                                                              this.new_owner);
	        obj.Parse(output);

	        return true;
	    }

	    private void populate_fields() {
	        if (string.IsNullOrEmpty(new_owner.mode)) {
	            throw new Exception("new_owner mode cannot be empty");
	        }
	        if (string.IsNullOrEmpty(new_owner.id)) {
	            throw new Exception("new_owner id cannot be empty");
	        }

	        // Both new-owner values were checked as non-empty just above, so these fields are
	        // never sent blank.
	        AddField("user:mode", new_owner.mode);
	        AddField("user:id", new_owner.id);

	        if (!string.IsNullOrEmpty(old_owner_new_role)) {
	            AddField("new_role", old_owner_new_role);
	        }
	    }
	}
}
