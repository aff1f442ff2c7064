using System;
using System.Collections.Generic;

namespace Miveria.Internal.Modules.Sessions
{
	/// <summary>
	/// Reads the new session's id from "sess_id".
	/// </summary>
	class NewSessionResponse : BaseResponse
	{
		PBUser owner;

		public NewSessionResponse(BaseRequest request, PBUser owner) : base(request)
		{
			this.owner = owner;
		}

		public override void Parse(string output)
		{
			base.Parse(output);
			if (status == BaseStates.SUCCESS)
			{
				PBSession session = new PBSession();
				session.sess_id = Convert.ToString(((Dictionary<string, object>)raw_data)["sess_id"]);
				Miveria.Events.Sessions.RaiseEvent("OnNewSessionCreated", owner, session, request.TAG);
			}
			else
			{
				Miveria.Events.Sessions.RaiseEvent("OnNewSessionFailed", (PBException)this, request.TAG);
			}
		}
	}
}

namespace Miveria.Events
{
	public class Sessions
	{
		public static event Action<PBUser, PBSession, string> OnNewSessionCreated;
		public static event Action<PBException, string> OnNewSessionFailed;

		internal static void RaiseEvent(string event_name, params System.Object[] args)
		{
			Delegate handler = null;
			switch (event_name)
			{
				case "OnNewSessionCreated": handler = OnNewSessionCreated; break;
				case "OnNewSessionFailed": handler = OnNewSessionFailed; break;
			}
			if (handler != null)
				handler.DynamicInvoke(args);
		}
	}
}
