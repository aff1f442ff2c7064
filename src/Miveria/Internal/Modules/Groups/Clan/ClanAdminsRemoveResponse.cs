using System.Collections.Generic;

using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	/// <summary>
	/// Represents the response object to ClanAdminsRemoveRequest
	/// </summary> 
	/// <remarks>Updated list of admins is provided as raw data. Use <see cref="Miveria.Events.Groups.Clan"/> methods to hook to such events.</remarks>
	class ClanAdminsRemoveResponse : BaseResponse {
		PBUser user;
		PBClan clan;

		public ClanAdminsRemoveResponse(BaseRequest request, PBUser user, PBClan clan)
			: base(request) {
			this.user = user;
			this.clan = clan;
		}

		/// <summary>
		/// Parses the reply exactly as ClanUpdateAdminsResponse does. It also raises the same
		/// OnClanAdminsUpdated and OnClanAdminsUpdateFailed events, so handlers can tell removal
		/// from update only by the TAG.
		/// </summary>
		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Dictionary<string,object> data = (Dictionary<string,object>)raw_data;
				List<object> d_admins = (List<object>)data ["admins"];

				List<PBUser> admins = new List<PBUser> ();

				foreach (object od_admin in d_admins) {
					Dictionary<string,object> d_admin = (Dictionary<string,object>)od_admin;
					PBUser admin = new PBUser(null,null);

					admin.update_attribs (d_admin);
					admins.Add (admin);
				}

				Events.Groups.Clan.RaiseEvent ("OnClanAdminsUpdated", user, clan, admins, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanAdminsUpdateFailed", new PBException (this), request.TAG);
			}
		}
	}
}
