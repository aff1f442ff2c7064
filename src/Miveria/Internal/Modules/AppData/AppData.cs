using System;
using System.Collections.Generic;

using Miveria;

namespace Miveria.Internal.Modules.AppData
{
	/// <summary>
	/// The calls PBManager makes for the game: login, logout, profile check and the app data
	/// fetch, save and clear. Each path takes the user's mode and id; the reply goes to onDone.
	/// </summary>
	internal class AppDataRequest : BaseRequest
	{
		PBUser user;
		Action<BaseResponse> onDone;

		public AppDataRequest(REQ_TYPE type, string url, PBUser user, Action<BaseResponse> onDone) : base(type, url, null)
		{
			this.user = user;
			this.onDone = onDone;
		}

		public AppDataRequest Add(string key, string value)
		{
			AddField(key, value);
			return this;
		}

		public override string GetURL()
		{
			return string.Format(req_url, user.mode, user.id);
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse response = new BaseResponse(this);
			response.Parse(output);
			if (onDone != null)
				onDone(response);
			return true;
		}
	}
}
