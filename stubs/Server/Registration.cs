// Stand-in for the game's backends: the device registration endpoint that DravaRioSDK posts to.
// The body is TransmitRegData: {"data": base64 of the RegistrationData JSON}. The answer is wrapped the
// same way around RegistrationResponse {tpdid, test_device, message, error}. A device (primary_id) keeps
// the tpdid it was first given; a request that already carries a tpdid keeps it.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace StubServer
{
	class Registration
	{
		public const string Host = "registration.dravario.example";
		public const string PathName = "/register";

		readonly UserStore users;

		public Registration(UserStore users)
		{
			this.users = users;
		}

		public void AddRoutes(BackendServer server)
		{
			server.Add(Host, r => r.Method == "POST" && r.Path == PathName, Register);
		}

		string Register(Request r)
		{
			Dictionary<string, JsonElement> wrapped = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(r.Body);
			string json = Encoding.UTF8.GetString(Convert.FromBase64String(wrapped["data"].GetString()));
			Dictionary<string, JsonElement> reg = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(json);
			string device = "device:" + Text(reg, "primary_id");
			string tpdid = Text(reg, "tpdid");
			if (string.IsNullOrEmpty(tpdid)) tpdid = users.Get(device, "tpdid");
			if (string.IsNullOrEmpty(tpdid)) tpdid = Guid.NewGuid().ToString();
			users.Set(device, "tpdid", tpdid);
			users.Set(device, "registration", json);

			var answer = new Dictionary<string, object> { { "tpdid", tpdid }, { "test_device", false }, { "message", "registered" }, { "error", "" } };
			string data = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer, BackendServer.Json)));
			return JsonSerializer.Serialize(new Dictionary<string, string> { { "data", data } }, BackendServer.Json);
		}

		static string Text(Dictionary<string, JsonElement> d, string key)
		{
			JsonElement e;
			return d.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : null;
		}
	}
}
