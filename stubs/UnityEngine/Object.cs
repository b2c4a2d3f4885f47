// Stand-in for the engine's object model (Object, GameObject, Component, MonoBehaviour, Transform):
// only the members that src/ calls, working on the stand-in's scene list in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Object
	{
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool Alive => !destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.Alive;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Engine.Instantiate(original, position, rotation);
		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.Root.keep = true;
		}
		public static Object FindObjectOfType(Type type) => Engine.Find(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.Find(type).ToArray();
			var result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, isPrefab, keep;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal bool Live => Alive && activeSelf && !isPrefab;
		internal GameObject Root => transform.parent ? transform.parent.gameObject.Root : this;
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (var child in transform.children.ToArray())
				foreach (var go in child.gameObject.Tree()) yield return go;
		}

		public bool active
		{
			get => activeSelf;
			set
			{
				if (activeSelf == value) return;
				activeSelf = value;
				if (value) Engine.AwakeObject(this); else Engine.StopCoroutines(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			var tree = Tree().ToList();
			foreach (var go in tree)
			{
				go.activeSelf = state;
				if (!state) Engine.StopCoroutines(go);
			}
			if (state) foreach (var go in tree) Engine.AwakeObject(go);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) => AddComponent(Engine.TypeNamed(className));
		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!GetComponent(req.m_Type0)) AddComponent(req.m_Type0);
			var component = (Component)Activator.CreateInstance(type);
			component.owner = this;
			components.Add(component);
			Engine.AwakeObject(this);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => c.Alive && type.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
		/// <summary>
		/// A child whose own flag is on still counts here when its parent is off. Unity, without
		/// includeInactive, skips every object that is not active in the hierarchy.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type) =>
			Tree().Where(go => go.activeSelf).SelectMany(go => go.components)
				.Where(c => c.Alive && type.IsInstanceOfType(c)).ToArray();

		public bool CompareTag(string tag) => this.tag == tag;

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Engine.Send(new[] { this }, methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Engine.Send(Upwards(), methodName, value, options);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Engine.Send(Tree().ToList(), methodName, value, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		IList<GameObject> Upwards()
		{
			var list = new List<GameObject>();
			for (var t = transform; t; t = t.parent) list.Add(t.gameObject);
			return list;
		}

		/// <summary>
		/// Only an exact name of an object whose own flag is on matches here. Unity also accepts a
		/// path with '/' separators and requires the object to be active in the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(go => go.activeSelf && go.name == name);
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.Scene().Where(go => go.activeSelf && go.tag == tag).ToArray();

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag { get => owner.tag; set => owner.tag = value; }
		public override string name { get => owner.name; set => owner.name = value; }
		internal override bool Alive => !destroyed && owner != null && !owner.destroyed;

		// Called on a copy made by Instantiate, after its fields are copied.
		internal virtual void AfterCopy() { }

		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
		public Component GetComponentInChildren(Type type) => owner.GetComponentInChildren(type);
		public Component[] GetComponentsInChildren(Type type) => owner.GetComponentsInChildren(type);
		public bool CompareTag(string tag) => owner.CompareTag(tag);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			owner.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			owner.SendMessageUpwards(methodName, value, options);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => owner.SendMessageUpwards(methodName, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			owner.BroadcastMessage(methodName, value, options);

		public Renderer renderer => owner.renderer;
		public Rigidbody rigidbody => owner.rigidbody;
		public Collider collider => owner.collider;
		public Camera camera => owner.camera;
		public Animation animation => owner.animation;
		public AudioSource audio => owner.audio;
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so changing it calls nothing, unlike Unity, where enabling
		/// or disabling a MonoBehaviour calls its OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Engine.Output(message?.ToString() ?? "Null");
	}

	public sealed class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }

		public Vector3 position
		{
			get => parentTransform ? parentTransform.position + parentTransform.rotation * localPos : localPos;
			set => localPos = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value;
		}

		public Quaternion rotation
		{
			get => parentTransform ? parentTransform.rotation * localRot : localRot;
			set => localRot = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value;
		}

		// Setting the parent keeps the world position and rotation, as the engine does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		/// <summary>
		/// Read-only here, unlike Unity's Transform.eulerAngles, which can also be set.
		/// </summary>
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
	}
}
