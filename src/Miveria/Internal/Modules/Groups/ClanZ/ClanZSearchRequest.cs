/*
 * Searches clans with a set of key/value queries, each sent as its own query field, followed by
 * start and an optional limit. Execute adds them before the base runs, and ClanZSearchResponse
 * handles the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Miveria;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZSearchRequest : BaseRequest
	{

		private static readonly String[] OP_TABLE = { ">", "<", ">=", "<=", "=", "~=" };

		private IDictionary<String, String> _queries;
		private int start;
		private int? limit;

		public ClanZSearchRequest(IDictionary<String, String> queries,
			int start = 0,
			int? limit = null,
			String TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/search", TAG)
		{
			_queries = queries;
			this.start = start;
			this.limit = limit;
		}

		public override string GetURL() {
			return req_url;
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ClanZSearchResponse(this);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			const String OP = "=";
			foreach (KeyValuePair<String, String> entry in _queries)
			{
				// A value that starts with an operator from OP_TABLE keeps that operator;
				// otherwise "=" is inserted. For example, key "level" with ">=5" gives "level>=5",
				// and with "5" gives "level=5". Values must not be null, since StartsWith is
				// called on them.
				var qp = OP;
				String query;
				// Check for operators
				var has_op = OP_TABLE.Any(_op => entry.Value.StartsWith(_op));
				if (has_op) {
					query = string.Format("{0}{1}", entry.Key, entry.Value);
				} else {
					query = string.Format("{0}{1}{2}", entry.Key, qp, entry.Value);
				}
				AddField("query", query);
			}
			AddField("start", start.ToString());
			if (limit != null) {
				AddField("limit", limit.ToString());
			}
		}
	}
}
