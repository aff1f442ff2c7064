// Stand-in for Unity's UnityEngine.SceneManagement (not Unity): LoadScene destroys the current scene's objects
// (except DontDestroyOnLoad ones) and calls Engine.SceneBuilder(name), which the host sets, to build the new scene.
// Inside a frame the load happens at the end of that frame, outside a frame at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public string path { get { return name == null ? null : "Assets/Scenes/" + name + ".unity"; } }
		public bool isLoaded { get { return handle != 0; } }
		public bool IsValid() { return handle != 0; }
		public GameObject[] GetRootGameObjects() { return Engine.Roots().Where(g => !g.dontDestroy).ToArray(); }
		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).handle == handle; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		static Scene active;
		static int nextHandle;
		static List<string> names = new List<string>();
		static string pendingName;
		static AsyncOperation pendingOp;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			pendingName = sceneName;
			if (!Engine.InStep) RunPending();
		}
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex < names.Count ? names[sceneBuildIndex] : sceneBuildIndex.ToString()); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			pendingName = sceneName;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex < names.Count ? names[sceneBuildIndex] : sceneBuildIndex.ToString()); }

		internal static void RunPending()
		{
			if (pendingName == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
			string name = pendingName;
			var op = pendingOp;
			pendingName = null;
			pendingOp = null;
			Scene old = active;
			foreach (var g in Engine.Roots()) if (!g.dontDestroy) Engine.DestroyNow(g);
			if (old.isLoaded && sceneUnloaded != null) sceneUnloaded(old);
			if (!names.Contains(name)) names.Add(name);
			active = new Scene { handle = ++nextHandle, name = name, buildIndex = names.IndexOf(name) };
			Time.LevelLoaded();
			if (Engine.SceneBuilder != null) Engine.SceneBuilder(name);
			else Debug.LogWarning("Engine.SceneBuilder is not set; scene '" + name + "' is empty.");
			if (activeSceneChanged != null) activeSceneChanged(old, active);
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
			if (op != null) op.Complete();
		}

		internal static void ResetScenes() { active = new Scene(); pendingName = null; pendingOp = null; }
	}
}
