// Stand-in for Unity 3.x's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject, Transform). Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
		public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		/// <summary>Unity 3.x: each object has its own flag; a parent's flag does not hide its children.</summary>
		public bool active = true;
		internal bool keep, prefab, dying;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.Register(this);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			Engine.Awake(c);
			return c;
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in Tree()) g.active = state;
		}

		public static GameObject Find(string name) => Engine.Find(name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public GUIText guiText => gameObject.guiText;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class ScriptableObject : Object { }

	public enum Space { World, Self }

	/// <summary>Plain hierarchy: a child's world position is its parent's plus its local offset.</summary>
	public sealed class Transform : Component, IEnumerable
	{
		Vector3 local;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 localPosition { get => local; set => local = value; }
		public Vector3 position
		{
			get => up == null ? local : up.position + local;
			set => local = up == null ? value : value - up.position;
		}
		public Transform parent
		{
			get => up;
			set
			{
				Vector3 world = position;
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
				position = world;
				if (value != null && value.gameObject.prefab) Engine.MakePrefab(gameObject);
			}
		}
		public Transform root => up == null ? this : up.root;

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
		public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
		/// <summary>The Unity 3.x overload: the angle is in radians, around an axis through the object.</summary>
		public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
