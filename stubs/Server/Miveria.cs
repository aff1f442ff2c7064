// Stand-in for the game's backends: the Miveria backend that PBManager talks to (login, profile check,
// app and city data save and load, daily-quest and properties saves). Paths (after the base URL
// https://api.miveria.example/): POST user/{mode}/{id}/login|logout, GET user/{mode}/{id}/exists,
// POST appdata/{mode}/{id}/save (key, value), GET appdata/{mode}/{id}, POST appdata/{mode}/{id}/clear [key].
// Every answer is {"status": 0, ...payload}. A user is "mode:id"; saved values are kept as the text sent.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace StubServer
{
	class Miveria
	{
		public const string Host = "api.miveria.example";

		readonly UserStore users;

		public Miveria(UserStore users)
		{
			this.users = users;
		}

		public void AddRoutes(BackendServer server)
		{
			server.Add(Host, r => Parts(r) != null, Handle);
		}

		/// <summary>{"", "user"|"appdata", mode, id, action?} split from the path, or null.</summary>
		static string[] Parts(Request r)
		{
			string[] p = r.Path.Split('/');
			return p.Length >= 4 && p.Length <= 5 && (p[1] == "user" || p[1] == "appdata") ? p : null;
		}

		string Handle(Request r)
		{
			string[] p = Parts(r);
			string mode = Uri.UnescapeDataString(p[2]), id = Uri.UnescapeDataString(p[3]);
			string user = mode + ":" + id;
			string action = r.Method + " " + p[1] + (p.Length == 5 ? "/" + p[4] : "");
			var answer = new Dictionary<string, object>();
			answer["status"] = 0;
			switch (action)
			{
				case "POST user/login":
					answer["new_user"] = users.Create(user);
					answer["user"] = new Dictionary<string, string> { { "mode", mode }, { "id", id } };
					break;
				case "GET user/exists":
					answer["exists"] = users.Exists(user);
					break;
				case "POST user/logout":
					break;
				case "POST appdata/save":
					users.Set(user, r.Field("key"), r.Field("value"));
					break;
				case "GET appdata":
					// An unknown user, or one with nothing saved, gets an empty set.
					answer["app_data"] = users.GetAll(user) ?? new Dictionary<string, string>();
					break;
				case "POST appdata/clear":
					if (r.Field("key") == null) users.Clear(user); else users.Set(user, r.Field("key"), null);
					break;
				default:
					return null;
			}
			return JsonSerializer.Serialize(answer, BackendServer.Json);
		}
	}
}
