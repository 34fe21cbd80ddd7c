// Stands in for the engine (UnityEngine): objects, components, transforms and behaviours, with
// only the members that the game's scripts, the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;
		internal bool destroyed;

		// The engine's null rule: a destroyed object equals null and tests false.
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if(aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Clones the whole hierarchy with its components and their fields; a field that refers
		/// into the original refers into the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var copy = clone((GameObject)original, null, map);
			copy.name = original.name + "(Clone)";
			// The rotation argument is ignored, unlike Unity, which gives the copy that rotation.
			copy.transform.position = position;
			foreach(var c in map.Values.OfType<Component>()) {
				for(var t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach(var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if(f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped))
							f.SetValue(c, mapped);
					}
				}
			}
			foreach(var b in map.Values.OfType<MonoBehaviour>())
				Host.wake(b);
			return copy;
		}

		static GameObject clone(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach(var c in original.components.Where(c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if(k is MonoBehaviour b)
					b.awoken = b.started = false;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach(var child in original.transform.children)
				clone(child.gameObject, copy.transform, map);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f) {
			// Only a GameObject can be destroyed here: a component fails the cast, whereas Unity
			// destroys just that component.
			Host.destroyAt((GameObject)obj, Time.time + t);
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = attach(new Transform());
			Host.objects.Add(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// Only the flag changes: Awake of a newly active object waits for the next frame,
			// whereas Unity runs Awake and OnEnable during SetActive.
			activeSelf = value;
		}

		T attach<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = attach(new T());
			if(c is MonoBehaviour b)
				Host.wake(b);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// Position only, no rotation: a child keeps its offset from its parent, so it follows it.
	/// </summary>
	public class Transform : Component, IEnumerable {

		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return _parent; }
			set {
				_parent?.children.Remove(this);
				// Keeps localPosition, so the world position moves with the new parent, whereas
				// Unity's parent setter keeps the world position.
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			// The parent's scale is not applied to the offset, unlike Unity.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public void Translate(Vector3 translation) {
			position = position + translation;
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}

	public class MonoBehaviour : Component {

		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Host.startCoroutine(this, routine);
		}
	}

	public class WaitForSeconds {

		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine {

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal float resumeTime;
	}
}
