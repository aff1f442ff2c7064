/*
 * Talks to the quests endpoints: it lists all quests, lists a user's quests, changes a user's
 * quest status and posts quest progress. Each request class fills its URL template from the user
 * and quest ids. Its Execute adds the form fields before calling base.Execute, and its
 * ProcessResponse passes the output to the matching response class, returning true every time.
 * Each response calls base.Parse and, on success, turns the raw dictionary into PBQuest or
 * PBUserQuestProgress objects. It then raises the matching Events.Quests event with request.TAG,
 * or on failure the failed event with itself as the PBException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Quests
{
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  REQUEST CLASSES
	 */
	 
	class QuestsListRequest : BaseRequest
	{		
		/// <summary>
		/// A null value sends no deleted field at all. True sends deleted=1 and false sends
		/// deleted=0.
		/// </summary>
		System.Nullable<bool> deleted;
		
		////
		
		public QuestsListRequest(
			System.Nullable<bool> deleted=null,
			string TAG=null
		):base("quests", TAG)
		{
			this.deleted = deleted;
		}
		
		////
		
		public override string GetURL()
		{
			// The "quests" template has no placeholders, so the URL is the template unchanged.
			return this.req_url;
		}
		
		public override void Execute()
		{
			// Fields are added before base.Execute so that they are in place when the base request
			// is built and sent.
			populate_fields();
			base.Execute();
		}
		
		public override bool ProcessResponse(string output)
		{
			QuestsListResponse resp = new QuestsListResponse(this);
			resp.Parse(output);
			
			return true;
		}
		
		void populate_fields()
		{
			// Casting the nullable to bool unwraps its value. The null check above keeps this cast
			// from throwing InvalidOperationException.
			if (this.deleted != null)
				AddField("deleted", (bool)this.deleted?"1":"0");
		}
	};
	
	//

	class UserQuestsListRequest : BaseRequest
	{
		PBUser user;
		/// <summary>
		/// Defaults to "all". A null or empty value leaves out the status field completely.
		/// </summary>
		string quest_status;
		
		////
		
		public UserQuestsListRequest(
			PBUser user,
			string quest_status="all",
			string TAG=null
		):base("quests/{0}/{1}", TAG)
		{
			this.user = user;
			this.quest_status = quest_status;
		}
		
		////
		
		public override string GetURL()
		{
			// Fills quests/{0}/{1} with the user's mode first and the id second.
			return string.Format(this.req_url, this.user.mode, this.user.id);
		}
		
		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}
		
		public override bool ProcessResponse(string output)
		{
			// The user is passed along so that each progress object built from the reply is bound
			// to this user.
			UserQuestsListResponse resp = new UserQuestsListResponse(this, this.user);
			resp.Parse(output);
			
			return true;
		}
		
		void populate_fields()
		{
			if (!string.IsNullOrEmpty(this.quest_status))
				AddField("status", this.quest_status);
		}
	};
	
	//
	
	class UserQuestStatusUpdateRequest : BaseRequest
	{
		PBUser user;
		PBQuest quest;
		string status;
		
		////
		
		public UserQuestStatusUpdateRequest(
			PBUser user,
			PBQuest quest,
			string status,
			string TAG=null
		):base(REQ_TYPE.HTTP_POST, "quests/{0}/{1}/{2}", TAG)
		{
			this.user = user;
			this.quest = quest;
			this.status = status;
		}
		
		////
		
		public override string GetURL()
		{
			// The path is quests/{quest}/{mode}/{id}. The quest GUID is formatted with
			// PBManager.GUID_FORMAT_STRING, so it has the same text form as other requests that
			// use that format.
			return string.Format(this.req_url, 
				this.quest.id.ToString(PBManager.GUID_FORMAT_STRING), 
				this.user.mode, 
				this.user.id);
		}
		
		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}
		
		public override bool ProcessResponse(string output)
		{
			UserQuestStatusUpdateResponse resp = 
				new UserQuestStatusUpdateResponse(this, this.user, this.quest, this.status);
			resp.Parse(output);
			
			return true;
		}
		
		void populate_fields()
		{
			// Status is sent every time, unlike the optional status filter in
			// UserQuestsListRequest.
			AddField("status", this.status);
		}
	};
	
	//
	
	class UserQuestProgressRequest : BaseRequest
	{
		/// <summary>
		/// Supplies the quest and owner for the URL. The response then updates this same object in
		/// place.
		/// </summary>
		PBUserQuestProgress map;
		IDictionary<string, double> new_progress;
		
		////
		
		public UserQuestProgressRequest(
			PBUserQuestProgress map,
			IDictionary<string, double> new_progress,
			string TAG=null
		):base(REQ_TYPE.HTTP_POST, "quests/{0}/{1}/{2}/progress", TAG)
		{
			this.map = map;
			this.new_progress = new_progress;
		}
		
		////
		
		public override string GetURL()
		{
			return string.Format(this.req_url, 
				this.map.quest.id.ToString(PBManager.GUID_FORMAT_STRING), 
				this.map.owner.mode, 
				this.map.owner.id);
		}
		
		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}
		
		public override bool ProcessResponse(string output)
		{
			UserQuestProgressResponse resp = 
				new UserQuestProgressResponse(this, this.map, this.new_progress);
			resp.Parse(output);
			
			return true;
		}
		
		void populate_fields()
		{
			// Both checks throw inside Execute before base.Execute runs, so a null or empty map
			// never sends a request, and the exception reaches the caller of Execute.
			if (this.new_progress == null)
				throw new Exception("new progress map is null");
			if (this.new_progress.Count == 0)
				throw new Exception("new progress map is empty");
			foreach(KeyValuePair<string, double> entry in this.new_progress)
			{
				// Each progress key becomes a form field by name; values use the invariant culture's
				// number format.
				AddField(entry.Key, entry.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}
	};
	
}



////////////////////////////////////////////
////////////////////////////////////////////
////////////////////////////////////////////
////////////////////////////////////////////

namespace Miveria.Internal.Modules.Quests
{
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  RESPONSE CLASSES
	 */
	 
	class QuestsListResponse : BaseResponse
	{
		public QuestsListResponse(BaseRequest request):base(request)
		{
		}
		
		public override void Parse(string output)
		{
			//parse base response
			base.Parse(output);
		
			// The success path expects raw_data to be a dictionary with a "quests" list. A missing
			// key throws KeyNotFoundException from the indexer.
			if (status == BaseStates.SUCCESS)
			{
				//get the raw data out of the base response
				var data = raw_data as Dictionary<string, object>;
				
				//construct a quest object out of the response, for every quest in the response
				var raw_quests = data["quests"] as List<object>;
				// Quests are added in the order the server lists them, and an empty list still
				// raises OnQuestsListRetrieved.
				var quests_for_user = new List<PBQuest>();
				foreach(var raw_quest in raw_quests)
				{
					var q = raw_quest as Dictionary<string, object>;
					var quest = new PBQuest(q); //construct quest object from response
					quests_for_user.Add(quest);
				}
		
				//show them
				Events.Quests.RaiseEvent("OnQuestsListRetrieved", 
					quests_for_user, request.TAG
				);
			}
			else
			{
				Events.Quests.RaiseEvent("OnQuestsListFailed", 
					(PBException)this, request.TAG
				);
			}
		}
	}
	
	//
	
	class UserQuestsListResponse : BaseResponse
	{
		PBUser user;
		
		////
		
		public UserQuestsListResponse(BaseRequest request, PBUser user):base(request)
		{
			// This user is attached to every PBUserQuestProgress built from the "user_quests"
			// entries.
			this.user = user;
		}
		
		public override void Parse(string output)
		{
			//parse base response
			base.Parse(output);
		
			if (status == BaseStates.SUCCESS)
			{
				//get the raw data out of the base response
				var data = raw_data as Dictionary<string, object>;
				
				//construct a user quest object out of the response, for every user quest in the response
				var raw_user_quests = data["user_quests"] as List<object>;
				var user_quests = new List<PBUserQuestProgress>();
				foreach(var raw_user_quest in raw_user_quests)
				{
					var uq = raw_user_quest as Dictionary<string, object>;
					// Each entry becomes a new progress object. Nothing already held by the caller
					// is updated.
					var user_quest = new PBUserQuestProgress(
						this.user, 
						uq); //construct user quest object from response
					user_quests.Add(user_quest);
				}
		
				//show them
				Events.Quests.RaiseEvent("OnUserQuestsListRetrieved", 
					user_quests, request.TAG
				);
			}
			else
			{
				Events.Quests.RaiseEvent("OnUserQuestsListFailed", 
					(PBException)this, request.TAG
				);
			}
		}
	}
	
	//
	
	class UserQuestStatusUpdateResponse : BaseResponse
	{
		PBUser owner;
		PBQuest quest;
		string quest_status;
		
		////

		public UserQuestStatusUpdateResponse(BaseRequest request, PBUser owner, PBQuest quest, string status):base(request)
		{
			this.owner = owner;
			this.quest = quest;
			this.quest_status = status;
		}
		
		public override void Parse(string output)
		{
			//parse base response
			base.Parse(output);
		
			if (status == BaseStates.SUCCESS)
			{
				//get the raw data out of the base response
				var data = raw_data as Dictionary<string, object>;
				
				//construct a user quest progress object out of the response
				var raw_user_quest = data["user_quest"] as Dictionary<string ,object>;
				// A fresh PBUserQuestProgress is built from "user_quest", so listeners get a new
				// instance, not one the caller already holds.
				var user_quest = new PBUserQuestProgress(this.owner, raw_user_quest);
	
				//show them
				Events.Quests.RaiseEvent("OnUserQuestStatusUpdated", 
					user_quest, request.TAG
				);
			}
			else
			{
				Events.Quests.RaiseEvent("OnUserQuestStatusUpdateFailed", 
					(PBException)this, request.TAG
				);
			}
			
		}
	}
	
	//
	
	class UserQuestProgressResponse : BaseResponse
	{
		PBUserQuestProgress map;
		IDictionary<string, double> new_progress;
		
		////

		public UserQuestProgressResponse(BaseRequest request, PBUserQuestProgress map, IDictionary<string, double> new_progress):base(request)
		{
			this.map = map;
			this.new_progress = new_progress;
		}
		
		public override void Parse(string output)
		{
			//parse base response
			base.Parse(output);
		
			if (status == BaseStates.SUCCESS)
			{
				//get the raw data out of the base response
				var data = raw_data as Dictionary<string, object>;
				
				//update the user quest progress object from the response
				var raw_user_quest = data["user_quest"] as Dictionary<string ,object>;
				
				// The caller's map is changed in place. Code already holding this
				// PBUserQuestProgress sees the server's values, and listeners receive the same
				// instance.
				this.map.update(raw_user_quest);
				
				//show them
				Events.Quests.RaiseEvent("OnUserQuestProgressUpdated", 
					this.map, request.TAG
				);
			}
			else
			{
				Events.Quests.RaiseEvent("OnUserQuestProgressUpdateFailed", 
					(PBException)this, request.TAG
				);
			}
		}
	}
	
}


///////////////////////////////
///////////////////////////////
///////////////////////////////
///////////////////////////////

namespace Miveria.Events
{
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  EVENT CLASSES
	 */
	 
	public class Quests
	{
		public static event Action<List<PBQuest>, string> OnQuestsListRetrieved;

		public static event Action<PBException, string> OnQuestsListFailed;
		
		public static event Action<List<PBUserQuestProgress>, string> OnUserQuestsListRetrieved;

		public static event Action<PBException, string> OnUserQuestsListFailed;
		
		/// <summary>
		/// Delivers a newly built progress object. OnUserQuestProgressUpdated delivers the caller's
		/// own object after it has been updated.
		/// </summary>
		public static event Action<PBUserQuestProgress, string> OnUserQuestStatusUpdated;

		public static event Action<PBException, string> OnUserQuestStatusUpdateFailed;
		
		public static event Action<PBUserQuestProgress, string> OnUserQuestProgressUpdated;

		public static event Action<PBException, string> OnUserQuestProgressUpdateFailed;
		
		///////////////////
		///////////////////
		
		static internal void RaiseEvent(string event_name, params object[] args)
		{
			//invoke the matching callback with the given args
			switch (event_name)
			{
			// Works like the other modules' RaiseEvent: it finds the event by name and calls
			// DynamicInvoke. Args must match the delegate's parameter list, and unmatched names or
			// events with no subscribers do nothing.
			case "OnQuestsListRetrieved":
			    if (OnQuestsListRetrieved != null) OnQuestsListRetrieved.DynamicInvoke(args);
			    break;
			case "OnQuestsListFailed":
			    if (OnQuestsListFailed != null) OnQuestsListFailed.DynamicInvoke(args);
			    break;
			    
			case "OnUserQuestsListRetrieved":
			    if (OnUserQuestsListRetrieved != null) OnUserQuestsListRetrieved.DynamicInvoke(args);
			    break;
			case "OnUserQuestsListFailed":
			    if (OnUserQuestsListFailed != null) OnUserQuestsListFailed.DynamicInvoke(args);
			    break;

			case "OnUserQuestStatusUpdated":
			    if (OnUserQuestStatusUpdated != null) OnUserQuestStatusUpdated.DynamicInvoke(args);
			    break;
			case "OnUserQuestStatusUpdateFailed":
			    if (OnUserQuestStatusUpdateFailed != null) OnUserQuestStatusUpdateFailed.DynamicInvoke(args);
			    break;
			    
			case "OnUserQuestProgressUpdated":
			    if (OnUserQuestProgressUpdated != null) OnUserQuestProgressUpdated.DynamicInvoke(args);
			    break;
			case "OnUserQuestProgressUpdateFailed":
			    if (OnUserQuestProgressUpdateFailed != null) OnUserQuestProgressUpdateFailed.DynamicInvoke(args);
			    break;
			    
			}
		}
		
	}
}
