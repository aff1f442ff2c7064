/*
 * Requests deletion of a clan by a user, optionally forced. The user is checked at construction,
 * and the fields are added in Execute before the base runs.
 */
using System;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZDeleteRequest : BaseRequest
	{
		private PBUser user;
		private PBClanZ clan;
		private bool force;

		public ClanZDeleteRequest(PBUser user,
							PBClanZ clan,
							bool force = false,
							string TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/{0}/delete", TAG)
		{
			// A null user fails here rather than later in populate_fields.
			if (user == null)
				throw new System.Exception ("user object is null?");
			this.user = user;
			this.clan = clan;
			this.force = force;
		}

		public override string GetURL() {
			return string.Format(req_url, clan.IdToString());
		}

		public override void Execute() {
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ClanZDeleteResponse(this, user, clan, force);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			AddField("mode", user.mode);
			AddField("id", user.id);

			// Force is sent as "1" only when set; otherwise the field is left out.
			if (force)
				AddField("force", "1");
		}
	}
}
