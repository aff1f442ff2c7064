/*
 * Reports a clan promotion. After base.Parse sets the status, OK raises OnClanPromotionSucceeded
 * with the clan, the promoted user and the requested role. Any other status raises
 * OnClanPromotionFailed with an exception built from this response.
 */
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	class ClanPromotionResponse : BaseResponse {
		PBClan clan;
		PBUser caller;
		PBUser user;
		string new_role;

		public ClanPromotionResponse(BaseRequest request, PBClan clan, PBUser caller, PBUser user, string new_role)
			: base(request) {
			this.clan = clan;
			this.caller = caller;
			this.user = user;
			this.new_role = new_role;
		}

		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Events.Groups.Clan.RaiseEvent ("OnClanPromotionSucceeded",clan, user, new_role, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanPromotionFailed", new PBException (this), request.TAG);
			}
		}
	}
}
