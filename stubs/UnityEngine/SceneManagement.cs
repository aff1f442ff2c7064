// Stand-in for Unity's UnityEngine.SceneManagement (not Unity): LoadScene destroys the current scene's objects
// (except DontDestroyOnLoad ones) and calls Engine.SceneBuilder(name), which the host sets, to build the new scene.
// Inside a frame the load happens at the end of that frame, outside a frame at once; LoadSceneAsync always loads at
// the end of the next frame (Engine.Step).
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		public string name { get; internal set; }
		public bool IsValid() { return handle != 0; }
		public GameObject[] GetRootGameObjects() { return Engine.Roots().Where(g => !g.dontDestroy).ToArray(); }
	}

	public static class SceneManager
	{
		static Scene active;
		static int nextHandle;
		static string pendingName;
		static AsyncOperation pendingOp;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName)
		{
			pendingName = sceneName;
			if (!Engine.InStep) RunPending();
		}
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			pendingName = sceneName;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}

		internal static void RunPending()
		{
			if (pendingName == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
			string name = pendingName;
			var op = pendingOp;
			pendingName = null;
			pendingOp = null;
			Scene old = active;
			foreach (var g in Engine.Roots()) if (!g.dontDestroy) Engine.DestroyNow(g);
			if (old.IsValid() && sceneUnloaded != null) sceneUnloaded(old);
			active = new Scene { handle = ++nextHandle, name = name };
			if (Engine.SceneBuilder != null) Engine.SceneBuilder(name);
			else Debug.LogWarning("Engine.SceneBuilder is not set; scene '" + name + "' is empty.");
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
			if (op != null) op.Complete();
		}

		internal static void ResetScenes() { active = new Scene(); pendingName = null; pendingOp = null; }
	}
}
