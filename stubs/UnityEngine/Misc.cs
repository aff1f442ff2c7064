// Stand-ins (not Unity) for the parts of Unity that only keep values here: rendering (Renderer, SpriteRenderer),
// Animator, ParticleSystem, AudioSource, Handheld, AndroidJavaObject/AndroidJavaClass (calls return defaults), GUI,
// Social (nobody signed in), and the namespaces UnityEngine.Audio, .SocialPlatforms.GameCenter and .iOS.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
	}

	public sealed class ParticleSystemRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	// ---- animation: keeps parameters and the state last played; no state machine runs ----
	public class RuntimeAnimatorController : Object { }
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) { return stateName == name || (stateName != null && stateName.EndsWith("." + name)); }
	}
	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }

		/// <summary>
		/// A trigger stays set, and GetBool on it gives true, until Rebind clears every parameter;
		/// in Unity a trigger resets itself once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = state }; }
		/// One clip (the state last played, length 0), as a playing controller has.
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state } } }; }
		public void Rebind() { parameters.Clear(); state = null; }
	}

	// ---- particles: keep play state and values; emit nothing ----
	public sealed class ParticleSystem : Component
	{
		float duration = 5f;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public float startLifetime { get; set; } = 5f;
		public float time { get; set; }
		public MainModule main { get { return new MainModule(this); } }
		IEnumerable<ParticleSystem> Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() { foreach (var p in Systems(true)) p.playing = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) p.playing = false; }
		/// <summary>
		/// Clear does nothing here; in Unity it removes the system's live particles.
		/// </summary>
		public void Clear() { }
		public void Simulate(float t, bool withChildren, bool restart) { foreach (var p in Systems(withChildren)) p.time = restart ? t : p.time + t; }

		public struct MainModule
		{
			readonly ParticleSystem p;
			internal MainModule(ParticleSystem p) { this.p = p; }
			public float duration { get { return p.duration; } set { p.duration = value; } }
		}
	}

	// ---- audio: keeps values; plays nothing. A clip "plays" for its length (0 for the blank placeholders) ----
	public sealed class AudioSource : Behaviour
	{
		bool playing;
		float until;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get { return playing && (loop || Time.unscaledTime < until); } }
		public void Play() { Sound(clip); }
		/// <summary>
		/// While the source is already playing, the call does nothing; in Unity, PlayOneShot plays
		/// the clip over any sound that is already playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { if (!isPlaying) Sound(clip); }
		void Sound(AudioClip c) { playing = c != null; until = Time.unscaledTime + (c == null ? 0f : c.length); }
		public void Stop() { playing = false; }
	}
	public sealed class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}

	public static class Handheld
	{
		/// <summary>
		/// Vibrate does nothing here; on a handheld device Unity vibrates it.
		/// </summary>
		public static void Vibrate() { }
		public static void StopActivityIndicator() { }
	}

	/// No Java here: every call does nothing and returns the type's default.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
	public delegate void AndroidJavaRunnable();

	/// Immediate-mode GUI: nothing is drawn, no button is ever clicked.
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// The platform when no store is present: sign-in answers not logged in; reports fail.
	public class Local : ISocialPlatform
	{
		class User : ILocalUser
		{
			public string id { get { return "0"; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		}
		readonly User user = new User();
		public ILocalUser localUser { get { return user; } }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>
	/// GameCenterPlatform only inherits Local, so the user is never signed in and every report
	/// fails; on iOS, Unity's class talks to Game Center.
	/// </summary>
	public class GameCenterPlatform : Local { }
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}

namespace UnityEngine.iOS
{
	public static class Device
	{
		public static void SetNoBackupFlag(string path) { }
	}
}
