/*
 * Updates the admins of a clan on behalf of a user, posting to the same admins URL as the removal
 * request. Execute validates every new-admin entry, then adds the user's mode and id and the list
 * as JSON before the base runs. ClanZUpdateAdminsResponse parses the reply.
 */
using System;
using System.Collections.Generic;

using Miveria;
using Miveria.Groups;
using Miveria.MiniJSON;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
internal class ClanZUpdateAdminsRequest : BaseRequest
	{
		private PBUser user;
		private PBClanZ clan;
		/// <summary>
		/// Entries need non-empty "mode" and "id" values; extra keys are passed through into the
		/// JSON unchecked.
		/// </summary>
		private List<Dictionary<String, String>> users;

		public ClanZUpdateAdminsRequest(PBUser user,
							   PBClanZ clan,
							   List<Dictionary<String, String>> new_admins,
							   String TAG = null)
			: base(REQ_TYPE.HTTP_POST,
				   "groups/clanz/{0}/admins",
				   TAG)
		{
			this.user = user;
			this.clan = clan;
			this.users = new_admins;
		}

		public override string GetURL()
		{
			return string.Format(req_url,
								 clan.IdToString());
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse r = new ClanZUpdateAdminsResponse(this,
														   user,
														   clan);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			_validate_new_admins();

			AddField("mode", user.mode);
			AddField("id", user.id);
			AddField("users", Json.Serialize(users));
		}

		private void _validate_new_admins()
		{
			// Stops at the first bad entry with an exception naming what is missing or empty, so a
			// list with any bad entry gets no fields at all.
			foreach (var data in users)
			{
				if (!data.ContainsKey("mode"))

				{
					throw new System.Exception("mode key missing");
				}
				if (!data.ContainsKey("id"))
				{
					throw new System.Exception("id key missing");
				}

				var mode = data["mode"];
				if (String.IsNullOrEmpty(mode))
				{
					throw new System.Exception("mode value is empty");
				}
				var userid = data["id"];
				if (String.IsNullOrEmpty(userid))
				{
					throw new System.Exception("id value is empty");
				}
			}
		}
	}
}
