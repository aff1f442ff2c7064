using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.ClanZ {
	/// <summary>
	/// A request object to request details of a given <see cref="PBClanZ"/>
	/// </summary>
	class ClanZDetailsRequest : BaseRequest {
		PBClanZ clan;

		public ClanZDetailsRequest(PBClanZ clan, string TAG = null)
			: base("groups/clanz/{0}", TAG) {
			this.clan = clan;
		}

		public override string GetURL() {
			// The id is taken from clan.IdToString() at URL time, not at construction.
			return string.Format(this.req_url,clan.IdToString());
		}

		/// <summary>
		/// Always returns true; the result reaches callers only through the response's Parse.
		/// </summary>
		public override bool ProcessResponse(string output) {
			ClanZDetailsResponse response = new ClanZDetailsResponse (this, clan);
			response.Parse (output);
			return true;
		}
	}
}
