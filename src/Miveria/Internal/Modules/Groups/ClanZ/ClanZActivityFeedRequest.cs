/*
 * Builds the request that fetches one clan's activity feed: the clan id fills the URL, and an
 * optional since filter is added on top of the fields the base feed request adds. The reply is
 * handed to ClanZActivityFeedResponse together with the clan.
 */
using System;

using Miveria.Groups;
using Miveria.Internal.Modules.ActivityFeed;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZActivityFeedRequest : BaseActivityFeedRequest
	{
		private PBClanZ clan;
		private UInt64 since_ts;

		public ClanZActivityFeedRequest(PBClanZ clan,
				UInt64 since_ts = 0,
				UInt32 start = 0,
				UInt32 limit = 100,
				String TAG = null)
			: base("groups/clanz/{0}/activities", start, limit, TAG)
		{
			this.clan = clan;
			this.since_ts = since_ts;
		}

		public override string GetURL()
		{
			return string.Format(req_url,
								 clan.IdToString());
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse r = new ClanZActivityFeedResponse(this,
														   clan);
			r.Parse(output);
			return true;
		}

	/* BaseActivityFeedRequest Overrides */

		protected override void populate_fields()
		{
			// Base fields are added first. A since_ts of 0 means no filter, so no since field is
			// sent.
			base.populate_fields();

			/* custom fields for this request */
			if (since_ts != 0)
				AddField("since", since_ts.ToString());
		}
	}
}
