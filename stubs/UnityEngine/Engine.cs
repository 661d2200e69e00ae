// Stand-in for the Unity engine: the frame loop and the script messages.
// Not Unity's API: the player calls step() once a frame with that frame's input, and tests call reset().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroy_queue = new List<Object>();
		internal static double clock;
		internal static int frame;
		static bool building;
		static GameObject mouse_target;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/** Every line printed since the last reset: what was seen and heard */
		public static List<string> log = new List<string>();

		public static void print(string line) {
			line = string.Format("[{0,6:0.00}] {1}", clock, line);
			log.Add(line);
			Console.WriteLine(line);
		}

		/** Builds a scene: no messages until it is all there, then Awake and OnEnable for what is active */
		public static void build(Action scene) {
			building = true;
			try {
				scene();
			} finally {
				building = false;
			}
			refresh(objects.Where(go => go.transform.parent == null).SelectMany(go => go.transform.tree()).ToList());
		}

		/** Destroys every object and starts time again */
		public static void reset() {
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroy_queue.Clear();
			log.Clear();
			clock = 0;
			frame = 0;
			mouse_target = null;
			Input.set(Vector3.zero, false, false, null, new Touch[0]);
			AudioListener.volume = 1;
			Application.quit_requested = false;
			PlayerPrefs.Save();
			PlayerPrefs.forget();
		}

		public static GameObject find(string name, bool includeInactive) {
			if (!name.StartsWith("/")) {
				return objects.FirstOrDefault(go => go.name == name && (includeInactive || go.activeInHierarchy));
			}
			GameObject found = null;
			foreach (string part in name.Substring(1).Split('/')) {
				IEnumerable<GameObject> candidates = found == null
					? objects.Where(go => go.transform.parent == null)
					: found.transform.children.Select(child => child.gameObject);
				found = candidates.FirstOrDefault(go => go.name == part && (includeInactive || go.activeInHierarchy));
				if (found == null) return null;
			}
			return found;
		}

		/** One frame: mouse messages, Start, Update, coroutines, LateUpdate, end-of-frame coroutines, destroys */
		public static void step(Vector3 mouse, bool down = false, bool up = false, KeyCode? key = null, Touch[] touches = null) {
			frame++;
			Input.set(mouse, down, up, key, touches ?? new Touch[0]);
			if (down) {
				Collider2D hit = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(mouse)).FirstOrDefault();
				mouse_target = hit == null ? null : hit.gameObject;
				send_all(mouse_target, "OnMouseDown");
			}
			if (up) {
				send_all(mouse_target, "OnMouseUp");
				mouse_target = null;
			}
			bool any_started = true;
			while (any_started) {
				any_started = false;
				foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
					if (behaviour.started || !behaviour.is_on) continue;
					behaviour.started = any_started = true;
					send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (behaviour.started && behaviour.is_on) send(behaviour, "Update");
			}
			resume(false);
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (behaviour.started && behaviour.is_on) send(behaviour, "LateUpdate");
			}
			resume(true);
			foreach (Object obj in destroy_queue.ToArray()) destroy_now(obj);
			destroy_queue.Clear();
			clock += Time.deltaTime;
		}

		static void destroy_now(Object obj) {
			GameObject go = obj as GameObject;
			if (go == null) {
				Component component = (Component)obj;
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				if (component is MonoBehaviour) forget((MonoBehaviour)component);
				return;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject gone in go.transform.tree()) {
				gone.destroyed = true;
				objects.Remove(gone);
				foreach (MonoBehaviour behaviour in gone.components.OfType<MonoBehaviour>()) forget(behaviour);
			}
		}

		static void forget(MonoBehaviour behaviour) {
			behaviours.Remove(behaviour);
			stop_coroutines(behaviour);
		}

		/** After an activation change: Awake on first activation, OnEnable and OnDisable on every change */
		internal static void refresh(List<GameObject> tree) {
			foreach (GameObject go in tree) {
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray()) sync(behaviour);
			}
		}

		internal static void sync(MonoBehaviour behaviour) {
			if (building || behaviour.is_destroyed) return;
			GameObject go = behaviour.gameObject;
			if (go.activeInHierarchy && !behaviour.awoken) {
				behaviour.awoken = true;
				send(behaviour, "Awake");
			}
			bool on = go.activeInHierarchy && behaviour.enabled;
			if (on && !behaviour.is_on) {
				behaviour.is_on = true;
				send(behaviour, "OnEnable");
			} else if (!on && behaviour.is_on) {
				behaviour.is_on = false;
				send(behaviour, "OnDisable");
			}
			if (!go.activeInHierarchy) stop_coroutines(behaviour);
		}

		/** The most derived declaration of the method, whatever its access */
		static MethodInfo method(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			}
			methods[key] = found;
			return found;
		}

		internal static bool send(MonoBehaviour behaviour, string name, object value = null) {
			MethodInfo found = method(behaviour.GetType(), name);
			if (found == null) return false;
			try {
				ParameterInfo[] parameters = found.GetParameters();
				found.Invoke(behaviour, parameters.Length == 0 ? null : new object[] { value == null ? null : Convert.ChangeType(value, parameters[0].ParameterType) });
			} catch (TargetInvocationException e) {
				report(e.InnerException);
			}
			return true;
		}

		static void send_all(GameObject go, string name) {
			if (go == null) return;
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (behaviour.is_on) send(behaviour, name);
			}
		}

		static void report(Exception e) {
			print(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
		}

		internal static Coroutine start_coroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject.activeInHierarchy) {
				print("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine();
			coroutine.owner = owner;
			coroutine.routine = routine;
			coroutines.Add(coroutine);
			advance(coroutine);
			return coroutine;
		}

		internal static void stop_coroutines(MonoBehaviour owner) {
			foreach (Coroutine coroutine in coroutines) {
				if (coroutine.owner == owner) coroutine.done = true;
			}
		}

		static void advance(Coroutine coroutine) {
			try {
				if (!coroutine.routine.MoveNext()) coroutine.done = true;
			} catch (Exception e) {
				report(e);
				coroutine.done = true;
			}
			if (coroutine.done) return;
			coroutine.waiting = coroutine.routine.Current;
			coroutine.yield_frame = frame;
			WaitForSeconds wait = coroutine.waiting as WaitForSeconds;
			coroutine.resume_at = clock + (wait == null ? 0 : wait.seconds) - 1e-6;
		}

		/** Resumes the coroutines whose wait is over: end-of-frame ones, or the others */
		static void resume(bool end_of_frame) {
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.done || (coroutine.waiting is WaitForEndOfFrame) != end_of_frame) continue;
				if (end_of_frame || (coroutine.yield_frame < frame && clock >= coroutine.resume_at)) advance(coroutine);
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
		}
	}
}
