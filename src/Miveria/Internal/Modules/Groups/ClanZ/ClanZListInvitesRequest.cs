/*
 * Fetches the clan invites listed for one user, whose mode and id fill the URL in that order. For
 * example, mode "m" and id "7" give groups/clanz/user/m/7/invites.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZListInvitesRequest : BaseRequest
	{
		private PBUser user;

		public ClanZListInvitesRequest(PBUser user, String TAG = null)
			: base("groups/clanz/user/{0}/{1}/invites", TAG)
		{
			this.user = user;
		}

		public override string GetURL()
		{
			return string.Format(req_url, user.mode, user.id);
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse r = new ClanZListInvitesResponse(this, user);
			r.Parse(output);
			return true;
		}
	}
}
