// Stand-in for the Unity engine's object model (Unity is not available here): objects that compare
// equal to null once destroyed, game objects with components found by class name, messages sent by
// method name, transforms with parents and children, and behaviours with coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get => _name; set => _name = value ?? ""; }

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;

		/// <summary>Clones a game object (or a component's game object) with its components and
		/// children; references inside the copy point at the copy.</summary>
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			return Engine.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>Removed at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.QueueDestroy(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		string _tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			Attach(new Transform());
		}


		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get => _tag; set => _tag = value; }
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component AddComponent(string className)
		{
			Type type = Engine.FindComponentType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no component class named " + className);
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string className)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == className) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }

		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public Light light => GetComponent<Light>();

		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string className) => go.GetComponent(className);
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();

		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

		/// <summary>Copies this engine component's state from the original of a clone.</summary>
		internal virtual void CopyFrom(Component original, Func<object, object> remap) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal override void CopyFrom(Component original, Func<object, object> remap) => enabled = ((Behaviour)original).enabled;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		/// <summary>Runs the routine up to its first yield now; the engine resumes it once a frame,
		/// or once its WaitForSeconds has passed.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component, IEnumerable
	{
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		/// <summary>Moves this transform under another one, keeping its world place or, with
		/// worldPositionStays false, its local values.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (worldPositionStays) parent = p;
			else SetParent(p);
		}

		internal void SetParent(Transform p)
		{
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
		}

		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }

		public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
		public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
		public Vector3 localScale { get => _localScale; set => _localScale = value; }
		/// <summary>
		/// Internal in this stub, while Unity's Transform.lossyScale is public.
		/// </summary>
		internal Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

		public Vector3 position
		{
			get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
			set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
			set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		/// <summary>
		/// Internal in this stub, while Unity's Transform.InverseTransformPoint is public.
		/// </summary>
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		/// <summary>Turns about the transform's own axes.</summary>
		public void Rotate(Vector3 eulerAngles) => _localRotation = _localRotation * Quaternion.Euler(eulerAngles);

		/// <summary>Finds a child by name, or by a path of names joined with '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) => Find(name);

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		internal override void CopyFrom(Component original, Func<object, object> remap)
		{
			var t = (Transform)original;
			_localPosition = t._localPosition;
			_localRotation = t._localRotation;
			_localScale = t._localScale;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
