/*
 * Fetches the membership requests of one clan on behalf of a user. The clan id goes in the URL,
 * and the user's mode and id are added as fields in Execute before the base runs. The reply goes
 * to ClanZListMembershipsResponse.
 */
using System;

using Miveria;
using Miveria.MiniJSON;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZListMembershipsRequest : BaseRequest
	{
		private PBUser user;
		private PBClanZ clan;

		public ClanZListMembershipsRequest(PBUser user,
								  PBClanZ clan,
								  String TAG = null)
			: base("groups/clanz/{0}/membership/requests", TAG)
		{
			this.user = user;
			this.clan = clan;
		}

		public override string GetURL()
		{
			return string.Format(req_url, clan.IdToString());
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse r = new ClanZListMembershipsResponse(this, user, clan);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			AddField("mode", user.mode);
			AddField("id", user.id);
		}
	}
}
