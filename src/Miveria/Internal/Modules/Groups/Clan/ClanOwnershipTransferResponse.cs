using System.Collections.Generic;

using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	/// <summary>
	/// Represents the response object for ClanOwnershipTransferRequest
	/// </summary>
	/// <remarks>Update clan details are provided as raw data. Use <see cref="Miveria.Events.Groups.Clan"/> methods to hook to such events.</remarks>
	class ClanOwnershipTransferResponse : BaseResponse {
		PBClan clan;
		PBUser cur_owner;
		PBUser new_owner;

		public ClanOwnershipTransferResponse(BaseRequest request, PBClan clan, PBUser cur_owner, PBUser new_owner)
			: base(request) {
			this.clan = clan;
			this.cur_owner = cur_owner;
			this.new_owner = new_owner;
		}

		/// <summary>
		/// The clan is refreshed from the reply's "clan" object before the event fires. cur_owner
		/// and new_owner are the constructor's objects and are not read from the reply.
		/// </summary>
		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Dictionary<string,object> data = (Dictionary<string,object>)raw_data;
				Dictionary<string,object> d_clan = (Dictionary<string,object>)data ["clan"];

				clan.update (d_clan);

				Events.Groups.Clan.RaiseEvent ("OnClanOwnershipTransferred", clan, cur_owner, new_owner, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanOwnershipTransferFailed", new PBException (this), request.TAG);
			}
		}
	}
}
