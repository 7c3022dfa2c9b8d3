// Stand-in for the Unity engine, written from what src/ calls: bodies, colliders, the animator and the visible parts.
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 halfSize => Vector3.zero;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 halfSize => size / 2;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override Vector3 halfSize => new Vector3(radius, radius, radius);
	}

	public struct AnimatorStateInfo {
		internal string tag;
		public bool IsTag(string tag) => this.tag == tag;
	}

	// The animator controller asset is not written: AddTriggerState stands in for the one state that a trigger plays.
	public class Animator : Behaviour {
		readonly Dictionary<int, float> values = new Dictionary<int, float>();
		readonly Dictionary<int, (string tag, float length)> triggerStates = new Dictionary<int, (string, float)>();
		string stateTag = "";
		float stateEnd;

		/// <summary>
		/// Backed by string.GetHashCode, which .NET randomizes per process, so ids differ between
		/// runs; Unity's StringToHash is stable.
		/// </summary>
		public static int StringToHash(string name) => name.GetHashCode();
		public void SetFloat(int id, float value) => values[id] = value;
		public void SetBool(int id, bool value) => values[id] = value ? 1 : 0;
		public float GetFloat(string name) => values.GetValueOrDefault(StringToHash(name));

		public void AddTriggerState(string trigger, string tag, float length) {
			triggerStates[StringToHash(trigger)] = (tag, length);
		}

		public void SetTrigger(int id) {
			if(triggerStates.TryGetValue(id, out var state)) {
				stateTag = state.tag;
				stateEnd = Time.time + state.length;
			}
		}

		/// <summary>
		/// The layer argument is ignored here; Unity reports the state of the given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
			new AnimatorStateInfo { tag = Time.time < stateEnd ? stateTag : "" };
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Material : Object { }

	public class MeshRenderer : Component {
		public Material material;
	}

	public class TextMesh : Component {
		public string text;
	}

	namespace UI {
		public class Text : Behaviour {
			public string text;
		}
	}
}
