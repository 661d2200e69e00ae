// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour.
// Not Unity itself: only the members the game's scripts and the player call, run by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string own_name;

		public virtual string name { get { return own_name; } set { own_name = value; } }

		internal virtual bool is_destroyed { get { return destroyed; } }

		/** Gone at the end of the frame */
		public static void Destroy(Object obj) {
			if (obj != null) Engine.destroy_queue.Add(obj);
		}

		/** One scene only: nothing to keep */
		public static void DontDestroyOnLoad(Object obj) {
		}

		/** A destroyed object equals null, as in Unity */
		public static bool operator ==(Object a, Object b) {
			bool a_null = ReferenceEquals(a, null) || a.is_destroyed;
			bool b_null = ReferenceEquals(b, null) || b.is_destroyed;
			if (a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return obj != null;
		}

		/// <summary>
		/// Gives only the name, where Unity's Object.ToString adds the type in brackets, as in
		/// "Sailor (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() {
			return name;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		bool active_self = true;
		internal List<Component> components = new List<Component>();
		readonly Transform own_transform;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			own_transform = new Transform();
			own_transform.game_object = this;
			components.Add(own_transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return own_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy {
			get { return active_self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == active_self) return;
			active_self = value;
			Engine.refresh(transform.tree());
		}

		public T AddComponent<T>() where T : Component {
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.game_object = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				Engine.behaviours.Add(behaviour);
				Engine.sync(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.Where(c => !c.is_destroyed).OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return transform.tree().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.Where(c => !c.is_destroyed).OfType<T>()).ToArray();
		}

		/** Active objects only: "/A/B" is a path from a root object, a bare name is searched everywhere */
		public static GameObject Find(string name) {
			return Engine.find(name, false);
		}

		/** Calls the method on every script of the object, with the value when it takes one */
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				received |= Engine.send(behaviour, methodName, value);
			}
			if (!received) Engine.print("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		internal GameObject game_object;

		public GameObject gameObject { get { return game_object; } }
		public Transform transform { get { return game_object.transform; } }
		public string tag { get { return game_object.tag; } set { game_object.tag = value; } }
		public override string name { get { return game_object.name; } set { game_object.name = value; } }
		internal override bool is_destroyed { get { return destroyed || game_object.destroyed; } }

		public T GetComponent<T>() {
			return game_object.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return game_object.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component {
		bool own_enabled = true;

		public bool enabled {
			get { return own_enabled; }
			set {
				own_enabled = value;
				if (this is MonoBehaviour) Engine.sync((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool is_on;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.start_coroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) {
			routine.done = true;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal int yield_frame;
		internal double resume_at;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}
}
