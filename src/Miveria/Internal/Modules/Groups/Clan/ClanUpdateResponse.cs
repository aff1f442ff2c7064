using System.Collections.Generic;

using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	/// <summary>
	/// Represents a response object to ClanUpdateRequest
	/// </summary>
	/// <remarks>Updated clan status will be provided as raw data on successful request processing.Use <see cref="Miveria.Events.Groups.Clan"/> methods to hook to such events.</remarks>
	class ClanUpdateResponse : BaseResponse {
		PBUser user;
		PBClan clan;
		IDictionary<string,object> attribs;

		public ClanUpdateResponse(BaseRequest request, PBUser user, PBClan clan, IDictionary<string,object> attribs)
			: base(request) {
			this.user = user;
			this.clan = clan;
			this.attribs = attribs;
		}

		/// <summary>
		/// On success the caller's PBClan is updated in place before the event fires, so handlers
		/// see the server's values. A reply with no "clan" key throws KeyNotFoundException, and
		/// then no event is raised.
		/// </summary>
		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Dictionary<string,object> data = (Dictionary<string,object>)raw_data;
				Dictionary<string,object> d_clan = (Dictionary<string,object>)data ["clan"];

				// Mutates the same PBClan instance the request was built with.
				clan.update (d_clan);

				Events.Groups.Clan.RaiseEvent ("OnClanUpdated", user, clan, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanUpdateFailed", new PBException (this), request.TAG);
			}
		}
	}
}
