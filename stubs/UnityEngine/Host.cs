// Stands in for the engine (UnityEngine): the host's part. It keeps the scene's objects, runs
// frames of 0.02 s and loads the scenes that the example builds. Messages are found by name,
// whatever their access, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Host {

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		internal static string pendingLevel;
		internal static int frameCount;

		public static void addScene(string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// Drops every object of the current scene and builds the named one.
		/// </summary>
		public static void loadLevel(string name) {
			foreach(var o in objects)
				markDestroyed(o);
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			contacts.Clear();
			pendingLevel = null;
			Application.loadedLevelName = name;
			scenes[name]();
		}

		public static void run(float seconds) {
			for(int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
				frame();
		}

		/// <summary>
		/// One frame: Awake and Start where due, FixedUpdate, the physics step, Update, coroutines,
		/// OnPostRender on cameras, then the destroys and a level load that this frame asked for.
		/// </summary>
		public static void frame() {
			frameCount++;
			List<MonoBehaviour> waiting;
			while((waiting = findAll<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0) {
				foreach(var b in waiting) {
					wake(b);
					b.started = true;
					if(send(b, "Start") is IEnumerator routine)
						startCoroutine(b, routine);
				}
			}
			foreach(var b in running())
				send(b, "FixedUpdate");
			physicsStep();
			foreach(var b in running())
				send(b, "Update");
			foreach(var c in coroutines.ToList()) {
				if(!c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if(frameCount >= c.resumeFrame && Time.time >= c.resumeTime - 0.0001f)
					step(c);
			}
			foreach(var b in running().Where(b => b.GetComponent<Camera>() != null))
				send(b, "OnPostRender");
			foreach(var d in destroys.Where(d => d.Value <= Time.time + 0.0001f).ToList()) {
				destroys.Remove(d.Key);
				markDestroyed(d.Key);
			}
			objects.RemoveAll(o => o.destroyed);
			Input.down = Input.up = false;
			if(pendingLevel != null)
				loadLevel(pendingLevel);
		}

		public static T find<T>() {
			return findAll<T>().FirstOrDefault();
		}

		/// <summary>
		/// The components of type T on objects active in the hierarchy.
		/// </summary>
		public static List<T> findAll<T>() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
		}

		static IEnumerable<MonoBehaviour> running() {
			return findAll<MonoBehaviour>().Where(b => b.started);
		}

		internal static void wake(MonoBehaviour b) {
			if(!b.awoken && b.gameObject.activeInHierarchy) {
				b.awoken = true;
				send(b, "Awake");
			}
		}

		static object send(MonoBehaviour b, string message, params object[] args) {
			var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
			                                   null, args.Select(a => a.GetType()).ToArray(), null);
			if(method == null || !b.gameObject.activeInHierarchy)
				return null;
			try {
				return method.Invoke(b, args);
			} catch(TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			step(c);
			return c;
		}

		/// <summary>
		/// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its seconds.
		/// </summary>
		static void step(Coroutine c) {
			if(!c.routine.MoveNext()) {
				coroutines.Remove(c);
				return;
			}
			c.resumeFrame = frameCount + 1;
			c.resumeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter2D to both objects of a pair that starts to
		/// overlap where either is a trigger, else OnCollisionEnter2D and then OnCollisionStay2D on
		/// each later step. A pair counts only where one side has a Rigidbody2D.
		/// </summary>
		static void physicsStep() {
			foreach(var body in findAll<Rigidbody2D>())
				body.step(Time.deltaTime);
			var colliders = findAll<Collider2D>();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < colliders.Count; i++) {
				for(int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if(a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
						continue;
					if(!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.bounds.Intersects(b.bounds))
						continue;
					now.Add((a, b));
					bool wasTouching = contacts.Contains((a, b));
					if(a.isTrigger || b.isTrigger) {
						if(!wasTouching) {
							sendAll(a.gameObject, "OnTriggerEnter2D", b);
							sendAll(b.gameObject, "OnTriggerEnter2D", a);
						}
					} else {
						string message = wasTouching ? "OnCollisionStay2D" : "OnCollisionEnter2D";
						sendAll(a.gameObject, message, new Collision2D { collider = b });
						sendAll(b.gameObject, message, new Collision2D { collider = a });
					}
				}
			}
			contacts = now;
		}

		static void sendAll(GameObject o, string message, object arg) {
			foreach(var b in o.GetComponents<MonoBehaviour>().Where(b => b.started))
				send(b, message, arg);
		}

		internal static void destroyAt(GameObject o, float time) {
			if(!destroys.TryGetValue(o, out var at) || at > time)
				destroys[o] = time;
		}

		static void markDestroyed(GameObject o) {
			o.destroyed = true;
			foreach(var c in o.components)
				c.destroyed = true;
			foreach(var child in o.transform.children)
				markDestroyed(child.gameObject);
		}
	}
}
