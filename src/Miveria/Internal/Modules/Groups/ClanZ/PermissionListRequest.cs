/*
 * Fetches the list of clan permissions from a fixed URL, adding no fields, and hands the reply to
 * PermissionListResponse.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
internal class PermissionListRequest : BaseRequest
	{
		public PermissionListRequest(String TAG = null)
			: base("groups/clanz/perms", TAG) {}

		public override string GetURL() {
			return req_url;
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new PermissionListResponse(this);
			r.Parse(output);
			return true;
		}
	}
}
