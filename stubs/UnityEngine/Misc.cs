// Stand-ins (not Unity) for the parts of Unity that only keep values here: rendering (Renderer, SpriteRenderer),
// Animator, ParticleSystem, AudioSource, Handheld, AndroidJavaObject/AndroidJavaClass (calls return defaults), GUI,
// Social (not signed in), UnityEngine.Audio and UnityEngine.iOS.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material[] materials { get { return material == null ? new Material[0] : new[] { material }; } set { material = value.FirstOrDefault(); } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }
	}

	public enum SpriteDrawMode { Simple, Sliced, Tiled }
	public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public Vector2 size { get; set; } = Vector2.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = sprite == null ? Vector3.zero : sprite.bounds.size;
				return new Bounds(transform.position, Vector3.Scale(Collider.Abs(transform.lossyScale), s));
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public sealed class LineRenderer : Renderer
	{
		public Color startColor { get; set; } = Color.white;
		readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
	}
	public sealed class TrailRenderer : Renderer { public float time { get; set; } = 5f; public void Clear() { } }
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; }
	}

	// ---- animation ----
	public class RuntimeAnimatorController : Object
	{
	}
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
	}
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	public struct AnimatorStateInfo
	{
		internal string stateName;
		internal float start;
		public float normalizedTime { get { return length > 0f ? (Time.time - start) / length : 1f; } }
		public float length { get; internal set; }
		public float speed { get { return 1f; } }
		public bool loop { get { return false; } }
		public int fullPathHash { get { return Animator.StringToHash(stateName ?? ""); } }
		public bool IsName(string name) { return stateName == name || (stateName != null && stateName.EndsWith("." + name)); }
	}
	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	/// Keeps parameters and the name of the state last played; no state machine runs.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;
		float stateStart;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }

		public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name) h = h * 31 + c; return h; } }
		static string Key(int id) { return "#" + id; }

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetTrigger(int id) { parameters[Key(id)] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetBool(int id, bool value) { parameters[Key(id)] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public bool GetBool(int id) { return GetBool(Key(id)); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetInteger(int id, int value) { parameters[Key(id)] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(int id, float value) { parameters[Key(id)] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public float GetFloat(int id) { return GetFloat(Key(id)); }

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateStart = Time.time; }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { state = Key(stateNameHash); stateStart = Time.time; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = state, start = stateStart }; }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
		public void Rebind() { parameters.Clear(); state = null; }
		public void Update(float deltaTime) { }
	}

	public sealed class Animation : Behaviour, System.Collections.IEnumerable
	{
		public AnimationClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
		public void Stop(string name) { isPlaying = false; }
		public System.Collections.IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
	}

	// ---- particles ----
	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
	public enum ParticleSystemSimulationSpace { Local, World, Custom }
	public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }

	public struct ParticleSystemMinMaxCurve
	{
		public float constant { get; set; }
		public ParticleSystemMinMaxCurve(float constant) : this() { this.constant = constant; }
		public static implicit operator ParticleSystemMinMaxCurve(float constant) { return new ParticleSystemMinMaxCurve(constant); }
	}
	public struct ParticleSystemMinMaxGradient
	{
		public Color color { get; set; }
		public ParticleSystemMinMaxGradient(Color color) : this() { this.color = color; }
		public static implicit operator ParticleSystemMinMaxGradient(Color color) { return new ParticleSystemMinMaxGradient(color); }
	}

	/// Keeps play state and module values; emits nothing.
	public sealed class ParticleSystem : Component
	{
		internal float duration = 5f, simulationSpeed = 1f, startDelay, startLifetimeValue = 5f, startSpeed = 5f, startSize = 1f, rate = 10f;
		internal bool loop = true, playOnAwake = true, emissionEnabled = true, useUnscaledTime;
		internal Color startColor = Color.white;
		internal int maxParticles = 1000;
		internal ParticleSystemSimulationSpace space;
		bool playing, paused;

		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public float time { get; set; }
		public float startLifetime { get { return startLifetimeValue; } set { startLifetimeValue = value; } }
		public MainModule main { get { return new MainModule(this); } }

		IEnumerable<ParticleSystem> Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (var p in Systems(withChildren)) { p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) p.playing = false; }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { Stop(withChildren); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (var p in Systems(withChildren)) p.paused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { time = t; }
		public void Simulate(float t, bool withChildren, bool restart) { time = t; }

		public struct MainModule
		{
			readonly ParticleSystem p;
			internal MainModule(ParticleSystem p) { this.p = p; }
			public float duration { get { return p.duration; } set { p.duration = value; } }
			public bool loop { get { return p.loop; } set { p.loop = value; } }
			public bool playOnAwake { get { return p.playOnAwake; } set { p.playOnAwake = value; } }
			public float simulationSpeed { get { return p.simulationSpeed; } set { p.simulationSpeed = value; } }
			public bool useUnscaledTime { get { return p.useUnscaledTime; } set { p.useUnscaledTime = value; } }
			public ParticleSystemMinMaxCurve startDelay { get { return p.startDelay; } set { p.startDelay = value.constant; } }
			public ParticleSystemMinMaxCurve startLifetime { get { return p.startLifetimeValue; } set { p.startLifetimeValue = value.constant; } }
			public ParticleSystemMinMaxCurve startSpeed { get { return p.startSpeed; } set { p.startSpeed = value.constant; } }
			public ParticleSystemMinMaxCurve startSize { get { return p.startSize; } set { p.startSize = value.constant; } }
			public ParticleSystemMinMaxGradient startColor { get { return p.startColor; } set { p.startColor = value.color; } }
			public int maxParticles { get { return p.maxParticles; } set { p.maxParticles = value; } }
		}
		public struct EmissionModule
		{
			readonly ParticleSystem p;
			internal EmissionModule(ParticleSystem p) { this.p = p; }
			public bool enabled { get { return p.emissionEnabled; } set { p.emissionEnabled = value; } }
		}
	}
	public sealed class ParticleSystemRenderer : Renderer { }

	// ---- audio ----
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public int priority { get; set; } = 128;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; time = 0f; }
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}
	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	// ---- device ----
	public static class Handheld
	{
		public static void Vibrate() { }
		public static void StopActivityIndicator() { }
	}
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	/// No Java here: every call does nothing and returns the type's default.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }
		public void Set<FieldType>(string fieldName, FieldType val) { }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
	}
	public delegate void AndroidJavaRunnable();

	// ---- immediate-mode GUI: nothing is drawn or clicked ----
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
	}

	// ---- Social: nobody is signed in ----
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
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
		Texture2D image { get; }
	}
	public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }
	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
		bool underage { get; }
	}
	public interface IAchievement { string id { get; set; } double percentCompleted { get; set; } bool completed { get; } }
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
			public string userName { get { return "Lerpz"; } }
			public string id { get { return "0"; } }
			public bool isFriend { get { return false; } }
			public UserState state { get { return UserState.Offline; } }
			public Texture2D image { get { return null; } }
			public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
			public void Authenticate(Action<bool, string> callback) { if (callback != null) callback(false, "Not signed in"); }
			public void LoadFriends(Action<bool> callback) { if (callback != null) callback(false); }
			public IUserProfile[] friends { get { return new IUserProfile[0]; } }
			public bool authenticated { get { return false; } }
			public bool underage { get { return false; } }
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
	public class GameCenterPlatform : Local
	{
		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) { }
	}
	public enum TimeScope { Today, Week, AllTime }
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}
	public class AudioMixerGroup : Object
	{
	}
}

namespace UnityEngine.iOS
{
	public enum DeviceGeneration { Unknown = 0 }
	public static class Device
	{
	}
}
