/*
 * Reports a clan member removal. Once base.Parse has set the status, OK raises OnClanMemberRemoved
 * with the clan, the admin who acted and the removed user. Any other status raises
 * OnClanMemberRemovalFailed with an exception from this response.
 */
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	/// <summary>
	/// Represents the response object to ClanMemberRemovalRequest
	/// </summary>
	class ClanMemberRemovalResponse : BaseResponse {
		PBClan clan;
		PBUser admin;
		PBUser target_user;

		public ClanMemberRemovalResponse(BaseRequest request, PBClan clan, PBUser admin, PBUser target_user)
			: base(request) {
			this.clan = clan;
			this.admin = admin;
			this.target_user = target_user;
		}

		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Events.Groups.Clan.RaiseEvent ("OnClanMemberRemoved", clan, admin, target_user, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanMemberRemovalFailed", new PBException (this), request.TAG);
			}
		}
	}
}
