/*
 * Sets and fetches a user's profile scores. ProfileScoreUpdateRequest posts each changed score as
 * a form field, plus an optional league_id. On success its response either takes the server's
 * profile_scores or applies the posted changes to the local PBProfileScores. ProfileScoresRequest
 * reads the scores, and its response refreshes them on the PBUser. Both responses report through
 * Events.Scores, passing the user, the scores object and request.TAG, or the response as a
 * PBException on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Scores
{
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  REQUEST CLASSES
	 */
	 
	class ProfileScoreUpdateRequest : BaseRequest
	{
		PBProfileScores scores;
		PBUser user;
		string evt_id; //hold the league ID of the event
		IDictionary<string, string> _changed_scores;
		
		////
		
		public ProfileScoreUpdateRequest(PBProfileScores scores, IDictionary<string, string> updates, string evt_id = null, string TAG=null
		):base(REQ_TYPE.HTTP_POST, "scores/profile/{0}/{1}/set", TAG)
		{
			this.scores = scores;
			// The user comes from scores.parent, so the URL always targets the owner of the scores
			// object being changed.
			this.user = this.scores.parent;
			this._changed_scores = updates;
			this.evt_id = evt_id;
		}
		
		////
		
		public override string GetURL()
		{
			return string.Format(this.req_url, user.mode, user.id);
		}
		
		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}
				
		public override bool ProcessResponse(string output)
		{
			ProfileScoreUpdateResponse resp = 
				new ProfileScoreUpdateResponse(this, ref this.user, ref this.scores, this._changed_scores);
			resp.Parse(output);
			
			return true;
		}
		
		///////////////////

		void AddScores()
		{
			foreach(var entry in _changed_scores)
			{
				// Values are sent exactly as given. A delta such as "+5" goes to the server as
				// that text, and the response applies the same text locally.
				AddField(entry.Key, entry.Value);
			}
		}
		
		void populate_fields()
		{
			// A null or empty evt_id leaves out the league_id field.
			if (!string.IsNullOrEmpty(evt_id))
				AddField("league_id", evt_id);

			AddScores();
		}
		
	};
	
	//

	class ProfileScoresRequest : BaseRequest
	{
		PBUser user;
		
		////
		
		public ProfileScoresRequest(PBUser user, string TAG=null):base("scores/profile/{0}/{1}", TAG)
		{
			this.user = user;
		}
		
		////
		
		public override string GetURL()
		{
			return string.Format(this.req_url, user.mode, user.id);
		}
		
		public override bool ProcessResponse(string output)
		{
			ProfileScoresResponse resp = new ProfileScoresResponse(this, ref this.user);
			resp.Parse(output);
			
			return true;
		}
	};
	
}

/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////

namespace Miveria.Internal.Modules.Scores
{
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  RESPONSE CLASSES
	 */
	 
	class ProfileScoreUpdateResponse : BaseResponse
	{
		PBUser user;
		PBProfileScores scores;
		IDictionary<string, string> updates;
		
		////
		public ProfileScoreUpdateResponse(ProfileScoreUpdateRequest request, ref PBUser user, 
			ref PBProfileScores scores, IDictionary<string, string> updates):base(request)
		{
			this.user = user;
			this.scores = scores;
			this.updates = updates;
		}
		
		public override void Parse(string output)
		{
			//parse base response
			base.Parse(output);
			
			if (status == 0)
			{
				var data = raw_data as Dictionary<string, object>;
				// When the server returns profile_scores, those values replace the local scores,
				// and the requested changes are not applied locally.
				if (data.ContainsKey("profile_scores"))
				{
					var new_scores = data["profile_scores"];
					scores.set(new_scores); //set local profile scores
				}
				else
				{
					//update scores locally
					foreach(var entry in updates)
					{
						string sign = null;
						double val = 0;
						var score_name = entry.Key;
						
						// Worked cases: "+5" gives sign "+" and val 5, so the score rises by 5.
						// "-3" gives val -3, so it falls by 3. "7" sets the score to 7. Values are
						// parsed with the current culture's number format.
						if (entry.Value.StartsWith("-") || entry.Value.StartsWith("+"))
						{
							sign = entry.Value.Substring(0, 1);
							val = Double.Parse(entry.Value.Substring(1));
							
							if (sign == "-") val = -val; //flip if negation sign given
							scores.scores[score_name] += val; //update on local scores object
						}
						else
						{
							val = Double.Parse(entry.Value);
							scores.scores[score_name] = val; //update on local scores object
						}
					}
				}
				
				//notify listeners
				Events.Scores.RaiseEvent("OnProfileScoresUpdated", user, scores, request.TAG);
			}
			else
			{
				//notify listeners
				Events.Scores.RaiseEvent("OnProfileScoreUpdateFailed", 
					(PBException)this, request.TAG);
			}
		}
	}
	
	//
	
	class ProfileScoresResponse : BaseResponse
	{
		PBUser user;
		
		////
		
		public ProfileScoresResponse(BaseRequest request, ref PBUser user):base(request)
		{
			this.user = user;
		}
		
		public override void Parse(string output)
		{
			//parse base response
			base.Parse(output);
			
			//if we succeed, dispatch event. Else, notify listeners of failure
			if (status==BaseStates.SUCCESS)
			{
				//fetch raw score mapping
				var data = raw_data as Dictionary<string,object>;
				// On success without a profile_scores key, neither the retrieved nor the failed
				// event fires.
				if (data.ContainsKey("profile_scores"))
				{
					//user score chart
					user.update_scores(data);
					Events.Scores.RaiseEvent("OnProfileScoresRetrieved", user, user.profile_scores, request.TAG);
				}
			}
			else
			{
				Events.Scores.RaiseEvent("OnProfileScoresRetrievalFailed", 
					(PBException)this, request.TAG);
			}
		}
	}
	
}


//////
//////
//////
//////

namespace Miveria.Events
{
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  EVENT CLASSES
	 */
	 
	public class Scores
	{
		public static event Action<PBUser, PBProfileScores, string> OnProfileScoresUpdated;
		
		public static event Action<PBException, string> OnProfileScoreUpdateFailed;
		
		//

		public static event Action<PBUser, PBProfileScores, string> OnProfileScoresRetrieved;

		public static event Action<PBException, string> OnProfileScoresRetrievalFailed;

		///////////////////
		
		static internal void RaiseEvent(string event_name, params object[] args)
		{
			//invoke the matching callback with the given args
			switch (event_name)
			{
			// Dispatches by name through DynamicInvoke, so args must match the event's parameter
			// list. Unmatched names do nothing.
			case "OnProfileScoresUpdated":
			    if (OnProfileScoresUpdated != null) OnProfileScoresUpdated.DynamicInvoke(args);
			    break;
			case "OnProfileScoreUpdateFailed":
			    if (OnProfileScoreUpdateFailed != null) OnProfileScoreUpdateFailed.DynamicInvoke(args);
			    break;
			    
			case "OnProfileScoresRetrieved":
			    if (OnProfileScoresRetrieved != null) OnProfileScoresRetrieved.DynamicInvoke(args);
			    break;
			case "OnProfileScoresRetrievalFailed":
			    if (OnProfileScoresRetrievalFailed != null) OnProfileScoresRetrievalFailed.DynamicInvoke(args);
			    break;
			}
		}
		
	}
}
