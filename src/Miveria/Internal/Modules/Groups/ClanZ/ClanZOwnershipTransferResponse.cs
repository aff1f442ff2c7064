/*
 * Handles the reply to a clan ownership transfer. On success it refreshes the caller's clan object
 * from the reply's "clan" entry before raising OnClanZOwnershipTransferred with both owners. On
 * any other status it raises the failure event with this response as the PBException.
 */
using System.Collections.Generic;
using Miveria.MiniJSON;
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
    internal class ClanZOwnershipTransferResponse : BaseResponse
    {
        private PBClanZ clan;
        private PBUser cur_owner;
        private PBUser new_owner;

        public ClanZOwnershipTransferResponse(BaseRequest request, PBClanZ clan, PBUser cur_owner, PBUser new_owner) : base(request)
        {
            this.clan = clan;
            this.cur_owner = cur_owner;
            this.new_owner = new_owner;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(status == PBStatusCodes.SUCCESSFUL)
            {
                // Assumes raw_data is a JSON object holding a "clan" object. A missing key throws
                // KeyNotFoundException, and another shape throws InvalidCastException, before any
                // event is raised.
                Dictionary<string, object> dict = (Dictionary<string, object>)raw_data;

                Dictionary<string, object> temp1 = (Dictionary<string, object>)dict["clan"];
                // The caller's PBClanZ instance is updated in place, so the object handed to
                // subscribers, and anyone else holding it, sees the server's data.
                clan.update(temp1);

                Events.Groups.ClanZ.RaiseEvent("OnClanZOwnershipTransferred", clan, cur_owner, new_owner, request.TAG);
            }
            else
            {
                Events.Groups.ClanZ.RaiseEvent("OnClanZOwnershipTransferFailed", (PBException)this, request.TAG);
            }
        }
    }
}
