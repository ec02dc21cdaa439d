// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Only what the game's scripts call; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool IsDestroyed { get { return destroyed; } }

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.IsDestroyed;
		}

		// A destroyed object compares equal to null and is false, as in Unity.
		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b))
				return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Destroy(obj, t);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.ActiveObjects().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		/// <summary>
		/// Any string can be stored as the tag here. Unity throws when the tag is not defined in
		/// the project's tag list. CompareTag is then only a plain string comparison.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get { return activeFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value)
				return;
			bool was = activeInHierarchy;
			activeFlag = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			// On an active object Awake and OnEnable run at once; on an inactive one, when it is activated.
			if (activeInHierarchy && component is MonoBehaviour behaviour)
				Engine.Wake(behaviour);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// Depth first, this object first, active objects only.
		public T[] GetComponentsInChildren<T>()
		{
			if (!activeInHierarchy)
				return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string methodName, object value = null)
		{
			Engine.SendMessage(this, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool IsDestroyed { get { return destroyed || gameObject.destroyed; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				if (this is MonoBehaviour behaviour && behaviour.awoken)
					Engine.SetEnabled(behaviour, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(routine); }

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		// Reparenting keeps the world position, rotation and scale, and wakes or sleeps the object as
		// its new parent is active or not.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position, scale = lossyScale;
				Quaternion worldRotation = rotation;
				bool was = gameObject.activeInHierarchy;
				SetParentRaw(value);
				position = worldPosition;
				rotation = worldRotation;
				localScale = value == null ? scale : new Vector3(scale.x / value.lossyScale.x, scale.y / value.lossyScale.y, scale.z / value.lossyScale.z);
				Engine.ActiveChanged(gameObject, was);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		internal N.Matrix4x4 World
		{
			get
			{
				N.Matrix4x4 local = N.Matrix4x4.CreateScale(localScale.Num) * N.Matrix4x4.CreateFromQuaternion(localRotation.Num) * N.Matrix4x4.CreateTranslation(localPosition.Num);
				return parentTransform == null ? local : local * parentTransform.World;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : new Vector3(World.Translation); }
			set
			{
				N.Matrix4x4 inverse;
				N.Matrix4x4.Invert(parentTransform == null ? N.Matrix4x4.Identity : parentTransform.World, out inverse);
				localPosition = new Vector3(N.Vector3.Transform(value.Num, inverse));
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		internal Vector3 lossyScale
		{
			get
			{
				if (parentTransform == null)
					return localScale;
				Vector3 p = parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero)
				rotation = Quaternion.LookRotation(direction);
		}

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		internal Vector3 TransformPoint(Vector3 point) { return new Vector3(N.Vector3.Transform(point.Num, World)); }

		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here; Unity throws
		/// its own UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Only direct children are searched for an exact name. Unity's Find also follows a
		/// slash-separated path down the hierarchy, which finds nothing here.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
