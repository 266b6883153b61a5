// Stand-in for the loop that Unity's player runs: scenes registered by name and built on LoadLevel at the end
// of a frame, Awake, Start, FixedUpdate, Update and coroutines called on the scripts of the active objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class PlayerLoop {
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static string nextScene;
		internal static AsyncOperation nextSceneLoad;
		private static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

		public static void Frame () {
			List<MonoBehaviour> active = activeScripts();
			foreach (MonoBehaviour b in active) {
				Call(b, null, null);
			}
			// Runs FixedUpdate once a frame, unlike Unity's fixed time step.
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour b in active) Call(b, "FixedUpdate", null);
			}
			foreach (MonoBehaviour b in active) Call(b, "Update", null);
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToArray()) {
				// Only an AsyncOperation holds a coroutine back; any other yielded value resumes
				// it next frame, unlike Unity.
				AsyncOperation waiting = c.Value.Current as AsyncOperation;
				if (c.Key.destroyed || (waiting == null || waiting.isDone) && !c.Value.MoveNext()) coroutines.Remove(c);
			}
			Input.mouseButtonDown = false;
			Input.mouseButtonUp = false;
			Input.keyDown = KeyCode.None;
			if (nextScene != null) load();
		}

		// calls a script's message, Start first if it has not started yet
		public static void Call (MonoBehaviour b, string methodName, object value) {
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.started) {
				b.started = true;
				invoke(b, "Start", null);
			}
			if (methodName != null) invoke(b, methodName, value);
		}

		internal static void StartCoroutine (MonoBehaviour b, string methodName) {
			IEnumerator routine = (IEnumerator)invoke(b, methodName, null);
			if (routine.MoveNext()) coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(b, routine));
		}

		private static object invoke (MonoBehaviour b, string methodName, object value) {
			MethodInfo method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			object[] parameters = method.GetParameters().Length == 0 ? null : new object[] { value };
			return method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, parameters, null);
		}

		private static List<MonoBehaviour> activeScripts () {
			List<MonoBehaviour> active = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is MonoBehaviour b) active.Add(b);
				}
			}
			return active;
		}

		private static void load () {
			string scene = nextScene;
			AsyncOperation operation = nextSceneLoad;
			nextScene = null;
			nextSceneLoad = null;
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			coroutines.Clear();
			scenes[scene]();
			Application.loadedLevelName = scene;
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					// Wakes inactive objects too, unlike Unity, which waits until they are active.
					if (c is MonoBehaviour b) invoke(b, "Awake", null);
				}
			}
			if (operation != null) operation.isDone = true;
		}
	}
}
