/*
 * Builds the POST request that creates a ClanZ for a user, with the user's mode and id filled into
 * the URL path. Fields from the optional attribs are added only when Execute runs, and
 * NewClanZResponse then parses the reply.
 */
using System.Collections.Generic;

using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Groups.ClanZ {
	/// <summary>
	/// A request object to create new ClanZ.
	/// </summary>
	class NewClanZRequest : BaseRequest {
		PBUser user;
		IDictionary<string,object> attribs;

		public NewClanZRequest(PBUser user, IDictionary<string,object> attribs=null,string TAG = null)
			: base(BaseRequest.REQ_TYPE.HTTP_POST,"groups/clanz/user/{0}/{1}/new", TAG) {
			this.user = user;
			this.attribs = attribs;
		}

		public override string GetURL() {
			return string.Format (this.req_url, user.mode, user.id);
		}

		public override void Execute() {
			populate_fields ();
			base.Execute ();
		}

		public override bool ProcessResponse(string output) {
			NewClanZResponse response = new NewClanZResponse (this, user);
			response.Parse (output);
			return true;
		}

		void populate_fields(){
			if (attribs != null) {
				foreach (KeyValuePair<string, object> kvp in attribs) {
					// Strings are added as they are, and any other value is sent as its JSON text.
					// For example, a number 5 becomes "5" and a list [1,2] becomes "[1,2]".
					if (kvp.Value is string) {
						AddField (kvp.Key, (string)kvp.Value);
					} else {
						AddField (kvp.Key, Json.Serialize (kvp.Value));
					}
				}
			}
		}
	}
}
