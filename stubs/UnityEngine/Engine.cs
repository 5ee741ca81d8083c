// Stand-in for the Unity player loop: the scene's objects, messages, coroutines, delayed
// destruction, Instantiate, 2D triggers, animator events and scene loading. The host (the start
// program or a test) registers scene builders, loads a scene and runs frames of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 1f / 60f;
		public static TextWriter Out = Console.Out;
		public static int ExceptionCount;
		public static bool QuitRequested;
		internal static double clock;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<(Object target, double at)> destroyQueue = new List<(Object, double)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static string pendingScene;
		static bool loading;

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		// Loads a scene at once (the host's first load); the game's own loads wait for the frame's end.
		public static void LoadScene(string name)
		{
			foreach (GameObject g in scene.ToArray()) Flag(g);
			scene.Clear();
			destroyQueue.Clear();
			contacts.Clear();
			Log("[scene] " + name);
			loading = true;
			try { builders[name](); }
			finally { loading = false; }
			foreach (GameObject g in scene.ToArray())
				if (g.transform.parent == null && g.activeInHierarchy) AwakeHierarchy(g);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		// Makes the object an asset outside the scene: no messages, not found, a source for Instantiate.
		public static GameObject MakePrefab(GameObject prefab)
		{
			prefab.isAsset = true;
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
			return prefab;
		}

		public static void Log(string line) { Out.WriteLine(line); }

		internal static void Register(GameObject g) { scene.Add(g); }

		internal static IEnumerable<GameObject> SceneObjects() => scene.Where(g => !g.destroyed && !g.isAsset);

		internal static List<T> SceneComponents<T>(bool activeOnly = false) =>
			SceneObjects().Where(g => !activeOnly || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

		public static void RunSeconds(float seconds)
		{
			for (double t = 0; t < seconds - 1e-6 && !QuitRequested; t += Step) Frame();
		}

		/// <summary>
		/// Every frame here lasts exactly Step of scaled time, and FixedUpdate runs once per frame,
		/// or not at all at time scale 0. In Unity, deltaTime follows the real frame time and
		/// FixedUpdate may run zero or several times per frame.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			List<MonoBehaviour> behaviours = SceneComponents<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours)
				if (Live(b) && b.enabled && !b.started) { b.started = true; Send(b, "Start"); }
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour b in behaviours)
					if (Live(b) && b.enabled && b.started) Send(b, "FixedUpdate");
				Physics();
			}
			foreach (MonoBehaviour b in behaviours)
				if (Live(b) && b.enabled && b.started) Send(b, "Update");
			foreach (MonoBehaviour b in behaviours)
				foreach (Coroutine c in b.coroutines.ToArray())
					if (Live(b) && b.coroutines.Contains(c) && c.frame < Time.frameCount && clock >= c.resumeAt - 1e-6 && !Advance(b, c))
						b.coroutines.Remove(c);
			foreach (Animator animator in SceneComponents<Animator>())
				if (animator.isActiveAndEnabled) animator.Advance(Time.deltaTime);
			EndOfFrame();
			clock += Time.deltaTime;
			Time.frameCount++;
			Input.EndFrame();
		}

		static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

		static void EndOfFrame()
		{
			foreach (var item in destroyQueue.ToArray())
			{
				if (item.at > clock + Time.deltaTime + 1e-6) continue;
				destroyQueue.Remove(item);
				if (item.target is GameObject g) { Flag(g); g.transform.parent?.children.Remove(g.transform); }
				else if (item.target is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			scene.RemoveAll(g => g.destroyed);
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static void Flag(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) Flag(child.gameObject);
		}

		internal static void ScheduleDestroy(Object target, float t) { destroyQueue.Add((target, clock + t)); }

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken && !loading) { b.awoken = true; Send(b, "Awake"); }
		}

		internal static void AwakeHierarchy(GameObject g)
		{
			if (g.isAsset || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Awake(c);
			foreach (Transform child in g.transform.children.ToArray()) AwakeHierarchy(child.gameObject);
		}

		internal static void StopCoroutines(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) b.coroutines.Clear();
			foreach (Transform child in g.transform.children) StopCoroutines(child.gameObject);
		}

		// Finds a message by name on the behaviour's own class or any base class, private ones included.
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			var key = (b.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method != null) Invoke(b, method, args);
		}

		// Calls the method as Unity does: one that returns IEnumerator runs as a coroutine, an exception is printed.
		public static void Invoke(MonoBehaviour b, MethodInfo method, object[] args)
		{
			try
			{
				object result = method.Invoke(b, args);
				if (result is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			ExceptionCount++;
			Log("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}

		internal static bool Advance(MonoBehaviour b, Coroutine c)
		{
			if (!b.gameObject.activeInHierarchy)
			{
				Log("[error] Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return false;
			}
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e) { Report(e); return false; }
			c.frame = Time.frameCount;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? clock + w.seconds : 0;
			return true;
		}

		/// <summary>
		/// Any two overlapping enabled colliders exchange trigger messages here, whether or not
		/// either has a Rigidbody2D or is marked as a trigger. Unity needs a body for contact
		/// messages and sends non-trigger contacts as collisions, not triggers.
		/// </summary>
		static void Physics()
		{
			foreach (Rigidbody2D body in SceneComponents<Rigidbody2D>(true)) body.Move(Time.deltaTime);
			List<Collider2D> colliders = SceneComponents<Collider2D>(true).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
			foreach (var pair in contacts.Where(p => !now.Contains(p) && Live(p.Item1) && Live(p.Item2)).ToList())
				Trigger("OnTriggerExit2D", pair);
			foreach (var pair in now)
				Trigger(contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair);
			contacts = now;
		}

		static void Trigger(string message, (Collider2D a, Collider2D b) pair)
		{
			foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (Live(pair.a) && Live(pair.b)) Send(m, message, pair.b);
			foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (Live(pair.a) && Live(pair.b)) Send(m, message, pair.a);
		}

		// Instantiate: clones the hierarchy and copies every field, pointing inner references at the clone's parts.
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneHierarchy(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			if (!loading) AwakeHierarchy(root);
			return (T)map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)Activator.CreateInstance(c.GetType());
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CloneHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		/// <summary>
		/// Every field that is not readonly is copied here, private and non-serialized ones
		/// included, unlike Unity's Instantiate, which copies only serialized fields.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime = Engine.Step;
		public static float timeScale = 1f;
		public static float time => (float)Engine.clock;
		public static int frameCount;
	}
}
