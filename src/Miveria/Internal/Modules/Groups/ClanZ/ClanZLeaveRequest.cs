/*
 * Removes a user from a clan with a POST whose URL carries the clan id and the user's mode and id.
 * It adds no fields of its own, and ClanZLeaveResponse parses the reply.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZLeaveRequest : BaseRequest
	{
		private PBUser user;
		private PBClanZ clan;

		public ClanZLeaveRequest(PBUser user,
							PBClanZ clan,
							String TAG = null)
			: base(REQ_TYPE.HTTP_POST,
				   "groups/clanz/{0}/user/{1}/{2}/leave",
				   TAG)
		{
			this.user = user;
			this.clan = clan;
		}

		public override string GetURL() {
			return string.Format(req_url,
								 clan.IdToString(),
								 user.mode,
								 user.id);
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ClanZLeaveResponse(this, user, clan);
			r.Parse(output);
			return true;
		}
	}
}
