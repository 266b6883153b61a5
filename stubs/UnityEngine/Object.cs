// Stand-in for the Unity engine (UnityEngine.dll, Unity 4 API): objects, game objects, components and the
// transform hierarchy, with only the members that the game's scripts call. Unity itself does not run here.
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null;
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		/// <summary>
		/// Copies only this object's components, shallowly, without children or Awake, unlike
		/// Unity, which clones the whole hierarchy and wakes it at once.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.SetActive(source.activeSelf);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour b) b.started = false;
				clone.components.Add(copy);
			}
			return clone;
		}

		/// <summary>
		/// Takes effect at once and spares the children, unlike Unity, which destroys the hierarchy
		/// after the frame's updates.
		/// </summary>
		public static void Destroy (Object o) {
			o.destroyed = true;
			if (o is GameObject go) {
				foreach (Component c in go.components) c.destroyed = true;
				PlayerLoop.objects.Remove(go);
			}
		}

		public static T FindObjectOfType<T> () where T : Component {
			foreach (GameObject go in PlayerLoop.objects) {
				T found = go.GetComponent<T>();
				if (found != null && go.activeInHierarchy) return found;
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		private bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
		}

		// what the physics engine does when a collider enters a trigger: the message goes to each script of the object
		public void SendMessage (string methodName, object value) {
			// A script without the method is skipped silently, unlike Unity, which logs an error
			// when no script receives a message.
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour b) PlayerLoop.Call(b, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.GetComponent<Collider2D>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine (string methodName) {
			PlayerLoop.StartCoroutine(this, methodName);
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position {
			// Rotation is left out here, unlike Unity.
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
		}

		// moves by the given world distance; the rotation is left out, as no moving object here is turned
		public void Translate (Vector3 translation) {
			Vector3 scale = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
			localPosition = localPosition + new Vector3(translation.x / scale.x, translation.y / scale.y, translation.z / scale.z);
		}
	}
}
