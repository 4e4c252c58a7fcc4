// Stand-in for the Unity engine's player loop: the small host API that the start (example/) and the
// tests use to load scene 0, run frames, press input and send the application's pause and quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class EngineHost {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static bool loading;
		internal static int? pendingScene;

		/// <summary>The builder makes in code what the scene holds, with its serialized fields set.</summary>
		public static void RegisterScene(int index, Action build) => scenes[index] = build;

		/// <summary>
		/// Destroys the scene's objects (not those kept with DontDestroyOnLoad), builds the scene, then
		/// wakes its objects as a loaded scene's are: after every field is set.
		/// </summary>
		public static void LoadScene(int index) {
			pendingScene = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.persistent).ToArray()) {
				g.Destroy();
			}
			int first = objects.Count;
			loading = true;
			try {
				scenes[index]();
			} finally {
				loading = false;
			}
			foreach (GameObject g in objects.Skip(first).Where(g => g.transform.parent == null).ToArray()) {
				g.Awaken();
			}
		}

		/// <summary>Marks a prefab: kept out of the frame loop, a template that Instantiate copies.</summary>
		public static void MakeTemplate(GameObject prefab) {
			foreach (GameObject g in prefab.Tree()) {
				g.isTemplate = true;
			}
		}

		public static void PressMouseButton() => Input.mousePressed = true;
		public static void PressKey(KeyCode key) => Input.keysPressed.Add(key);

		public static void RunFrames(int count) {
			for (int i = 0; i < count; i++) {
				RunFrame();
			}
		}

		static void RunFrame() {
			Time.frameCount++;
			Time.elapsed += Time.deltaTime;
			MonoBehaviour[] unstarted;
			// Start runs once, before the first Update, for every behaviour that is active.
			while ((unstarted = LiveBehaviours().Where(b => !b.started).ToArray()).Length > 0) {
				foreach (MonoBehaviour behaviour in unstarted) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in LiveBehaviours().ToArray()) {
				if (behaviour.gameObject.activeInHierarchy && !behaviour.destroyed) {
					behaviour.Call("Update");
				}
			}
			foreach (Component component in Live().SelectMany(g => g.components).ToArray()) {
				component.Step();
			}
			foreach (MonoBehaviour behaviour in LiveBehaviours().ToArray()) {
				foreach (Coroutine coroutine in behaviour.coroutines.ToArray()) {
					if (!coroutine.stopped && coroutine.lastFrame < Time.frameCount && coroutine.Ready) {
						coroutine.Step();
					}
				}
				behaviour.coroutines.RemoveAll(c => c.done || c.stopped);
			}
			Input.mousePressed = false;
			Input.keysPressed.Clear();
			if (pendingScene is int scene) {
				LoadScene(scene);
			}
		}

		static IEnumerable<GameObject> Live() => objects.Where(g => !g.isTemplate && g.activeInHierarchy);
		static IEnumerable<MonoBehaviour> LiveBehaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>());

		public static void SendApplicationPause(bool paused) {
			foreach (MonoBehaviour behaviour in LiveBehaviours().ToArray()) {
				behaviour.Call("OnApplicationPause", paused);
			}
		}

		/// <summary>Sends OnApplicationQuit, then gives the posts in flight a few seconds to reach their server.</summary>
		public static void Quit() {
			foreach (MonoBehaviour behaviour in LiveBehaviours().ToArray()) {
				behaviour.Call("OnApplicationQuit");
			}
			Task[] posts;
			lock (WWW.inFlight) {
				posts = WWW.inFlight.ToArray();
			}
			Task.WaitAll(posts, TimeSpan.FromSeconds(5));
		}

		/// <summary>A new app session for a test: every object gone, time and input back to the start.</summary>
		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) {
				g.Destroy();
			}
			Time.frameCount = 0;
			Time.elapsed = 0;
			Time.timeScale = 1;
			Input.mousePressed = false;
			Input.keysPressed.Clear();
			pendingScene = null;
		}
	}
}
