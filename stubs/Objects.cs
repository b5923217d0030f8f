// Stand-in for the Unity engine (UnityEngine): objects, their components and the scripts' base class.
// Not the engine: only what the game's scripts and the start call, with the behaviour they rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>Destroys a GameObject with its children, or removes a component; null does nothing.</summary>
		public static void Destroy(Object obj)
		{
			// Destruction is immediate here, whereas Unity defers it to the end of the frame; a
			// Transform is quietly kept, where Unity refuses it with an error.
			if (obj is GameObject gameObject)
				gameObject.DestroyTree();
			else if (obj is Component component && !(component is Transform) && component.gameObject.components.Remove(component))
				PlayerLoop.Forget(component);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (target is Component component)
				target = component.gameObject;
			((GameObject)target).kept = true;
		}

		static bool Alive(Object o) => (object)o != null && !o.destroyed;

		// As in Unity, a destroyed object compares equal to null and is false.
		public static bool operator ==(Object a, Object b) => Alive(a) ? (object)a == b : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is sent, here or when enabled changes.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			PlayerLoop.Moved(this, was);
		}

		public bool CompareTag(string tag) => this.tag == tag;
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
				PlayerLoop.Wake(component);
			return component;
		}

		/// <summary>Calls the named method, public or private, on each script of an active object.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A message no script receives is dropped silently, whereas Unity by default logs an
			// error.
			if (activeInHierarchy)
				foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
					PlayerLoop.Send(script, methodName, value);
		}

		/// <summary>
		/// Matches the whole name only; a path with slashes, which Unity follows through the
		/// hierarchy, finds nothing.
		/// </summary>
		public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		public static GameObject FindWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

		internal void DestroyTree()
		{
			if (destroyed)
				return;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyTree();
			transform.parent?.children.Remove(transform);
			destroyed = true;
			PlayerLoop.objects.Remove(this);
			foreach (Component component in components)
				PlayerLoop.Forget(component);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);

		public void StartCoroutine(string methodName)
		{
			if (PlayerLoop.Send(this, methodName) is IEnumerator routine)
				PlayerLoop.Resume(this, routine);
		}

		public void Invoke(string methodName, float time) => PlayerLoop.Schedule(this, null, methodName, time);

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		/// <summary>Keeps the world pose; refuses itself or a descendant and leaves the parent as it was.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				for (Transform t = value; t != null; t = t.parentTransform)
					if (t == this)
						return;
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				bool was = gameObject.activeInHierarchy;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = keptPosition;
				rotation = keptRotation;
				PlayerLoop.Moved(gameObject, was);
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		/// <summary>
		/// Only direct children by name; Unity's Transform.Find also follows a slash path.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) => position = position + rotation * translation;

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
