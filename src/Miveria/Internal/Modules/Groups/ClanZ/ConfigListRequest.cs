/*
 * Fetches the list of clan configurations from a fixed URL with no fields, and parses the reply
 * with ConfigListResponse.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
internal class ConfigListRequest : BaseRequest
	{
		public ConfigListRequest(String TAG = null)
			: base("groups/clanz/configs", TAG) {}

		public override string GetURL() {
			return req_url;
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ConfigListResponse(this);
			r.Parse(output);
			return true;
		}
	}
}
