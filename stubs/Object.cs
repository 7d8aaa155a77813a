// Stand-in for the Unity engine (not Unity): objects, components and transforms, with only the
// members that the game's code calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		private string ownName;

		public string name {
			// Setting name on a component stores it where this getter never reads it; in Unity,
			// setting a component's name renames its GameObject.
			get { return this is Component c ? c.gameObject.name : ownName; }
			set { ownName = value; }
		}

		/// <summary>
		/// The original is cast to GameObject, so passing a component throws InvalidCastException
		/// here, whereas Unity clones the component's GameObject and returns the copy's component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			var go = (GameObject)(Object)original;
			return Instantiate(original, go.transform.position, go.transform.rotation);
		}

		/// <summary>
		/// Copies the GameObject with its children and components into the scene and wakes it at once.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject copy = ((GameObject)(Object)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return (T)(Object)copy;
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			Engine.Destroy(obj, Time.time + t);
		}

		public static T FindObjectOfType<T>() where T : Object {
			return Engine.Live().OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Unity's null rule: a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return obj != null;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes, and no OnEnable or OnDisable runs, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Inactive children are searched too, unlike Unity's default, which skips inactive
		/// objects.
		/// </summary>
		public T GetComponentInChildren<T>() {
			T own = GetComponent<T>();
			return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public static GameObject Find(string name) {
			return Engine.scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value) {
			foreach(var component in components.ToList()) {
				Engine.Call(component, methodName, value);
			}
		}

		internal GameObject Copy(Transform parent) {
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			foreach(var component in components.Where(c => !(c is Transform))) {
				var clone = component.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach(var child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		internal bool awake, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		internal Component Copy() {
			// MemberwiseClone is shallow, so fields that point at objects inside the copied
			// hierarchy still point at the originals, while Unity remaps them to the clones.
			var copy = (Component)MemberwiseClone();
			copy.awake = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	/// <summary>
	/// Children follow their parent's position; rotation is kept in world space only.
	/// </summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keep = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = keep;
			}
		}

		public Transform Find(string name) {
			return children.FirstOrDefault(c => c.name == name);
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}
}
