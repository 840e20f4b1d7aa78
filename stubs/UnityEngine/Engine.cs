// Stand-in for the engine itself: the host side (UnityEngine.Engine) that loads the scene, runs the frames
// and reports contacts and input, as ../shared/ENGINE.md describes. Not engine API; the example and tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> arriving = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object target, double time)> doomed = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> handlers = new Dictionary<(Type, string, int), MethodInfo>();
		static bool inFrame;
		static int frame;
		static double unscaled;
		static Touch[] nextTouches = new Touch[0];
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static Vector2? nextClick;

		/// <summary>Lines printed by print and Debug.Log.</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>URLs the game asked to open.</summary>
		public static readonly List<string> Urls = new List<string>();
		/// <summary>Levels the game asked to load, by name or index.</summary>
		public static readonly List<string> Levels = new List<string>();
		public static bool QuitAsked;
		/// <summary>The index of the level the host says is loaded: Application.loadedLevel.</summary>
		public static int LoadedLevel;
		public static int Vibrations;
		/// <summary>What Input.acceleration reads.</summary>
		public static Vector3 Acceleration;

		/// <summary>Empty scene, time 0, timeScale 1, no input, PlayerPrefs and records cleared.</summary>
		public static void Reset()
		{
			scene.Clear(); arriving.Clear(); coroutines.Clear(); doomed.Clear(); pressed.Clear();
			frame = 0; unscaled = 0; Time.now = 0; Time.deltaTime = 0; Time.timeScale = 1;
			nextTouches = Input.current = new Touch[0]; Input.down.Clear(); nextClick = GUI.click = null;
			GUI.depth = 0; GUI.builtIn = new GUISkin(); GUI.skin = null; Screen.SetResolution(480, 320, false);
			PlayerPrefs.values.Clear(); Lines.Clear(); Urls.Clear(); Levels.Clear();
			QuitAsked = false; Vibrations = 0; LoadedLevel = 0; Acceleration = Vector3.zero;
		}

		/// <summary>One frame.</summary>
		public static void Step(float dt = 1 / 60f)
		{
			frame++;
			unscaled += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.current = nextTouches;
			Input.down.Clear(); Input.down.UnionWith(pressed); pressed.Clear();
			GUI.click = nextClick; nextClick = null;
			inFrame = true;
			try
			{
				var loading = arriving.ToArray();
				arriving.Clear();
				foreach (var m in loading) if (!m.destroyed && !m.owner.isAsset) Load(m);
				foreach (var m in Scripts())
					if (m.awoken && !m.started && m.enabled && m.owner.activeSelf && !m.destroyed) { m.started = true; Send(m, "Start"); }
				foreach (var body in Active().SelectMany(g => g.GetComponents<Rigidbody>()).ToList()) if (!body.destroyed) body.Simulate(Time.deltaTime);
				Call("Update");
				foreach (var co in coroutines.ToArray())
				{
					if (co.done || co.owner.destroyed) { co.done = true; continue; }
					if (frame >= co.wakeFrame && Time.now + 1e-6 >= co.wakeTime) Advance(co);
				}
				coroutines.RemoveAll(c => c.done);
				Call("LateUpdate");
				foreach (var g in Active().Where(g => g.camera != null && g.camera.enabled).ToList())
					foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList()) Send(m, "OnPreCull");
				Call("OnGUI");
				foreach (var source in scene.SelectMany(g => g.GetComponents<AudioSource>()).ToList()) source.Tick(Time.deltaTime);
				var due = doomed.Where(d => d.time <= Time.now + 1e-6).ToList();
				doomed.RemoveAll(due.Contains);
				foreach (var d in due) Kill(d.target);
			}
			finally { inFrame = false; GUI.click = null; }
		}

		/// <summary>Frames until that much unscaled time has passed.</summary>
		public static void Run(float seconds, float dt = 1 / 60f)
		{
			double end = unscaled + seconds - 1e-6;
			while (unscaled < end) Step(dt);
		}

		/// <summary>The two colliders meet, as the physics would report it.</summary>
		public static void Contact(GameObject a, GameObject b)
		{
			Collider ca = Solid(a), cb = Solid(b);
			if (ca == null || cb == null) return;
			AsEngine(() =>
			{
				CharacterController ka = a.GetComponent<CharacterController>(), kb = b.GetComponent<CharacterController>();
				Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
				if (ca.isTrigger || cb.isTrigger)
				{
					SendAll(a, "OnTriggerEnter", cb);
					SendAll(b, "OnTriggerEnter", ca);
				}
				// A body that is not kinematic running into the character collides with it.
				else if (kb != null && a.rigidbody != null && !a.rigidbody.isKinematic) SendAll(a, "OnCollisionEnter", Hit(b, cb, point));
				else if (ka != null || kb != null)
				{
					var (k, other, collider) = ka != null ? (ka, b, cb) : (kb, a, ca);
					SendAll(k.gameObject, "OnControllerColliderHit", new ControllerColliderHit
					{ gameObject = other, collider = collider, controller = k, point = point, moveDirection = k.moveDirection });
				}
				else
				{
					SendAll(a, "OnCollisionEnter", Hit(b, cb, point));
					SendAll(b, "OnCollisionEnter", Hit(a, ca, point));
				}
			});
		}

		/// <summary>OnTriggerExit on both, where a trigger was involved.</summary>
		public static void Separate(GameObject a, GameObject b)
		{
			Collider ca = Solid(a), cb = Solid(b);
			if (ca == null || cb == null || !ca.isTrigger && !cb.isTrigger) return;
			AsEngine(() => { SendAll(a, "OnTriggerExit", cb); SendAll(b, "OnTriggerExit", ca); });
		}

		/// <summary>What Input reports from the next frame on; none for no fingers.</summary>
		public static void SetTouches(params Touch[] touches) => nextTouches = (Touch[])touches.Clone();
		/// <summary>A click at a screen point (origin bottom left) that GUI.Button sees in the next frame.</summary>
		public static void Click(Vector2 screenPoint) => nextClick = screenPoint;
		/// <summary>Input.GetKeyDown is true for the key in the next frame.</summary>
		public static void Press(KeyCode key) => pressed.Add(key);
		/// <summary>OnApplicationPause(paused) to every script.</summary>
		public static void Pause(bool paused) => AsEngine(() =>
		{
			foreach (var m in Scripts()) if (m.awoken && !m.destroyed) Send(m, "OnApplicationPause", paused);
		});

		/// <summary>Marks a prefab with its children: out of the scene, no lifecycle; Instantiate copies it.</summary>
		public static void Asset(GameObject prefab)
		{
			prefab.isAsset = true;
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform) Asset(child.gameObject);
		}

		internal static void Register(GameObject g) => scene.Add(g);

		internal static IEnumerable<GameObject> Active() => scene.Where(g => g.activeSelf && !g.destroyed);
		internal static IEnumerable<Collider> Colliders() => Active().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		static List<MonoBehaviour> Scripts() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static Collider Solid(GameObject g) =>
			g && g.activeSelf && !g.isAsset ? g.GetComponents<Collider>().FirstOrDefault(c => c.enabled) : null;

		static Collision Hit(GameObject g, Collider c, Vector3 point) =>
			new Collision { gameObject = g, collider = c, rigidbody = g.rigidbody, contacts = new[] { new ContactPoint { point = point } } };

		// Scripts reached from the host's calls create objects as they would in a frame.
		static void AsEngine(Action action)
		{
			bool was = inFrame;
			inFrame = true;
			try { action(); } finally { inFrame = was; }
		}

		static void Call(string message)
		{
			foreach (var m in Scripts())
				if (m.started && m.enabled && m.owner.activeSelf && !m.destroyed) Send(m, message);
		}

		static void SendAll(GameObject g, string message, params object[] args)
		{
			foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) Send(m, message, args);
		}

		// Messages are found by name, public or not; a handler that returns IEnumerator runs as a coroutine.
		static void Send(MonoBehaviour m, string message, params object[] args)
		{
			var key = (m.GetType(), message, args.Length);
			if (!handlers.TryGetValue(key, out var method))
			{
				for (var t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == message && mi.GetParameters().Length == args.Length);
				handlers[key] = method;
			}
			if (method == null) return;
			object result = null;
			try { result = method.Invoke(m, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			if (result is IEnumerator routine) StartCoroutine(m, routine);
		}

		static void Load(MonoBehaviour m)
		{
			m.loaded = true;
			if (m.owner.activeSelf && !m.owner.isAsset && !m.destroyed) Wake(m);
		}

		// Awake, then Main, then OnEnable when the script is enabled on an active object.
		static void Wake(MonoBehaviour m)
		{
			m.awoken = true;
			Send(m, "Awake");
			Send(m, "Main");
			if (m.enabled && m.owner.activeSelf && !m.destroyed) Send(m, "OnEnable");
		}

		internal static void Enabled(MonoBehaviour m)
		{
			if (m.awoken && m.owner.activeSelf && !m.owner.isAsset && !m.destroyed) Send(m, "OnEnable");
		}

		internal static void SetActive(GameObject g, bool state)
		{
			if (g.activeSelf == state) return;
			g.activeSelf = state;
			if (g.isAsset || g.destroyed) return;
			if (!state)
			{
				foreach (var co in coroutines) if (co.owner.owner == g) co.done = true;
				return;
			}
			foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (!m.loaded || m.destroyed) continue;
				if (!m.awoken) Wake(m);
				else if (m.enabled) Send(m, "OnEnable");
			}
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(need.type) == null) AddComponent(g, need.type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = g;
			g.components.Add(c);
			if (c is BoxCollider box) box.FitToObject();
			if (c is MonoBehaviour m) { Serialize(m); Arrive(m); }
			return c;
		}

		// As the inspector holds a script: its public arrays and strings are empty, never null.
		static void Serialize(MonoBehaviour m)
		{
			foreach (var f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(m) != null) continue;
				if (f.FieldType.IsArray) f.SetValue(m, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(string)) f.SetValue(m, "");
			}
		}

		// Scripts made during a frame load at once; the host's wait for the next Step.
		static void Arrive(MonoBehaviour m)
		{
			if (inFrame) Load(m); else arriving.Add(m);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch { co.done = true; throw; }
			if (!more) { co.done = true; return; }
			co.wakeFrame = frame + 1;
			co.wakeTime = co.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
		}

		internal static void QueueDestroy(Object target, float delay) => doomed.Add((target, Time.now + delay));

		static void Kill(Object target)
		{
			if (target.destroyed) return;
			if (target is GameObject g)
			{
				foreach (Transform child in g.transform) Kill(child.gameObject);
				g.transform.parentT?.children.Remove(g.transform);
				g.transform.parentT = null;
				foreach (var c in g.components) c.destroyed = true;
				g.destroyed = true;
				scene.Remove(g);
			}
			else if (target is Component c && !(c is Transform))
			{
				c.owner.components.Remove(c);
				c.destroyed = true;
			}
		}

		// Copies the whole hierarchy with its components and their field values; references into it point at the copies.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The object to instantiate is null.");
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = Clone(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPos = position;
			copy.transform.localRotation = rotation;
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
			{
				for (var t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
			}
			foreach (var m in copy.GetComponentsInChildren(typeof(MonoBehaviour), true)) Arrive((MonoBehaviour)m);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			Transform from = source.transform, to = g.transform;
			map[source] = g;
			map[from] = to;
			to.localPos = from.localPos; to.localRot = from.localRot; to.scale = from.scale; to.eulerSet = from.eulerSet;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.owner = g;
				g.components.Add(d);
				map[c] = d;
			}
			foreach (Transform child in from)
			{
				var t = Clone(child.gameObject, map).transform;
				t.parentT = to;
				to.children.Add(t);
			}
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
			if (!(value is Array array)) return value;
			var result = (Array)array.Clone();
			if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
				for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
			return result;
		}
	}
}
