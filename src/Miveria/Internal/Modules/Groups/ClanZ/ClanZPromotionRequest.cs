/*
 * Promotes a clan member to a new role. The caller's mode and id fill the URL path and are checked
 * in GetURL. The target user and the role are checked and sent as fields in Execute before the
 * base runs, and any empty value throws.
 */
using System;

using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
internal class ClanZPromotionRequest : BaseRequest
	{
		private PBClanZ clan;
		private PBUser caller;
		private PBUser user;
		private String new_role;

		public ClanZPromotionRequest(PBClanZ clan,
						 PBUser caller,
						 PBUser user,
						 String new_role,
						 String TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/{0}/{1}/{2}/promote", TAG)
		{
			this.clan = clan;
			this.caller = caller;
			this.user = user;
			this.new_role = new_role;
		}

		public override string GetURL() {

			if (string.IsNullOrEmpty(caller.mode)) {
				throw new System.Exception("caller's mode cannot be empty");
			}
			if (string.IsNullOrEmpty(caller.id)) {
				throw new System.Exception("caller's id cannot be empty");
			}

			// For example, caller mode "m" and id "7" give groups/clanz/<clan id>/m/7/promote.
			return string.Format(req_url,
								 clan.IdToString(),
								 caller.mode,
								 caller.id);
		}

		public override void Execute() {
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ClanZPromotionResponse(this,
															clan,
															caller,
															user,
															new_role);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			// The role is checked before the target, so an empty role is reported first when both
			// are wrong.
			if (string.IsNullOrEmpty(new_role)) {
				throw new System.Exception("new role cannot be empty");
			}

			if (string.IsNullOrEmpty(user.mode)) {
				throw new System.Exception("target user's mode cannot be empty");
			}
			if (string.IsNullOrEmpty(user.id)) {
				throw new System.Exception("target user's id cannot be empty");
			}

			AddField("user:mode", user.mode);
			AddField("user:id", user.id);
			// ClanZPromotionResponse receives the same role that is sent here.
			AddField("target_role", new_role);
		}
	}
}
