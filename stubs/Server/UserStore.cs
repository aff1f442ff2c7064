// Stand-in for the game's backends: the per-user storage behind the stand-in server.
// Each user ("mode:id") holds named entries (the posted data, as the text the client sent).
// Kept in memory and written to users.json in the data folder, so a restart keeps them.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace StubServer
{
	public class UserStore
	{
		readonly string path;
		readonly Dictionary<string, Dictionary<string, string>> users;
		readonly object gate = new object();

		public UserStore(string dataFolder)
		{
			Directory.CreateDirectory(dataFolder);
			path = Path.Combine(dataFolder, "users.json");
			users = File.Exists(path)
				? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
				: new Dictionary<string, Dictionary<string, string>>();
		}

		public bool Exists(string user)
		{
			lock (gate) return users.ContainsKey(user);
		}

		/// <summary>Creates the user if absent; returns true when it was created now.</summary>
		public bool Create(string user)
		{
			lock (gate)
			{
				if (users.ContainsKey(user)) return false;
				users[user] = new Dictionary<string, string>();
				Save();
				return true;
			}
		}

		public string Get(string user, string key)
		{
			lock (gate)
			{
				Dictionary<string, string> entries;
				string value;
				return users.TryGetValue(user, out entries) && entries.TryGetValue(key, out value) ? value : null;
			}
		}

		/// <summary>All entries of a user (a copy), or null for an unknown user.</summary>
		public Dictionary<string, string> GetAll(string user)
		{
			lock (gate)
			{
				Dictionary<string, string> entries;
				return users.TryGetValue(user, out entries) ? new Dictionary<string, string>(entries) : null;
			}
		}

		/// <summary>Sets the key (null removes it), creating the user if needed.</summary>
		public void Set(string user, string key, string value)
		{
			lock (gate)
			{
				Dictionary<string, string> entries;
				if (!users.TryGetValue(user, out entries)) users[user] = entries = new Dictionary<string, string>();
				if (value == null) entries.Remove(key); else entries[key] = value;
				Save();
			}
		}

		/// <summary>Removes every entry of a known user, keeping the profile.</summary>
		public void Clear(string user)
		{
			lock (gate)
			{
				if (!users.ContainsKey(user)) return;
				users[user] = new Dictionary<string, string>();
				Save();
			}
		}

		void Save()
		{
			File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(users));
			File.Move(path + ".tmp", path, true);
		}
	}
}
