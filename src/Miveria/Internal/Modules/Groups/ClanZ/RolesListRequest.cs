/*
 * Fetches the list of clan roles from a fixed URL, adding no fields, and hands the reply to
 * RolesListResponse.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class RolesListRequest : BaseRequest
	{
		public RolesListRequest(String TAG = null)
			: base("groups/clanz/roles", TAG) {}

		public override string GetURL() {
			return req_url;
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new RolesListResponse(this);
			r.Parse(output);
			return true;
		}
	}
}
