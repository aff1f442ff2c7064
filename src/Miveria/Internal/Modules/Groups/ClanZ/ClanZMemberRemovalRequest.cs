/*
 * Removes a member from a clan on behalf of an admin. The admin's mode and id go in the URL path
 * and are checked in GetURL. The target's mode and id are checked in Execute and sent as user:mode
 * and user:id before the base runs.
 */
using System;

using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
internal class ClanZMemberRemovalRequest : BaseRequest
	{
		private PBClanZ clan;
		private PBUser admin;
		private PBUser target_user;

		public ClanZMemberRemovalRequest(PBClanZ clan,
						 PBUser admin,
						 PBUser target_user,
						 String TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/{0}/user/{1}/{2}/remove", TAG)
		{
			this.clan = clan;
			this.admin = admin;
			this.target_user = target_user;
		}

		public override string GetURL() {

			if (string.IsNullOrEmpty(admin.mode)) {
				throw new System.Exception("admin user's mode cannot be empty");
			}
			if (string.IsNullOrEmpty(admin.id)) {
				throw new System.Exception("admin user's id cannot be empty");
			}

			return string.Format(req_url,
								 clan.IdToString(),
								 admin.mode,
								 admin.id);
		}

		public override void Execute() {
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ClanZMemberRemovalResponse(this,
															clan,
															admin,
															target_user);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			if (string.IsNullOrEmpty(target_user.mode)) {
				throw new System.Exception("target_user mode cannot be empty");
			}
			if (string.IsNullOrEmpty(target_user.id)) {
				throw new System.Exception("target_user id cannot be empty");
			}

			// When the target's mode appears in PBUser.ID_ATTRS, it is replaced by
			// PBUser.getServiceForMode before sending. This rewrites target_user.mode itself, and
			// that same target_user is the one passed to ClanZMemberRemovalResponse.
			if (PBUser.ID_ATTRS.Contains(target_user.mode))
			{
				target_user.mode = PBUser.getServiceForMode(target_user.mode);
			}

			AddField("user:mode", target_user.mode);
			AddField("user:id", target_user.id);
		}
	}
}
