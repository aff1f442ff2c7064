/*
 * Fetches the member list of one clan. Only the clan id is put in the URL, no fields are added,
 * and ClanZListMembersResponse parses the reply with the clan.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZListMembersRequest : BaseRequest
	{

		private PBClanZ clan;

		public ClanZListMembersRequest(PBClanZ clan, String TAG = null)
			: base("groups/clanz/{0}/members", TAG)
		{
			this.clan = clan;
		}

		public override string GetURL()
		{
			return string.Format(req_url,
								 clan.IdToString());
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse r = new ClanZListMembersResponse(this, clan);
			r.Parse(output);
			return true;
		}
	}
}
