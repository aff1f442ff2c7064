/*
 * Handles push notifications for users. Manager registers or unregisters a device, and it runs a
 * polling coroutine on PBManager.instance that sends a NotificationRequest on every pass.
 * PostNotificationResponse turns the server's answer to a posted notification into a success or
 * failure event. Events.Notifications passes each result to its subscribers by event name. Polling
 * state is kept in static fields (_user, _isDone, _loop), so only one repeating loop is tracked at
 * a time. MainLoop reads _user and _isDone again on every pass, so later calls to Start or Stop
 * change what a loop that is already running does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Notifications
{
	/////////////////////////////////////////////////////////////////////

	/**
	 *  RESPONSE CLASSES
	 */
	 
	class PostNotificationResponse : BaseResponse
	{
		PBUser receiver;
		string msg;
		IDictionary<string, string> custom_data;
		string badge, sound;
		int push;
		bool push_only;
		
		public PostNotificationResponse(BaseRequest request,
			PBUser receiver, 
			string msg, 
			IDictionary<string, string> custom_data=null,
			string badge=null,
			string sound=null,
			int push=0,
			bool push_only=false) : base(request)
		{
			this.receiver = receiver;
			this.msg = msg;
			this.custom_data = custom_data;
			this.badge = badge;
			this.sound = sound;
			this.push = push;
			this.push_only = push_only;
		}
		
		/// <summary>
		/// base.Parse fills status from the server output, so it must run before the status check
		/// below.
		/// </summary>
		public override void Parse(string output)
		{
			//parse base response
			base.Parse(output);
			
			//if we succeed, dispatch event. Else, notify listeners of failure
			if (status==BaseStates.SUCCESS)
			{
				Events.Notifications.RaiseEvent("OnPostNotificationSuccess", 
					request.TAG
				);
			}
			else
			{
				// The response itself is passed as the PBException, then the TAG. This order
				// matches the (PBException, string) signature of OnPostNotificationFailed, which
				// DynamicInvoke requires.
				Events.Notifications.RaiseEvent("OnPostNotificationFailed", 
					(PBException)this, request.TAG
				);
			}
		}
	}
}



/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////


namespace Miveria.Internal.Modules.Notifications
{
	/////////////////////////////////////////////////////////////////////

	/**
	 *  MANAGER CLASSES
	 */
	 
	class Manager 
	{
		/// <summary>
		/// MainLoop reads this on every pass. A later StartNotificationLoop call, even a one-time
		/// one, therefore switches a loop that is already running to the new user.
		/// </summary>
		static PBUser _user = null;
		/// <summary>
		/// Shared by every MainLoop coroutine. Setting it to true ends each of them at its next
		/// while check.
		/// </summary>
		static bool _isDone = false;
		/// <summary>
		/// Holds only the repeating coroutine. One-time polls are never stored here, so
		/// StartNotificationLoop cannot stop them through this handle.
		/// </summary>
		static UnityEngine.Coroutine _loop = null;
		
		/**
		 *  Registers a user's device to receive push notifications. 
		 */
		static public void RegisterDeviceForPushNotifications(PBUser user, string os, string device_id, string TAG=null)
		{
			var req = new RegisterDeviceRequest(user, os, device_id, TAG);
			req.Execute();
		}
		
		/**
		 *  Unregisters a user's device from receiving push notifications.
		 */
		static public void UnregisterDeviceFromPushNotifications(PBUser user, string os, string TAG=null)
		{
			var req = new UnregisterDeviceRequest(user, os, TAG);
			req.Execute();
		}
		
		/**
		 *  Starts the background loop that checks for notifications for a user. 
		 */
		static public void StartNotificationLoop(PBUser user, bool onetime = false, string TAG = null)
		{
			// Stored statically, so only one loop's settings are tracked; starting a second loop
			// stops the first, while a one-time poll leaves a running loop alone.
			_user = user;
			// Worked cases: a repeating loop is running and a one-time poll is requested (onetime
			// true, _isDone false), so the loop keeps running. A repeating start stops the old
			// loop. After StopNotificationLoop (_isDone true), the old handle is stopped in both
			// cases.
			if (_loop != null && (!onetime || _isDone)) PBManager.instance.StopCoroutine(_loop);
			// The flag is reset before the new coroutine starts. Otherwise a loop started after
			// StopNotificationLoop would see _isDone and exit without polling.
			_isDone = false;
			
			var mgr = PBManager.instance;
			var loop = mgr.StartCoroutine(MainLoop(onetime, TAG));
			// Only the repeating loop's handle is kept, so that the next repeating start can stop
			// it.
			if (!onetime) _loop = loop;
		}
		
		/**
		 *  Stops the background notification loop.
		 */
		static public void StopNotificationLoop()
		{
			var mgr = PBManager.instance;
			// The coroutine is not stopped here. MainLoop sees the flag at its next while check,
			// which comes after the current WaitForSeconds interval ends.
			_isDone = true;
		}
		
		///////////////////
		
		static internal IEnumerator MainLoop(bool onetime=false, string TAG=null)
		{
			// The interval and the message limit are read fresh on each pass, so changes on
			// PBManager.instance take effect from the next poll.
			while(!_isDone)
			{
				var interval = PBManager.instance.notification_poll_interval;
				var limit = PBManager.instance.notification_msg_limit;
				// Polls for the user given to StartNotificationLoop.
				var req = new NotificationRequest(
					_user, 
					limit, TAG);
				req.Execute();
				
				// A one-time poll breaks before the wait, so the coroutine ends right after
				// sending its single request.
				if (onetime) break;
				yield return new UnityEngine.WaitForSeconds(interval);
			}
		}
	}
}

/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////

namespace Miveria.Events
{
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  EVENT CLASSES
	 */
	 
	public class Notifications
	{
		public static event Action<string> OnDeviceRegistrationSucceeded;

		public static event Action<PBException, string> OnDeviceRegistrationFailed;

		public static event Action<string> OnDeviceUnregistrationSucceeded;
		
		public static event Action<PBException, string> OnDeviceUnregistrationFailed;

		public static event Action<List<PBNotificationMessage>, string> OnNotificationMsgsReceived;
		
		public static event Action<PBException, string> OnNotificationReqFailed;

		/// <summary>
		/// PostNotificationResponse raises this with the request's TAG as its only argument.
		/// </summary>
		public static event Action<string> OnPostNotificationSuccess;
		
		public static event Action<PBException, string> OnPostNotificationFailed;
		
		///////////////////
		
		static internal void RaiseEvent(string event_name, params object[] args)
		{
			//invoke the matching callback with the given args
			switch (event_name)
			{
			// Each case invokes the matching static event through DynamicInvoke with args
			// unchanged. The count and types of args must match that event's delegate, or the call
			// throws. Events with no subscribers are skipped, and unknown names fall through the
			// switch doing nothing.
			case "OnDeviceRegistrationSucceeded":
			    if (OnDeviceRegistrationSucceeded != null) OnDeviceRegistrationSucceeded.DynamicInvoke(args);
			    break;

			case "OnDeviceRegistrationFailed":
			    if (OnDeviceRegistrationFailed != null) OnDeviceRegistrationFailed.DynamicInvoke(args);
			    break;

			case "OnDeviceUnregistrationSucceeded":
			    if (OnDeviceUnregistrationSucceeded != null) OnDeviceUnregistrationSucceeded.DynamicInvoke(args);
			    break;

			case "OnDeviceUnregistrationFailed":
			    if (OnDeviceUnregistrationFailed != null) OnDeviceUnregistrationFailed.DynamicInvoke(args);
			    break;

			case "OnNotificationMsgsReceived":
			    if (OnNotificationMsgsReceived != null) OnNotificationMsgsReceived.DynamicInvoke(args);
			    break;

			case "OnNotificationReqFailed":
			    if (OnNotificationReqFailed != null) OnNotificationReqFailed.DynamicInvoke(args);
			    break;

			case "OnPostNotificationSuccess":
			    if (OnPostNotificationSuccess != null) OnPostNotificationSuccess.DynamicInvoke(args);
			    break;
			    
			case "OnPostNotificationFailed":
			    if (OnPostNotificationFailed != null) OnPostNotificationFailed.DynamicInvoke(args);
			    break;
			    
			}
		}
		
	}
}
