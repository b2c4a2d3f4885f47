// Stand-in for the engine's player loop (not the engine): the scene list, Awake/Start and the frame's
// callbacks, messages, coroutines, Instantiate/Destroy and level loads. The members marked "host" are
// the few calls that the start (example/) and the tests make in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<Object> doomed = new List<Object>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static int? pendingLevel;
		internal static int loadedLevel, frameCount;
		internal static double gameTime, fixedTime;
		internal static float time, deltaTime, timeScale = 1, realtime;
		internal static Dictionary<string, float> held = new Dictionary<string, float>(), heldBefore = new Dictionary<string, float>();
		internal static Dictionary<string, int> layers = new Dictionary<string, int>();
		internal static string clicked;

		/// <summary>host: where print() and engine errors go.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>host: every engine error so far (each distinct one is also printed once).</summary>
		public static List<string> Errors = new List<string>();
		/// <summary>host: the screen's text lines drawn by the last frame's OnGUI.</summary>
		public static string ScreenText = "";
		/// <summary>host: set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>host: forget every object, scene, setting and time, as a new run of the player.</summary>
		public static void Reset()
		{
			objects = new List<GameObject>();
			routines.Clear(); doomed.Clear(); scenes.Clear(); layers.Clear(); Errors.Clear();
			Physics.Reset(); Gui.Reset();
			building = false; pendingLevel = null; loadedLevel = frameCount = 0;
			gameTime = fixedTime = 0; time = deltaTime = realtime = 0; timeScale = 1;
			held = new Dictionary<string, float>(); heldBefore = new Dictionary<string, float>();
			clicked = null; ScreenText = ""; QuitRequested = false;
		}

		/// <summary>host: a project setting, a named layer.</summary>
		public static void SetLayer(string name, int layer) => layers[name] = layer;
		/// <summary>host: the builder of scene i, run when level i loads.</summary>
		public static void RegisterScene(int index, Action builder) => scenes[index] = builder;
		/// <summary>host: load a level at once (the player's first scene).</summary>
		public static void LoadLevelNow(int index) { pendingLevel = index; FinishLevelLoad(); }
		/// <summary>host: make an object tree an asset: outside the scene, never updated, found or awoken.</summary>
		public static void MarkPrefab(GameObject prefab)
		{
			foreach (var go in prefab.Tree()) go.isPrefab = true;
		}
		/// <summary>host: the active root objects of the scene.</summary>
		public static IEnumerable<GameObject> Roots() => Scene().Where(go => go.activeSelf && !go.transform.parent);

		/// <summary>host: run one frame with these inputs held and, if given, the button with this caption clicked.</summary>
		public static void RunFrame(IDictionary<string, float> input = null, string click = null)
		{
			heldBefore = held;
			held = input == null ? new Dictionary<string, float>() : new Dictionary<string, float>(input);
			clicked = click;
			frameCount++;
			realtime += 0.02f;
			deltaTime = 0.02f * timeScale;
			gameTime += 0.02 * timeScale;
			time = (float)gameTime;

			foreach (var b in Behaviours())
				if (b.awoken && !b.started) { b.started = true; Invoke(b, "Start"); }

			while (fixedTime + 0.02 <= gameTime + 1e-7)
			{
				fixedTime += 0.02;
				time = (float)fixedTime;
				deltaTime = 0.02f;
				Call("FixedUpdate");
				Physics.Step();
			}
			time = (float)gameTime;
			deltaTime = 0.02f * timeScale;

			Call("Update");
			RunRoutines();
			Call("LateUpdate");
			Gui.BeginFrame();
			Call("OnGUI");
			ScreenText = Gui.EndFrame();

			FlushDestroys();
			if (pendingLevel != null) FinishLevelLoad();
		}

		internal static IEnumerable<GameObject> Scene() => objects.ToArray().Where(go => go.Alive && !go.isPrefab);

		internal static IEnumerable<Component> Find(Type type) =>
			Scene().Where(go => go.activeSelf).SelectMany(go => go.components.ToArray())
				.Where(c => c.Alive && type.IsInstanceOfType(c));

		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToArray().Where(go => go.Live).SelectMany(go => go.components.ToArray()).OfType<MonoBehaviour>()
				.Where(b => b.Alive && b.enabled && b.owner.Live);

		static void Call(string method)
		{
			foreach (var b in Behaviours())
				if (b.started) Invoke(b, method);
		}

		internal static Type TypeNamed(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		// Calls the method if the behaviour has it; an IEnumerator result runs as a coroutine. Returns
		// whether there was a receiver.
		static bool Invoke(MonoBehaviour b, string name, object value = null)
		{
			var m = Method(b.GetType(), name);
			if (m == null) return false;
			try
			{
				var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e) { Error(e.InnerException, b.GetType().Name + "." + name); }
			catch (ArgumentException e) { Error(e, b.GetType().Name + "." + name); }
			return true;
		}

		internal static void Error(Exception e, string where) =>
			Error($"{e.GetType().Name}: {e.Message} ({where})");

		internal static void Error(string message)
		{
			if (!Errors.Contains(message)) Output("Error: " + message);
			Errors.Add(message);
		}

		internal static void Send(IList<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			var received = false;
			foreach (var go in targets)
			{
				if (!go.Alive || !go.activeSelf) continue;
				foreach (var b in go.components.ToArray().OfType<MonoBehaviour>())
					if (b.Alive) received |= Invoke(b, name, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Error($"SendMessage {name} has no receiver!");
		}

		internal static void AwakeObject(GameObject go)
		{
			if (building || !go.Live) return;
			foreach (var b in go.components.ToArray().OfType<MonoBehaviour>())
				if (!b.awoken && b.Alive && go.Live) { b.awoken = true; Invoke(b, "Awake"); }
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt = -1;
			public int frame;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e) { Error(e, r.owner.GetType().Name + " coroutine"); return false; }
			r.frame = frameCount;
			r.resumeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : -1;
			return true;
		}

		static void RunRoutines()
		{
			foreach (var r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (!r.owner.Alive || !r.owner.owner.Live) { routines.Remove(r); continue; }
				var ready = r.resumeAt < 0 ? frameCount > r.frame : time >= r.resumeAt - 1e-5;
				if (ready && !Step(r)) routines.Remove(r);
			}
		}

		internal static void StopCoroutines(GameObject go) => routines.RemoveAll(r => r.owner.owner == go);

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copies = new List<GameObject>();
			foreach (var go in source.Tree())
			{
				var copy = new GameObject(go == source ? go.name + "(Clone)" : go.name)
					{ tag = go.tag, layer = go.layer, activeSelf = go.activeSelf };
				copies.Add(copy);
				map[go] = copy;
				map[go.transform] = copy.transform;
				if (go != source)
				{
					copy.transform.parentTransform = (Transform)map[go.transform.parent];
					copy.transform.parentTransform.children.Add(copy.transform);
				}
				copy.transform.localPos = go.transform.localPos;
				copy.transform.localRot = go.transform.localRot;
				foreach (var c in go.components.Where(c => c.Alive && !(c is Transform)))
				{
					var cc = (Component)Activator.CreateInstance(c.GetType());
					cc.owner = copy;
					copy.components.Add(cc);
					map[c] = cc;
				}
			}
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (var t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.IsPublic || t.Namespace == "UnityEngine")
							f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
				if (pair.Key is Behaviour kb) ((Behaviour)pair.Value).enabled = kb.enabled;
				((Component)pair.Value).AfterCopy();
			}
			var root = copies[0];
			root.transform.localPos = position;
			root.transform.localRot = rotation;
			foreach (var go in copies) AwakeObject(go);
			return original is GameObject ? root : map[original];
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
			if (value is Array a)
			{
				var b = (Array)a.Clone();
				for (var i = 0; i < b.Length; i++) b.SetValue(CopyValue(b.GetValue(i), map), i);
				return b;
			}
			return value;
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !doomed.Contains(obj)) doomed.Add(obj);
		}

		static void FlushDestroys()
		{
			var list = doomed.ToList();
			doomed.Clear();
			foreach (var obj in list)
			{
				if (!obj) continue;
				if (obj is GameObject go) DestroyObjects(go.Tree().ToList());
				else if (obj is Component c && !(c is Transform))
				{
					if (c is MonoBehaviour b && b.awoken) Invoke(b, "OnDestroy");
					c.destroyed = true;
					c.owner.components.Remove(c);
				}
			}
		}

		static void DestroyObjects(List<GameObject> list)
		{
			foreach (var go in list)
				foreach (var b in go.components.ToArray().OfType<MonoBehaviour>())
					if (b.awoken && b.Alive) Invoke(b, "OnDestroy");
			foreach (var go in list)
			{
				go.destroyed = true;
				if (go.transform.parent && !list.Contains(go.transform.parent.gameObject))
					go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				StopCoroutines(go);
			}
		}

		internal static void LoadLevel(int index) => pendingLevel = index;

		static void FinishLevelLoad()
		{
			var index = pendingLevel.Value;
			pendingLevel = null;
			DestroyObjects(Scene().Where(go => !go.Root.keep).ToList());
			if (!scenes.TryGetValue(index, out var builder)) { Error($"Level {index} is not in the build"); return; }
			loadedLevel = index;
			building = true;
			try { builder(); }
			finally { building = false; }
			foreach (var go in objects.ToArray()) AwakeObject(go);
		}
	}

	public static class Time
	{
		public static float time => Engine.time;
		public static float deltaTime => Engine.deltaTime;
		public static float realtimeSinceStartup => Engine.realtime;
		public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
	}

	public static class Input
	{
		public static float GetAxis(string axisName) => Engine.held.TryGetValue(axisName, out var v) ? v : 0;
		public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
		public static bool GetButtonDown(string buttonName) =>
			GetButton(buttonName) && !(Engine.heldBefore.TryGetValue(buttonName, out var v) && v != 0);
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 600;
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loadedLevel;
		public static void LoadLevel(int index) => Engine.LoadLevel(index);
		public static void Quit() => Engine.QuitRequested = true;
	}

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };

		public static int NameToLayer(string layerName)
		{
			var i = Array.IndexOf(builtIn, layerName);
			if (i >= 0 && layerName != "") return i;
			return Engine.layers.TryGetValue(layerName, out var layer) ? layer : -1;
		}
	}
}
