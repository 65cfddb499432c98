// Stand-in for the Unity player's core (Unity is not available here): it keeps the scene's objects,
// runs Awake, Start, Update, coroutines and OnGUI each frame, delivers messages by method name,
// clones and destroys objects, loads scenes from the host's table and applies the host's input.
// An exception in a script is printed and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	/// <summary>What the host feeds in for one frame. Positions are in screen pixels with the
	/// origin at the bottom left, as Input reports them; the GUI click has its origin top left.</summary>
	public sealed class FrameInput
	{
		public Touch[] touches = new Touch[0];
		public Vector2? guiClick;
		public bool mouseDown;
		public Vector3? mousePosition;
		public string typed;
		public List<KeyCode> keys = new List<KeyCode>();
	}

	public static class Engine
	{
		/// <summary>Scene builders by name, filled by the host; Application.LoadLevel uses them.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>Input for the coming frames: entry 0 is the next frame's.</summary>
		public static readonly List<FrameInput> input = new List<FrameInput>();
		public static string loadedLevel = "";
		public static bool quitRequested;
		public static int frameCount;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static bool loading, buildingPrefab;
		static string pendingLevel;
		internal static FrameInput current = new FrameInput();

		/// <summary>The input of the frame that many frames ahead, made if need be.</summary>
		public static FrameInput Next(int ahead)
		{
			while (input.Count <= ahead) input.Add(new FrameInput());
			return input[ahead];
		}

		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

		internal static void Register(GameObject go)
		{
			go.prefab = buildingPrefab;
			if (!buildingPrefab) objects.Add(go);
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.go.prefab) return;
			behaviours.Add(mb);
			if (!loading) Awake(mb);
		}

		/// <summary>Builds a prefab: its objects stay out of the scene and wake only when cloned.</summary>
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			bool was = buildingPrefab;
			buildingPrefab = true;
			try { GameObject go = build(); Resources.prefabs[path] = go; return go; }
			finally { buildingPrefab = was; }
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>A component class by its name, from the assemblies loaded beside the engine.</summary>
		internal static Type FindComponentType(string name)
		{
			if (types.TryGetValue(name, out Type found)) return found;
			var context = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Engine).Assembly);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(a) != context) continue;
				Type t;
				try { t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)); }
				catch (ReflectionTypeLoadException) { continue; }
				if (t != null) return types[name] = t;
			}
			return null;
		}

		// ---- lifecycle ----

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.started) return;
			mb.started = true;
			Call(mb, "Start");
		}

		static bool Alive(MonoBehaviour mb) => !mb.destroyed && !mb.go.destroyed;

		/// <summary>A script's methods of that name, public or not, its own class's first.</summary>
		static IEnumerable<MethodInfo> Methods(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name) yield return m;
		}

		static MethodInfo FindMethod(Type type, string name, Func<MethodInfo, bool> accept) => Methods(type, name).FirstOrDefault(accept);

		static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, x => x.GetParameters().Length == 0);
			if (m == null) return;
			object result = Invoke(mb, m, null);
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, mb.GetType().Name + "." + m.Name); }
			catch (ArgumentException e) { Report(e, mb.GetType().Name + "." + m.Name); }
			return null;
		}

		/// <summary>Prints a script's exception as Unity's console would, and the frame goes on.</summary>
		internal static void Report(Exception e, string where)
		{
			System.Diagnostics.StackFrame frame = new System.Diagnostics.StackTrace(e, false).GetFrames()?.FirstOrDefault(f =>
				f.GetMethod()?.DeclaringType is Type t && t.Assembly != typeof(Engine).Assembly && !(t.Namespace ?? "").StartsWith("System") && !t.Name.StartsWith("ThrowHelper"));
			string at = frame == null ? where : frame.GetMethod().DeclaringType.Name + "." + frame.GetMethod().Name;
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " (at " + at + ")");
		}

		// ---- messages ----

		internal static void Send(GameObject go, string method, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				List<MethodInfo> named = Methods(mb.GetType(), method).ToList();
				if (named.Count == 0) continue;
				MethodInfo withValue = hasValue ? named.FirstOrDefault(m => m.GetParameters().Length == 1 && Fits(m.GetParameters()[0].ParameterType, value)) : null;
				MethodInfo plain = named.FirstOrDefault(m => m.GetParameters().Length == 0);
				received = true;
				if (withValue != null) Invoke(mb, withValue, new[] { Convert(value, withValue.GetParameters()[0].ParameterType) });
				else if (plain != null) Invoke(mb, plain, null);
				else Debug.LogError("Failed to call function " + method + " of class " + mb.GetType().Name + ": the arguments do not fit");
			}
			if (!received) Console.WriteLine("SendMessage " + method + " has no receiver!");
		}

		static bool Fits(Type t, object v) =>
			v == null ? !t.IsValueType : t.IsInstanceOfType(v) || (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t) && t != typeof(string));

		static object Convert(object v, Type t) => v == null || t.IsInstanceOfType(v) ? v : System.Convert.ChangeType(v, t);

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; Report(e, co.owner.GetType().Name); return; }
			co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : Time.now;
		}

		// ---- cloning and destroying ----

		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy;
			try { copy = CloneTree(source, null, map, pairs); }
			finally { loading = wasLoading; }
			copy.name = source.name + "(Clone)";
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			Func<object, object> remap = v => Remap(v, map);
			foreach (var (from, to) in pairs)
			{
				if (from is MonoBehaviour) CopyFields(from, to, remap);
				else to.CopyFrom(from, remap);
			}
			if (!loading && !buildingPrefab)
				foreach (var (_, to) in pairs)
					if (to is MonoBehaviour mb) Awake(mb);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var dst = new GameObject(src.name) { tag = src.tag };
			map[src] = dst;
			dst.transform.SetParent(parent);
			map[src.transform] = dst.transform;
			pairs.Add((src.transform, dst.transform));
			foreach (Component c in src.components.Skip(1))
			{
				if (c.destroyed) continue;
				Component n = dst.AddComponent(c.GetType());
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.children.ToArray())
				if (!child.go.destroyed) CloneTree(child.go, dst.transform, map, pairs);
			return dst;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
			{
				var copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return v;
		}

		/// <summary>Copies the fields that the engine would save with a script: public ones, not
		/// [NonSerialized] ones.</summary>
		static void CopyFields(Component from, Component to, Func<object, object> remap)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
						f.SetValue(to, remap(f.GetValue(from)));
			((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		internal static void QueueDestroy(Object o)
		{
			if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.SetParent(null);
				go.destroyed = true;
				objects.Remove(go);
			}
			else
			{
				var c = (Component)o;
				c.destroyed = true;
				c.go.components.Remove(c);
			}
		}

		// ---- frames and scenes ----

		/// <summary>Loads a scene at once: the old scene's objects are gone, the builder makes the new
		/// ones, then every new script wakes.</summary>
		public static void LoadLevel(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("no scene named " + name + " in the host's table");
				return;
			}
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Time.levelStart = Time.now;
			loadedLevel = name;
			GUI.drawn.Clear();
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Alive(mb)) Awake(mb);
		}

		internal static void RequestLevel(string name) => pendingLevel = name;

		/// <summary>Runs one frame: input, clocks, Start and Update, coroutines, OnGUI, then the
		/// destroys and the scene change asked for during the frame.</summary>
		public static void Frame()
		{
			current = Next(0);
			input.RemoveAt(0);
			Input.Apply(current);
			Time.Tick();
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!Alive(mb) || !mb.enabled) continue;
				EnsureStarted(mb);
				if (Alive(mb) && mb.enabled) Call(mb, "Update");
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!Alive(co.owner)) { co.done = true; continue; }
				if (Time.now >= co.resumeAt - 1e-9) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			GUI.BeginFrame(current);
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!Alive(mb) || !mb.enabled) continue;
				if (FindMethod(mb.GetType(), "OnGUI", m => m.GetParameters().Length == 0) == null) continue;
				EnsureStarted(mb);
				GUI.BeginCall();
				if (Alive(mb)) Call(mb, "OnGUI");
			}
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			behaviours.RemoveAll(b => b.destroyed || b.go.destroyed);
			frameCount++;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}
	}
}
