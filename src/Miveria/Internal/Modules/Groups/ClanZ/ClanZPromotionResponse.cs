/*
 * Turns the server's reply to a clan promotion into a ClanZ event. Once BaseResponse sets the
 * status, success raises OnClanZPromotionSucceeded with clan, promoted user, new role and TAG.
 * Otherwise it raises OnClanZPromotionFailed with this response cast to PBException.
 */
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
    internal class ClanZPromotionResponse : BaseResponse
    {
        private PBClanZ clan;
        private PBUser caller;
        private PBUser user;
        private string new_role;

        public ClanZPromotionResponse(BaseRequest request, PBClanZ clan, PBUser caller, PBUser user, string new_role) : base(request)
        {
            this.clan = clan;
            this.caller = caller;
            this.user = user;
            this.new_role = new_role;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // Same argument order as the demotion event, so one handler method can serve both.
                Events.Groups.ClanZ.RaiseEvent("OnClanZPromotionSucceeded", clan, user, new_role, request.TAG);
            }
            else
            {
                Events.Groups.ClanZ.RaiseEvent("OnClanZPromotionFailed", (PBException)this, request.TAG);
            }
        }
    }
}
