/*
 * Turns the server's reply to a clan delete into one of two events. Success raises OnClanDeleted
 * with the user, the clan and the force flag; anything else raises OnClanDeletionFailed with an
 * exception.
 */
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	/// <summary>
	/// Represents a response object to ClanDeleteRequest
	/// </summary>
	class ClanDeleteResponse : BaseResponse {
		PBUser user;
		PBClan clan;
		bool force;

		public ClanDeleteResponse(BaseRequest request, PBUser user, PBClan clan, bool force = false)
			: base(request) {
			this.user = user;
			this.clan = clan;
			this.force = force;
		}

		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Events.Groups.Clan.RaiseEvent ("OnClanDeleted", user, clan, force, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanDeletionFailed", new PBException (this), request.TAG);
			}
		}
	}

}
