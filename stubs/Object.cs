// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Not Unity itself: a plain replacement that the host loop in
// Engine.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	static int made;
	/// <summary>Creation order: Start runs in it, and physics pairs are keyed by it.</summary>
	[NonSerialized] internal readonly int id = ++made;
	[NonSerialized] internal bool destroyed;
	string objectName;
	public virtual string name { get => objectName; set => objectName = value; }

	/// <summary>A destroyed object compares equal to null.</summary>
	public static bool operator ==(Object a, Object b) {
		bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
		return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) => !(a == b);
	public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
	public override int GetHashCode() => id;

	/// <summary>Destroyed at the end of the frame.</summary>
	public static void Destroy(Object obj) => Engine.Destroy(obj, false);
	public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, true);
	/// <summary>Copies a GameObject or a Component's GameObject with its children and components.</summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation);
}

public sealed class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	internal bool active = true, prefab;
	public string tag = "Untagged";
	public int layer;

	public GameObject(string name) {
		this.name = name;
		Attach(new Transform());
		Engine.objects.Add(this);
	}

	public Transform transform => (Transform) components[0];
	public bool activeSelf => active;
	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	internal bool inScene {
		get {
			Transform root = transform;
			while (root.parent != null) root = root.parent;
			return !destroyed && !root.gameObject.prefab;
		}
	}
	/// <summary>Active, in the scene and not part of a prefab: such an object gets the host's calls.</summary>
	internal bool Live => inScene && activeInHierarchy;

	/// <summary>
	/// Turning an object off sends no OnDisable to its behaviours here, unlike Unity, which calls
	/// OnDisable on them when the object leaves the active hierarchy; only the step from inactive
	/// to active reaches the host.
	/// </summary>
	public void SetActive(bool value) {
		bool was = activeInHierarchy;
		active = value;
		if (!was && activeInHierarchy) Engine.Enabled(this);
	}
	public bool CompareTag(string t) => tag == t;

	internal T Attach<T>(T c) where T : Component {
		c.owner = this;
		components.Add(c);
		if (c is MonoBehaviour b) Engine.behaviours.Add(b);
		return c;
	}
	public Component AddComponent(Type type) {
		var c = Attach((Component) Activator.CreateInstance(type));
		if (c is MonoBehaviour b && Live) Engine.Call(b, "OnEnable");
		return c;
	}
	public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));
	public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
	public T GetComponent<T>() where T : Component => (T) GetComponent(typeof(T));
	public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
	public Component[] GetComponentsInChildren(Type type) {
		var found = new List<Component>();
		Collect(this, type, found);
		return found.ToArray();
	}
	static void Collect(GameObject g, Type type, List<Component> found) {
		if (!g.activeInHierarchy) return;
		found.AddRange(g.components.Where(type.IsInstanceOfType));
		foreach (Transform child in g.transform) Collect(child.gameObject, type, found);
	}
	public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
}

public class Component : Object {
	[NonSerialized] internal GameObject owner;
	public GameObject gameObject => owner;
	public Transform transform => owner.transform;
	public override string name { get => owner.name; set => owner.name = value; }
	public bool CompareTag(string t) => owner.CompareTag(t);
	public Component GetComponent(Type type) => owner.GetComponent(type);
	public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
	public Component[] GetComponentsInChildren(Type type) => owner.GetComponentsInChildren(type);
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public AudioSource audio => GetComponent<AudioSource>();
	public GUIText guiText => GetComponent<GUIText>();
	public Animation animation => GetComponent<Animation>();
	public Renderer renderer => GetComponent<Renderer>();
	public Collider collider => GetComponent<Collider>();
}

public class Behaviour : Component {
	bool isEnabled = true;
	public bool enabled {
		get => isEnabled;
		// Setting enabled to false calls nothing here, unlike Unity, which calls OnDisable on a
		// behaviour as it is disabled.
		set {
			bool was = isEnabled;
			isEnabled = value;
			if (!was && value && this is MonoBehaviour b && owner.Live) Engine.Call(b, "OnEnable");
		}
	}
}

public class MonoBehaviour : Behaviour {
	[NonSerialized] internal bool started;
	/// <summary>
	/// Returns nothing in this stub, unlike Unity, whose StartCoroutine gives back a Coroutine
	/// handle that can be yielded on or stopped.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	public static void print(object message) => Debug.Log(message);
}

public class Transform : Component, IEnumerable {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	[NonSerialized] Transform parentTransform;
	[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

	public Vector3 position {
		get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
		set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
	}
	public Quaternion rotation {
		get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
		set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
	}
	public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

	/// <summary>Setting the parent keeps the world pose.</summary>
	public Transform parent {
		get => parentTransform;
		set {
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			SetParent(value);
			position = p;
			rotation = r;
			localScale = Divide(s, value == null ? Vector3.one : value.lossyScale);
		}
	}
	internal void SetParent(Transform value) {
		parentTransform?.children.Remove(this);
		parentTransform = value;
		value?.children.Add(this);
	}

	public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
	public Vector3 InverseTransformPoint(Vector3 p) => Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
	static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];
	/// <summary>
	/// Only a direct child whose name equals the whole string matches here, unlike Unity, where a
	/// name with slashes such as "a/b" is followed as a path down through descendants.
	/// </summary>
	public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
	public Transform FindChild(string childName) => Find(childName);
	public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
	public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
}
}
