/*
 * Fetches the details of one clan configuration type, which is put into the URL as given. That
 * type is passed on to ConfigDetailsResponse with the reply.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ConfigDetailsRequest : BaseRequest
	{
		private String config_type;

		public ConfigDetailsRequest(String config_type, String TAG = null)
			: base("groups/clanz/configs/{0}", TAG)
		{
			this.config_type = config_type;
		}

		public override string GetURL() {
			return string.Format(req_url, config_type);
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ConfigDetailsResponse(this, config_type);
			r.Parse(output);
			return true;
		}
	}
}
