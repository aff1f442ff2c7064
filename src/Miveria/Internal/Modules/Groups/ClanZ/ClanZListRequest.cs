namespace Miveria.Internal.Modules.Groups.ClanZ {
	/// <summary>
	/// A request object to request ClanZ listing.
	/// </summary>
	class ClanZListRequest : BaseRequest {
		public ClanZListRequest(string TAG = null)
			: base("groups/clanz/list", TAG) {
		}

		/// <summary>
		/// The path has no placeholders, so it is returned as is.
		/// </summary>
		public override string GetURL() {
			return req_url;
		}

		/// <summary>
		/// The outcome reaches callers only through the response's events, so this always returns
		/// true.
		/// </summary>
		public override bool ProcessResponse(string output) {
			ClanZListResponse response = new ClanZListResponse (this);
			response.Parse (output);
			return true;
		}
	}
}
