/*
 * Hands ownership of a clan from its current owner to a new owner. The current owner's mode and id
 * go into the URL and are checked in GetURL. The new owner is checked and sent as fields in
 * Execute, along with an optional role for the outgoing owner.
 */
using System;

using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
internal class ClanZOwnershipTransferRequest : BaseRequest
	{
		private PBClanZ clan;
		private PBUser cur_owner;
		private PBUser new_owner;
		/// <summary>
		/// Sent as new_role only when non-empty; null or empty leaves the field out.
		/// </summary>
		private String old_owner_new_role;

		public ClanZOwnershipTransferRequest(PBClanZ clan,
								 PBUser cur_owner,
								 PBUser new_owner,
								 String old_owner_new_role = null,
								 String TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/{0}/{1}/{2}/ownership/transfer", TAG)
		{
			this.clan = clan;
			this.cur_owner = cur_owner;
			this.new_owner = new_owner;
			this.old_owner_new_role = old_owner_new_role;
		}

		public override string GetURL() {

			if (string.IsNullOrEmpty(cur_owner.mode)) {
				throw new System.Exception("cur_owner's mode cannot be empty");
			}
			if (string.IsNullOrEmpty(cur_owner.id)) {
				throw new System.Exception("cur_owner's id cannot be empty");
			}

			// For example, owner mode "m" and id "7" give groups/clanz/<clan
			// id>/m/7/ownership/transfer.
			return string.Format(req_url,
								 clan.IdToString(),
								 cur_owner.mode,
								 cur_owner.id);
		}

		public override void Execute() {
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ClanZOwnershipTransferResponse(this,
															clan,
															cur_owner,
															new_owner);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			// A new owner with an empty mode or id throws before any field is added.
			if (string.IsNullOrEmpty(new_owner.mode)) {
				throw new System.Exception("new_owner mode cannot be empty");
			}
			if (string.IsNullOrEmpty(new_owner.id)) {
				throw new System.Exception("new_owner id cannot be empty");
			}

			AddField("user:mode", new_owner.mode);
			AddField("user:id", new_owner.id);

			if (! string.IsNullOrEmpty(old_owner_new_role))
			{
				AddField("new_role", old_owner_new_role);
			}
		}
	}
}
