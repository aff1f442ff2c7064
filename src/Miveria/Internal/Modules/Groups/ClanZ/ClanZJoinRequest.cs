/*
 * Makes a user join a clan, optionally through an invite and with a requested role. The user's
 * mode and id go into the URL path, and the invite id and role are added as fields only when
 * given. ClanZJoinResponse gets the user, clan and role.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
internal class ClanZJoinRequest : BaseRequest
	{
		private PBClanZ clan;
		private PBUser user;
		/// <summary>
		/// Guid.Empty stands for no invite. A non-empty invite_id string that is not a valid GUID
		/// makes the constructor throw.
		/// </summary>
		private System.Guid invite_id = System.Guid.Empty;
		private String role;

		public ClanZJoinRequest(PBUser user,
						  PBClanZ clan,
						  String invite_id = null,
						  String role = null,
						  String TAG = null)
			: base(REQ_TYPE.HTTP_POST,
				   "groups/clanz/{0}/user/{1}/{2}/join",
				   TAG)
		{
			this.clan = clan;
			this.user = user;
			this.role = role;
			if ( ! string.IsNullOrEmpty(invite_id) )
			{
				this.invite_id = new System.Guid(invite_id);
			}
		}

		public override string GetURL()
		{
			return string.Format(req_url,
								 clan.IdToString(),
								 user.mode,
								 user.id);
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse r = new ClanZJoinResponse(this,
												   user,
												   clan,
												   role);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			if ( ! invite_id.Equals(System.Guid.Empty) ) {
				AddField("invite_id", invite_id.ToString(PBManager.GUID_FORMAT_STRING));
			}
			if ( ! string.IsNullOrEmpty(role) ) {
				AddField("role", role);
			}
		}
	}
}
