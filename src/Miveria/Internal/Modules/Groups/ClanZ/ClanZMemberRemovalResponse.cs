/*
 * Turns the server's reply to removing a clan member into a ClanZ event. After BaseResponse sets
 * the status, success raises OnClanZMemberRemoved with clan, admin, removed user and TAG. Any
 * other status raises OnClanZMemberRemovalFailed with this response as the PBException.
 */
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
    internal class ClanZMemberRemovalResponse : BaseResponse
    {
        private PBClanZ clan;
        private PBUser admin;
        private PBUser target_user;

        public ClanZMemberRemovalResponse(BaseRequest request, PBClanZ clan, PBUser admin, PBUser target_user) : base(request)
        {
            this.clan = clan;
            this.admin = admin;
            this.target_user = target_user;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // The admin comes before the removed user, which is the only way subscribers can
                // tell the two apart.
                Events.Groups.ClanZ.RaiseEvent("OnClanZMemberRemoved", clan, admin, target_user, request.TAG);
            }
            else
            {
                Events.Groups.ClanZ.RaiseEvent("OnClanZMemberRemovalFailed", (PBException)this, request.TAG);
            }
        }
    }
}
