// Stand-in for the Unity engine, written from what src/ calls: the frame loop, time, input, plain physics and scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	// The host's side of the engine: it steps frames of Time.fixedDeltaTime and holds every object of the scene.
	public static class Engine {
		public static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Starts again from an empty scene at time 0 with no input held.
		public static void Clear() {
			Objects.Clear();
			Physics.contacts.Clear();
			Time.time = 0;
			Input.axes.Clear();
			Input.buttons.Clear();
			SceneManager.pending = null;
		}

		public static void Run(float seconds) {
			for(int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++) {
				Step();
			}
		}

		public static void Step() {
			Time.time += Time.fixedDeltaTime;
			foreach(MonoBehaviour b in Behaviours()) {
				Send(b, "Start");
			}
			foreach(MonoBehaviour b in Behaviours()) {
				Send(b, "FixedUpdate");
			}
			Physics.Simulate();
			foreach(MonoBehaviour b in Behaviours()) {
				Send(b, "Update");
			}
			Input.buttons.Clear();
			SceneManager.LoadPending();
		}

		static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

		// Messages are found by name, private methods too; Start runs once before a behaviour's first other message.
		static void Send(MonoBehaviour b, string message, params object[] args) {
			if(!b.enabled || !b.gameObject.activeInHierarchy) {
				return;
			}
			if(!b.started) {
				b.started = true;
				Invoke(b, "Start");
			}
			if(message != "Start") {
				Invoke(b, message, args);
			}
		}

		static void Invoke(MonoBehaviour b, string message, params object[] args) {
			if(!messages.TryGetValue((b.GetType(), message), out MethodInfo method)) {
				method = messages[(b.GetType(), message)] = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void SendTrigger(Collider to, Collider other, bool enter) {
			foreach(MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
				if(enter) {
					Send(b, "OnTriggerEnter", other);
				}
				Send(b, "OnTriggerStay", other);
			}
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
	}

	// The host holds an axis at a value, or presses a button for the next frame.
	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetButtonDown(string name) => buttons.Contains(name);

		public static void SetAxis(string name, float value) {
			axes[name] = value;
		}

		public static void PressButton(string name) {
			buttons.Add(name);
		}
	}

	// Plain physics: bodies move by their velocity with gravity and rest on flat ground at y = 0; colliders are
	// axis-aligned boxes at their object's position that only raise trigger messages and answer casts.
	public static class Physics {
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Simulate() {
			float dt = Time.fixedDeltaTime;
			foreach(Rigidbody rb in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic)) {
				rb.velocity += gravity * dt;
				Vector3 p = rb.transform.position + rb.velocity * dt;
				if(p.y < 0) {
					p.y = 0;
					rb.velocity.y = Math.Max(rb.velocity.y, 0);
				}
				rb.transform.position = p;
			}

			Collider[] colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Length; i++) {
				for(int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if(a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a, b)) {
						now.Add((a, b));
					}
				}
			}
			var before = contacts;
			contacts = now;
			foreach((Collider a, Collider b) in now) {
				Engine.SendTrigger(a, b, !before.Contains((a, b)));
				Engine.SendTrigger(b, a, !before.Contains((a, b)));
			}
		}

		static Collider[] Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

		static bool Overlap(Collider a, Collider b) {
			Vector3 d = a.transform.position - b.transform.position, reach = a.halfSize + b.halfSize;
			return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction query) =>
			SphereCast(ray, 0, out _, maxDistance, layerMask, query);

		// The nearest collider in the mask that the ray, grown by the radius, meets within maxDistance; a collider
		// that the ray starts inside is passed over.
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction query) {
			hit = default;
			foreach(Collider c in Colliders()) {
				if((layerMask >> c.gameObject.layer & 1) == 0 || (c.isTrigger && query == QueryTriggerInteraction.Ignore)) {
					continue;
				}
				Vector3 center = c.transform.position, half = c.halfSize + new Vector3(radius, radius, radius);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for(int axis = 0; axis < 3; axis++) {
					float o = ray.origin[axis] - center[axis], d = ray.direction[axis];
					if(d == 0) {
						if(Math.Abs(o) >= half[axis]) {
							far = -1;
						}
						continue;
					}
					float t1 = (-half[axis] - o) / d, t2 = (half[axis] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if(near >= 0 && near <= far && near <= maxDistance && (hit.collider == null || near < hit.distance)) {
					hit = new RaycastHit { collider = c, distance = near };
				}
			}
			return hit.collider != null;
		}
	}

	public static class Application {
		public static event Action quitting;

		public static void Quit() {
			quitting?.Invoke();
		}
	}

	namespace SceneManagement {
		public struct Scene {
			public string name;
		}

		// A load takes effect at the end of the frame: the old scene's objects are gone, then the host fills the new one.
		public static class SceneManager {
			static Scene active;
			internal static string pending;
			public static event Action<Scene> sceneLoaded;
			public static Scene GetActiveScene() => active;

			public static void LoadScene(string name) {
				pending = name;
			}

			internal static void LoadPending() {
				if(pending != null) {
					Engine.Objects.Clear();
					active = new Scene { name = pending };
					pending = null;
					sceneLoaded?.Invoke(active);
				}
			}
		}
	}
}
