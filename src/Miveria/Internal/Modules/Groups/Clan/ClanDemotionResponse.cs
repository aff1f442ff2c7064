/*
 * Reports the outcome of a clan demotion. base.Parse must run first because it sets the status. An
 * OK status raises OnClanDemotionSucceeded with the clan, the demoted user and the new role; any
 * other status raises OnClanDemotionFailed.
 */
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	class ClanDemotionResponse : BaseResponse {
		PBClan clan;
		PBUser caller;
		PBUser user;
		string new_role;

		public ClanDemotionResponse(BaseRequest request, PBClan clan, PBUser caller, PBUser user, string new_role)
			: base(request) {
			this.clan = clan;
			this.caller = caller;
			this.user = user;
			this.new_role = new_role;
		}

		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Events.Groups.Clan.RaiseEvent ("OnClanDemotionSucceeded",clan, user, new_role, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanDemotionFailed", new PBException (this), request.TAG);
			}
		}
	}
}
