/*
 * Turns the server's reply to a clan demotion into a ClanZ event. Parse lets BaseResponse read the
 * status first, then raises OnClanZDemotionSucceeded with the clan, the user, the new role and the
 * TAG. Otherwise it raises OnClanZDemotionFailed with this response cast to PBException.
 */
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
    internal class ClanZDemotionResponse : BaseResponse
    {
        private PBClanZ clan;
        private PBUser caller;
        private PBUser user;
        private string new_role;

        public ClanZDemotionResponse(BaseRequest request, PBClanZ clan, PBUser caller, PBUser user, string new_role) : base(request)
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
                // The values follow the event's Action parameter order. Reordering them makes
                // DynamicInvoke throw.
                Events.Groups.ClanZ.RaiseEvent("OnClanZDemotionSucceeded", clan, user, new_role, request.TAG);
            }
            else
            {
                Events.Groups.ClanZ.RaiseEvent("OnClanZDemotionFailed", (PBException)this, request.TAG);
            }
        }
    }
}
