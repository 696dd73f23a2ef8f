// Stands in for the Unity engine: time, input, levels, resources and the frame that runs the
// scripts; the host registers levels and prefabs, sets the keys and the mouse and runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Time {
		public static float time, fixedDeltaTime = 0.02f, timeScale = 1f;
	}

	public enum KeyCode {
		Space,
		Mouse0
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), heldLastFrame = new HashSet<KeyCode> ();
		public static Vector3 mousePosition;

		public static void SetKey (KeyCode key, bool down) {
			if (down)
				held.Add (key);
			else
				held.Remove (key);
		}

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return held.Contains (key) && !heldLastFrame.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return !held.Contains (key) && heldLastFrame.Contains (key);
		}

		internal static void RollOver () {
			heldLastFrame = new HashSet<KeyCode> (held);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Resources {
		static Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();

		public static void Add (string path, Object prefab) {
			prefabs [path] = prefab;
		}

		public static Object Load (string path) {
			return prefabs.GetValueOrDefault (path);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static Dictionary<int, Action> levels = new Dictionary<int, Action> ();
		public static int loadedLevel = -1, targetFrameRate = 50;
		static int pendingLevel = -1;
		static float fixedTimeOwed;

		public static void LoadLevel (int index) {
			pendingLevel = index;
		}

		/// <summary>
		/// One frame: a pending level replaces the scene, Start runs once for each behaviour, then
		/// FixedUpdate once for each fixed step of scaled time due, then Update; last the keys roll
		/// over.
		/// </summary>
		public static void RunFrame () {
			if (pendingLevel >= 0) {
				GameObject.scene.Clear ();
				loadedLevel = pendingLevel;
				pendingLevel = -1;
				levels [loadedLevel] ();
			}
			Run ("Start", false);
			for (fixedTimeOwed += Time.timeScale / targetFrameRate; fixedTimeOwed >= Time.fixedDeltaTime; fixedTimeOwed -= Time.fixedDeltaTime) {
				Time.time += Time.fixedDeltaTime;
				Run ("FixedUpdate", true);
			}
			Run ("Update", true);
			Input.RollOver ();
		}

		static void Run (string method, bool started) {
			foreach (GameObject o in GameObject.scene.ToArray ())
				foreach (Component component in o.components.ToArray ())
					if (component is MonoBehaviour && component.started == started && GameObject.scene.Contains (o) && o.activeInHierarchy) {
						component.started = true;
						MethodInfo m = component.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (m != null)
							m.Invoke (component, null);
					}
		}
	}

	public class LineRenderer : Component {
		Vector3[] positions = new Vector3[0];

		public int positionCount {
			get { return positions.Length; }
		}

		public void SetVertexCount (int count) {
			Array.Resize (ref positions, count);
		}

		public void SetPosition (int index, Vector3 position) {
			positions [index] = position;
		}
	}
}
