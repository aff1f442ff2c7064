/*
 * Turns server replies for device registration, device unregistration and notification fetches
 * into events. Each response parses its output through the base class and then checks status. It
 * raises either a success event or a failure event that carries the response itself as a
 * PBException, and every event ends with the request tag.
 */
using System;
using System.Collections.Generic;

using Miveria;

namespace Miveria.Internal.Modules.Notifications
{
	internal class RegisterDeviceResponse : BaseResponse
	{
		public RegisterDeviceResponse(BaseRequest request) : base(request)
		{
		}

		public override void Parse(string output)
		{
			// This runs before status is read, so the check reflects this output.
			base.Parse(output);
			if (status == BaseStates.SUCCESS)
				Events.Notifications.RaiseEvent("OnDeviceRegistrationSucceeded", request.TAG);
			else
				Events.Notifications.RaiseEvent("OnDeviceRegistrationFailed", (PBException)this, request.TAG);
		}
	}

	internal class UnregisterDeviceResponse : BaseResponse
	{
		public UnregisterDeviceResponse(BaseRequest request) : base(request)
		{
		}

		public override void Parse(string output)
		{
			base.Parse(output);
			if (status == BaseStates.SUCCESS)
				Events.Notifications.RaiseEvent("OnDeviceUnregistrationSucceeded", request.TAG);
			else
				Events.Notifications.RaiseEvent("OnDeviceUnregistrationFailed", (PBException)this, request.TAG);
		}
	}

	/// <summary>
	/// Reads the "msgs" array; each message object is kept whole as the message's attribs.
	/// </summary>
	internal class NotificationResponse : BaseResponse
	{
		PBUser user;

		public NotificationResponse(BaseRequest request, PBUser user) : base(request)
		{
			this.user = user;
		}

		public override void Parse(string output)
		{
			base.Parse(output);
			if (status == BaseStates.SUCCESS)
			{
				List<PBNotificationMessage> msgs = new List<PBNotificationMessage>();
				object list;
				// A missing or null msgs entry is not treated as a failure: the success event
				// still fires, with an empty list.
				if (((Dictionary<string, object>)raw_data).TryGetValue("msgs", out list) && list != null)
				{
					foreach (object msg in (List<object>)list)
						msgs.Add(new PBNotificationMessage { attribs = (Dictionary<string, object>)msg });
				}
				Events.Notifications.RaiseEvent("OnNotificationMsgsReceived", msgs, request.TAG);
			}
			else
			{
				Events.Notifications.RaiseEvent("OnNotificationReqFailed", (PBException)this, request.TAG);
			}
		}
	}
}
