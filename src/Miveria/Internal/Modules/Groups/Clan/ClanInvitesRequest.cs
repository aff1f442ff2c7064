/*
 * Builds a POST that invites a list of users to a clan. The inviting user and the invitee list are
 * sent as form fields. Execute validates and fills those fields, then hands over to base.Execute.
 * ProcessResponse passes the reply to ClanInvitesResponse, which reports the outcome.
 */
using Miveria;
using Miveria.Internal;
using Miveria.Groups;
using Miveria.MiniJSON;

using UnityEngine;

using System;
using System.Collections.Generic;

namespace Miveria.Internal.Modules.Groups.Clan
{
	internal class ClanInvitesRequest : BaseRequest
	{
		PBUser user;
		PBClan clan;
		List<Dictionary<string, string>> users;

		public ClanInvitesRequest (PBUser user, 
								   PBClan clan, 
								   List<Dictionary<string, string>> users_to_invite,
								   string TAG = null) : base (REQ_TYPE.HTTP_POST, "groups/clan/{0}/invites", TAG)
		{
			this.user = user;
			this.clan = clan;
			this.users = users_to_invite;
		}

		public override string GetURL ()
		{
			// The clan id replaces the single {0} slot in req_url.
			return string.Format (req_url, clan.IdToString ());
		}

		public override void Execute ()
		{
			// Validation runs first, so a malformed invitee list throws here and base.Execute is
			// never reached.
			populate_fields ();
			base.Execute ();
		}

		public override bool ProcessResponse (string output)
		{
			ClanInvitesResponse response = new ClanInvitesResponse (this, this.user, this.clan);
			response.Parse (output);
			return true;
		}

		private void populate_fields ()
		{
            // simple parameter validations
            _validate_user_entries();

			// mode and id identify the inviting user; the invitees follow in a separate field.
			AddField ("mode", user.mode);
			AddField ("id", user.id);

			// The whole invitee list is one JSON-encoded field; an empty list passes validation
			// and becomes an empty JSON array.
			AddField ("users", Json.Serialize (users));
		}

		void _validate_user_entries ()
		{
			// Here user is one invitee dictionary and shadows the field. The first entry with a
			// missing key or an empty value throws and stops the whole request.
			foreach (var user in users) {
				if (!user.ContainsKey ("mode"))
					throw new Exception ("mode key missing");
				if (!user.ContainsKey ("id"))
					throw new Exception ("id key missing");

				string mode = user ["mode"];				
				if (string.IsNullOrEmpty (mode))
					throw new Exception ("mode value is empty");

				string id = user ["id"];
				if (string.IsNullOrEmpty (id))
					throw new Exception ("id value is empty");
			}
		}
	}
}
