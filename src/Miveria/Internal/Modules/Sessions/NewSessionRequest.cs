/*
 * Creates a session owned by a user with a POST to session/{mode}/{id}/new. Execute adds the turn
 * flags as 1 or 0, an optional league_id and the session attributes before sending.
 * ProcessResponse passes the output to NewSessionResponse for the same owner.
 */
using System;
using System.Collections.Generic;
using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Sessions
{
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  REQUEST CLASSES
	 */
	 
	class NewSessionRequest : BaseRequest
	{
		PBUser owner;
		IDictionary<string, string> attrs;
		bool turn_based = true;
		/// <summary>
		/// No constructor parameter sets this, so has_rounds is always sent as 1.
		/// </summary>
		bool has_rounds = true;
		bool auto_switch_turn = false;
		string league_id;

		public NewSessionRequest(PBUser owner, 
		IDictionary<string, string> attrs=null, 
		bool turn_based=true, 
		bool auto_switch_turn=false,
		string league_id=null,
		string TAG=null):base(REQ_TYPE.HTTP_POST, "session/{0}/{1}/new", TAG)
		{
			this.owner = owner;
			this.attrs = attrs;
			this.turn_based = turn_based;
			this.auto_switch_turn = auto_switch_turn;
			this.league_id = league_id;
		}
		
		public override string GetURL()
		{
			return string.Format(this.req_url, owner.mode, owner.id);
		}
		
		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}
		
		public override bool ProcessResponse(string output)
		{
			NewSessionResponse resp = new NewSessionResponse(this, this.owner);
			resp.Parse(output);
			
			return true;
		}
		
		void populate_fields()
		{
			AddField("turn_based", turn_based?"1":"0");
			AddField("has_rounds", has_rounds?"1":"0");
			AddField("auto_switch_turn", auto_switch_turn?"1":"0");
			// Only null leaves out league_id. An empty string is still sent.
			if (league_id != null) AddField(
					"league_id",
					league_id);
					
			//add new session attrs
			if (attrs != null)
			{
				foreach(var entry in attrs)
				{
					// Attributes always reach the server with an "attrib:" prefix. Both "color"
					// and "attrib:color" are sent as the field attrib:color.
					if (!entry.Key.StartsWith("attrib:")) 
					{
						AddField("attrib:" + entry.Key, entry.Value);
					}
					else 
					{
						AddField(entry.Key, entry.Value);
					}
				}
			}
		}
	};
	
	
}
