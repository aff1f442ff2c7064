/*
 * On a successful reply, turns it into a list of PBClanZ objects and raises OnClanZListRetrieved
 * with that list. Otherwise it raises OnClanZListFailed with this response. Both events carry the
 * request's TAG.
 */
using System;
using System.Collections.Generic;

using Miveria;
using Miveria.Events;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZListResponse : BaseResponse
	{
		public ClanZListResponse(BaseRequest request) : base(request)	{}

		public override void Parse(string output) {
			base.Parse(output);
			if (status == STATUS.SUCCESS) {
				// Expects raw_data to be a dictionary whose "clans" entry is a list of per-clan
				// dictionaries. Each one fills a fresh PBClanZ through update, and a reply of any
				// other shape fails in these casts.
				var data = (Dictionary<String, Object>)raw_data;
				List<PBClanZ> result = new List<PBClanZ>();

				var clans = (List<Object>)data["clans"];
				foreach(var clan_data in clans)
				{
					var _data = (Dictionary<String, Object>)clan_data;
					var clan = new PBClanZ();
					clan.update(_data);
					result.Add(clan);
				}

				Events.Groups.ClanZ.RaiseEvent("OnClanZListRetrieved",
					result,
					this.request.TAG);
			}
			else {
				Events.Groups.ClanZ.RaiseEvent("OnClanZListFailed",
					(PBException)this,
					this.request.TAG);
			}
		}

	}
}
