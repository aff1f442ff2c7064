/*
 * Plain holders for backend replies: players, scores, leagues, gifts, quests, rewards, friends,
 * chat and groups. Most types that read a reply take a dictionary already parsed from JSON and
 * copy its keys into an attribs map, then pick out fields such as id or name, converting each to
 * the field's type. Calling update again merges into what is held: keys missing from the new reply
 * keep their old values. PBUserGroup carries that merge for the clan and faction types below it.
 * PBProfileScores keeps a link back to the PBUser that owns it.
 */
using System;
using System.Collections.Generic;

namespace Miveria
{
	public enum SortOrder
	{
		SORT_ASC,
		SORT_DESC
	}

	public enum LobbyFilter
	{
		LEVEL
	}

	public enum PBGiftRequestTarget
	{
		FRIENDS,
		USERS
	}

	public enum PBFriendStatus
	{
		REGISTERED,
		UNREGISTERED
	}

	public enum ChatMsgType
	{
		BROADCAST,
		SESSION,
		P2P
	}

	/// <summary>
	/// A player on the backend, known by login mode ("guest", "fb") and id. Two users are equal
	/// when mode and id are.
	/// </summary>
	public class PBUser
	{
		// Modes that name an outside identity service rather than the backend's own ids.
		public static readonly List<string> ID_ATTRS = new List<string> { "fb" };

		public string mode;
		public string id;
		public bool is_bot;
		/// <summary>
		/// Holds only text values: update_attribs drops any other value type, except a nested
		/// "attribs" dictionary, which it reads in turn.
		/// </summary>
		public IDictionary<string, string> _attribs = new Dictionary<string, string>();
		public PBProfileScores profile_scores;

		public PBUser()
		{
		}

		public PBUser(string mode, string id)
		{
			this.mode = mode;
			this.id = id;
		}

		/// <summary>
		/// Only "fb" is renamed; any other mode comes back unchanged, so "guest" stays "guest".
		/// </summary>
		public static string getServiceForMode(string mode)
		{
			return mode == "fb" ? "facebook" : mode;
		}

		/// <summary>
		/// Takes mode and id and keeps every other text value as an attribute; a record that wraps
		/// its values under "attribs" is read the same way.
		/// </summary>
		public void update_attribs(Dictionary<string, object> data)
		{
			// A nested "attribs" record goes through the same rules, so a "mode" or "id" inside it
			// also sets the fields. Whichever of the inner and outer values is read last is the
			// one kept.
			foreach (KeyValuePair<string, object> kvp in data)
			{
				if (kvp.Key == "mode")
					mode = (string)kvp.Value;
				else if (kvp.Key == "id")
					id = Convert.ToString(kvp.Value);
				else if (kvp.Key == "attribs" && kvp.Value is Dictionary<string, object>)
					update_attribs((Dictionary<string, object>)kvp.Value);
				else if (kvp.Value is string)
					_attribs[kvp.Key] = (string)kvp.Value;
			}
		}

		/// <summary>
		/// The scores object is made on the first reply that has "profile_scores". Later replies
		/// merge into that same object, so a score missing from a newer reply keeps its old value.
		/// </summary>
		public void update_scores(Dictionary<string, object> data)
		{
			object scores;
			if (data.TryGetValue("profile_scores", out scores) && scores != null)
			{
				if (profile_scores == null)
					profile_scores = new PBProfileScores(this);
				profile_scores.set(scores);
			}
		}

		/// <summary>
		/// Ends the session on the backend; the next call logs in again.
		/// </summary>
		public void Logout(Action onDone)
		{
			PBManager.instance.Logout(this, onDone);
		}

		/// <summary>
		/// Only mode and id count. Two users with the same mode and id but different is_bot,
		/// attributes or scores are equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			PBUser other = obj as PBUser;
			return other != null && other.mode == mode && other.id == id;
		}

		public override int GetHashCode()
		{
			// Hashes the same two fields Equals compares, so equal users give equal hashes and
			// PBUser works as a dictionary key.
			return (mode + ":" + id).GetHashCode();
		}
	}

	public class PBProfileScores
	{
		public PBUser parent;
		public IDictionary<string, double> scores = new Dictionary<string, double>();

		public PBProfileScores(PBUser parent)
		{
			this.parent = parent;
		}

		public void set(object data)
		{
			Dictionary<string, object> map = data as Dictionary<string, object>;
			// Data that is not a dictionary, including null, leaves the scores as they were.
			if (map == null)
				return;
			foreach (KeyValuePair<string, object> kvp in map)
				scores[kvp.Key] = Convert.ToDouble(kvp.Value);
		}
	}

	public class PBActivityRecord
	{
		public enum Scopes
		{
			GLOBAL,
			FRIENDS,
			GROUP
		}

		public string id;
		public string activity_type;
		public string source;
		public Dictionary<string, object> extra_data;
		public PBUser creator;
		public DateTime creation_time;
		public ulong creation_ts;
	}

	public class PBLeague
	{
		public string league_id;
		public Dictionary<string, object> attribs = new Dictionary<string, object>();

		public void update(object data)
		{
			// The cast throws InvalidCastException when data is not a dictionary. When data is
			// null, the loop that follows throws instead.
			Dictionary<string, object> map = (Dictionary<string, object>)data;
			foreach (KeyValuePair<string, object> kvp in map)
				attribs[kvp.Key] = kvp.Value;
			object id;
			// ToString keeps any id type as text, so a numeric id 7 becomes "7". Without an "id"
			// key, league_id keeps its earlier value.
			if (map.TryGetValue("id", out id) && id != null)
				league_id = id.ToString();
		}
	}

	public class PBLeagueSegmentInfo
	{
		public Dictionary<string, object> attribs = new Dictionary<string, object>();

		public void update(object data)
		{
			foreach (KeyValuePair<string, object> kvp in (Dictionary<string, object>)data)
				attribs[kvp.Key] = kvp.Value;
		}
	}

	public class PBGiftItem
	{
		public Dictionary<string, object> attribs = new Dictionary<string, object>();

		public Dictionary<string, object> ToDictionary()
		{
			// A shallow copy: adding or removing keys on the result leaves attribs alone, but
			// nested dictionaries and lists are shared between the two.
			return new Dictionary<string, object>(attribs);
		}

		public void update(object data)
		{
			foreach (KeyValuePair<string, object> kvp in (Dictionary<string, object>)data)
				attribs[kvp.Key] = kvp.Value;
		}
	}

	public class PBGiftRequest
	{
		public string request_id;
		public PBUser sender;
		public long expiry_timestamp;
		public List<PBGiftItem> items = new List<PBGiftItem>();
	}

	public class PBQuest
	{
		public Guid id;
		public Dictionary<string, object> attribs;

		public PBQuest(Dictionary<string, object> data)
		{
			// attribs is the caller's dictionary itself, not a copy, so later changes to data show
			// up here.
			attribs = data;
			object value;
			// new Guid throws FormatException on text that is not a GUID. With no "id", id stays
			// default(Guid).
			if (data.TryGetValue("id", out value) && value != null)
				id = new Guid(value.ToString());
		}
	}

	public class PBUserQuestProgress
	{
		public PBQuest quest;
		public PBUser owner;
		public Dictionary<string, object> attribs = new Dictionary<string, object>();

		public PBUserQuestProgress(PBUser owner, Dictionary<string, object> data)
		{
			this.owner = owner;
			update(data);
		}

		public void update(Dictionary<string, object> data)
		{
			foreach (KeyValuePair<string, object> kvp in data)
				attribs[kvp.Key] = kvp.Value;
			object value;
			// A reply without a nested "quest" dictionary keeps the quest read earlier. One that
			// has it replaces the quest with a new PBQuest.
			if (data.TryGetValue("quest", out value) && value is Dictionary<string, object>)
				quest = new PBQuest((Dictionary<string, object>)value);
		}
	}

	public class PBRewardActivity
	{
		public PBUser user;
		public string activity_name;
		public string activity_field;
		public string activity_field_value;
		public IDictionary<string, object> activity_extra_data;
	}

	public class PBRewardEntry
	{
		public Guid id;
		public string name;
		public string description;
		public string status;
		public Dictionary<string, object> attribs;
		public Dictionary<string, PBRewardState> reward_items = new Dictionary<string, PBRewardState>();
	}

	public class PBRewardState
	{
		public double quantity;
		public bool processed_on_server;
	}

	public class PBFriend
	{
		public string mode;
		public string id;
		public PBFriendStatus status;
		public Dictionary<string, string> attrs = new Dictionary<string, string>();
	}

	public class PBSession
	{
		public string sess_id;
	}

	public class ChatMessage
	{
		public ChatMsgType type;
		public string message_text;
		public long timestamp;
		public PBUser sender;
		public string session_id;
	}

	public class PBAppConfig
	{
		public Dictionary<string, object> configs;

		public PBAppConfig(Dictionary<string, object> configs)
		{
			this.configs = configs;
		}
	}

	public class PBNotificationMessage
	{
		public Dictionary<string, object> attribs;
	}

	// The leaderboard events name these; no leaderboard reply is read here.
	public class PBLeaderboard
	{
	}

	public class LBEntry
	{
	}
}

namespace Miveria.Groups
{
	/// <summary>
	/// A group the user can belong to; update copies a reply's record into attribs and reads its id.
	/// </summary>
	public class PBUserGroup
	{
		public Guid id;
		public string name;
		public Dictionary<string, object> attribs = new Dictionary<string, object>();

		public PBUserGroup()
		{
		}

		public PBUserGroup(Dictionary<string, object> data)
		{
			update(data);
		}

		/// <summary>
		/// Merges like the other update methods: keys missing from data keep their old attribs
		/// values, and id and name change only when the reply holds a non-null value for them.
		/// </summary>
		public void update(Dictionary<string, object> data)
		{
			foreach (KeyValuePair<string, object> kvp in data)
				attribs[kvp.Key] = kvp.Value;
			object value;
			// The id text must parse as a GUID, or the Guid constructor throws FormatException and
			// name is not read.
			if (data.TryGetValue("id", out value) && value != null)
				id = new Guid(value.ToString());
			if (data.TryGetValue("name", out value) && value != null)
				name = value.ToString();
		}

		public string IdToString()
		{
			// Format "D" writes the Guid as 32 hex digits in groups of 8-4-4-4-12 separated by
			// hyphens, with no braces.
			return id.ToString(PBManager.GUID_FORMAT_STRING);
		}
	}

	public class PBClan : PBUserGroup
	{
		public PBUser member;
		/// <summary>
		/// Starts as an empty role, so member_role is not null after construction until it is
		/// reassigned.
		/// </summary>
		public PBClanRole member_role = new PBClanRole();

		public PBClan()
		{
		}

		/// <summary>
		/// The base constructor runs update on data, so id, name and attribs are filled before this
		/// constructor body runs.
		/// </summary>
		public PBClan(Dictionary<string, object> data) : base(data)
		{
		}
	}

	public class PBClanZ : PBUserGroup
	{
		public PBUser member;
		public PBClanZRole member_role = new PBClanZRole();

		public PBClanZ()
		{
		}

		public PBClanZ(Dictionary<string, object> data) : base(data)
		{
		}
	}

	/// <summary>
	/// Has only the inherited parameterless constructor. A faction is filled by calling update
	/// after creating it.
	/// </summary>
	public class PBFaction : PBUserGroup
	{
	}

	public class PBClanRole
	{
		public string name;
		public string description;
		public List<string> perms = new List<string>();
		public Dictionary<string, string> conditions = new Dictionary<string, string>();
	}

	/// <summary>
	/// Adds nothing to PBClanRole; it gives PBClanZ a role type of its own.
	/// </summary>
	public class PBClanZRole : PBClanRole
	{
	}

	public class PBGroupConfig
	{
		public string group_type;
		public string config_type;
		public List<Dictionary<string, object>> config_data = new List<Dictionary<string, object>>();
	}

	public class PBGroupInvite
	{
		public Guid id;
		public DateTime sent_time;
		public DateTime? expiry_time;
		public PBUserGroup group;
		public string role;
	}

	public class PBGroupTrailRecord
	{
		public string group_type;
		public Guid group_id;
		public string event_name;
		public DateTime event_time;
		public Dictionary<string, object> event_data;
		public PBUser actor;
	}

	public class PBClanMembershipRequest
	{
		public Guid request_id;
		public DateTime? expiry_time;
		public PBUser user;
		public bool failed;
		public Dictionary<string, object> extra_data;
	}

	public class PBClanZMembershipRequest
	{
		public Guid request_id;
		public DateTime? expiry_time;
		public PBUser user;
	}
}
