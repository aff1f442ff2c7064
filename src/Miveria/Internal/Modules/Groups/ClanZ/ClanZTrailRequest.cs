/*
 * Fetches a user's clan history, with the user's mode and id in the URL and the filters as fields.
 * The clan and the event type are optional and are sent only when set. Start and limit are always
 * sent, with limit defaulting to 10.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZTrailRequest : BaseRequest
	{
		private PBClanZ clan;
		private PBUser user;
		private String evt_type;
		private UInt64 start;
		/// <summary>
		/// The constructor always overwrites this initializer, and its own default is also 10.
		/// </summary>
		private UInt64 limit = 10;

		public ClanZTrailRequest(PBUser user, 
								 PBClanZ clan = null,
								 String evt_type = null,
								 UInt64 start = 0,
								 UInt64 limit = 10,
								 String TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/user/{0}/{1}/history", TAG)
		{
			this.user = user;
			this.clan = clan;
			this.evt_type = evt_type;
			this.start = start;
			this.limit = limit;
		}

		public override string GetURL()
		{
			return string.Format(req_url,
								 user.mode,
								 user.id);
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse r = new ClanZTrailResponse(this,
													user,
													clan,
													evt_type,
													start,
													limit);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			if (clan != null)
				AddField("clan_id", clan.IdToString());
			if (!string.IsNullOrEmpty(evt_type))
				AddField("evt", evt_type);
			// Start and limit go out even at their defaults, for example start=0 and limit=10.
			AddField("start", start.ToString());
			AddField("limit", limit.ToString());
		}
	}
}
