// Stand-in for the Unity engine (namespace UnityEngine): the scene and its frame loop, as
// shared/engine.md describes it. Host is the one class a host (the example, the tests) drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	/// <summary>What the host needs to build scenes and drive frames; not part of Unity.</summary>
	public static class Host {
		/// <summary>Scene builders by level name, called after a level is loaded.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		/// <summary>Exceptions thrown by the scripts' messages; Unity logs them and goes on.</summary>
		public static List<Exception> errors = new List<Exception>();

		/// <summary>Unloads the scene (OnDisable, OnDestroy), empties the input and the clock;
		/// PlayerPrefs are kept.</summary>
		public static void Reset(int seed = 1) {
			Scene.Clear();
			foreach (GameObject o in Scene.objects.ToList()) {
				if (!o.destroyed) Scene.DestroyTree(o.transform);
			}
			scenes.Clear();
			quit = false;
			errors.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
			Application.loadedLevelName = "";
			Input.held = Input.wasHeld = false;
			Input.mousePosition = Vector3.zero;
			Input.touches = new Touch[0];
			Random.rng = new System.Random(seed);
		}

		/// <summary>An object outside the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		/// <summary>The live components of a type in the scene, in creation order.</summary>
		public static T[] Objects<T>() where T : Component {
			return Scene.objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
		}

		/// <summary>A transform's children, in the order they were attached.</summary>
		public static Transform[] Children(Transform t) { return t.children.ToArray(); }

		/// <summary>Loads a level now, as Application.LoadLevel does after a frame.</summary>
		public static void Load(string name) { Application.LoadLevel(name); Scene.LoadPending(); }

		public static void Step(float dt = 1 / 30f) { Scene.Step(dt); }

		public static void Run(float seconds, float dt = 1 / 30f) {
			for (float t = 0; t < seconds - dt / 2; t += dt) Step(dt);
		}

		/// <summary>Mouse in screen units, and whether the button is held.</summary>
		public static void Mouse(Vector3 screen, bool held) { Input.mousePosition = screen; Input.held = held; }

		public static void Touches(params Vector2[] screen) { Input.touches = screen.Select(p => new Touch { position = p }).ToArray(); }

		/// <summary>Screen point of a world point, through the main camera.</summary>
		public static Vector3 ToScreen(Vector2 world) {
			Camera cam = Camera.main;
			return cam == null ? (Vector3)world : new Vector3(world.x - cam.transform.position.x, world.y - cam.transform.position.y, 0);
		}

		/// <summary>Presses the mouse at a world point for one frame and releases it in the next.</summary>
		public static void Tap(Vector2 world) {
			Mouse(ToScreen(world), true);
			Step();
			Mouse(Input.mousePosition, false);
			Step();
		}
	}

	internal static class Scene {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string levelToLoad;
		private static List<Object> toDestroy = new List<Object>();
		private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		private static GameObject hovered, pressed;
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Clear() {
			levelToLoad = null;
			toDestroy.Clear();
			contacts.Clear();
			hovered = pressed = null;
		}

		private static IEnumerable<MonoBehaviour> Behaviours() {
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
		}

		private static bool Live(Component c) { return !c.destroyed && !c.gameObject.destroyed && c.gameObject.active; }

		/// <summary>Calls a message by name, private ones included, as Unity does.</summary>
		internal static void Send(Component c, string message, object arg = null) {
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Host.errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException);
			}
		}

		private static MethodInfo Method(Type type, string name) {
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			return methods[(type, name)] = m;
		}

		private static void SendToObject(GameObject go, string message, object arg = null) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
		}

		/// <summary>Mouse messages go to the started, enabled behaviours.</summary>
		private static void SendMouse(GameObject go, string message) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				if (b.started && b.enabled && !b.destroyed) Send(b, message);
			}
		}

		internal static void Step(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			// behaviours created by another's Start start in the same frame
			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour b in Behaviours()) {
					if (!b.started && b.enabled && Live(b)) {
						b.started = any = true;
						// OnEnable is sent here, just before Start in the first frame the
						// behaviour is live, and never again on a later enable; Unity sends it as
						// soon as the behaviour is created and each time it is enabled.
						Send(b, "OnEnable");
						Send(b, "Start");
					}
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.enabled && Live(b)) Send(b, "Update");
			}
			// Contacts are found once a frame, after every Update, whereas Unity reports them from
			// its physics step, which runs before Update.
			Contacts();
			MouseMessages();
			Input.wasHeld = Input.held;
			DestroyPending();
			LoadPending();
		}

		private static bool Related(Transform a, Transform b) {
			for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
			for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}

		private static void Contacts() {
			List<Collider2D> colliders = objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && Live(c)).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (Related(a.transform, b.transform) || !a.Touches(b)) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) {
						SendToObject(a.gameObject, "OnTriggerEnter2D", b);
						SendToObject(b.gameObject, "OnTriggerEnter2D", a);
					} else {
						SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !now.Contains(p)).ToList()) {
				// Only trigger pairs get an exit message here; Unity also sends OnCollisionExit2D
				// when a collision ends.
				if (!a.isTrigger && !b.isTrigger) continue;
				if (Live(a)) SendToObject(a.gameObject, "OnTriggerExit2D", b);
				if (Live(b)) SendToObject(b.gameObject, "OnTriggerExit2D", a);
			}
			contacts = now;
		}

		/// <summary>The front-most (lowest z) enabled collider on an active object under a world point.</summary>
		internal static Collider2D ColliderAt(Vector2 point) {
			return objects.SelectMany(o => o.components.OfType<Collider2D>())
				.Where(c => c.enabled && Live(c) && c.OverlapPoint(point))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
		}

		private static void MouseMessages() {
			Camera cam = Camera.main;
			Vector3 world = cam == null ? Input.mousePosition : cam.ScreenToWorldPoint(Input.mousePosition);
			Collider2D under = ColliderAt(world);
			GameObject over = under == null ? null : under.gameObject;
			if (!ReferenceEquals(over, hovered)) {
				if (hovered != null) SendMouse(hovered, "OnMouseExit");
				if (over != null) SendMouse(over, "OnMouseEnter");
				hovered = over;
			}
			// No OnMouseDrag is sent while the button stays held, unlike Unity.
			if (over != null) SendMouse(over, "OnMouseOver");
			if (Input.GetMouseButtonDown(0) && over != null) {
				pressed = over;
				SendMouse(over, "OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0) && pressed != null) {
				GameObject p = pressed;
				pressed = null;
				if (!p.destroyed) SendMouse(p, "OnMouseUp");
			}
		}

		internal static void Destroy(Object obj) {
			if ((object)obj != null && !obj.destroyed && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		private static void DestroyPending() {
			List<Object> list = toDestroy.ToList();
			toDestroy.Clear();
			foreach (Object obj in list) {
				if (obj.destroyed) continue;
				GameObject go = obj as GameObject;
				if (go != null) {
					DestroyTree(go.transform);
				} else {
					Component c = (Component)obj;
					if (c is MonoBehaviour) { Send(c, "OnDisable"); Send(c, "OnDestroy"); }
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}

		internal static void DestroyTree(Transform t) {
			foreach (Transform child in t.children.ToList()) DestroyTree(child);
			foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) {
				if (b.started && b.enabled) Send(b, "OnDisable");
				Send(b, "OnDestroy");
			}
			foreach (Component c in t.gameObject.components) c.destroyed = true;
			t.gameObject.destroyed = true;
			objects.Remove(t.gameObject);
		}

		internal static void LoadPending() {
			if (levelToLoad == null) return;
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) {
				if (!go.destroyed) DestroyTree(go.transform);
			}
			toDestroy.Clear();
			contacts.Clear();
			hovered = pressed = null;
			Application.loadedLevelName = name;
			Action build;
			if (Host.scenes.TryGetValue(name, out build)) build();
		}

		/// <summary>Instantiate: copies the object and its children into the scene, field by field,
		/// with references into the copied object pointed at the copies.</summary>
		internal static Object Copy(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source.transform, null, position - source.transform.position, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		private static GameObject CopyTree(Transform source, Transform parent, Vector3 offset, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			go.tag = source.gameObject.tag;
			go.activeSelf = source.gameObject.activeSelf;
			go.transform.position = source.position + offset;
			go.transform.rotation = source.rotation;
			go.transform.localScale = source.localScale;
			go.transform.parent = parent;
			map[source.gameObject] = go;
			map[source] = go.transform;
			foreach (Component c in source.gameObject.components) {
				if (c is Transform) continue;
				// The copy is made without running constructors or field initializers, so a field
				// that CopyFields skips stays zero or null; Unity runs them before filling in the
				// serialized fields.
				Component n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.children) CopyTree(child, go.transform, offset, map);
			return go;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Every other field is copied, private and unserializable ones too, while
					// Unity copies only serialized fields and gives a [NonSerialized] field its
					// initializer rather than the default it keeps here.
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			Object mapped;
			if (o != null && map.TryGetValue(o, out mapped)) return mapped;
			Array array = value as Array;
			if (array != null) {
				Array a = (Array)array.Clone();
				for (int i = 0; i < a.Length; i++) {
					if (a.GetValue(i) is Object) a.SetValue(Remap(a.GetValue(i), map), i);
				}
				return a;
			}
			// A List or any other non-array value comes back as the same reference, so the clone
			// shares it with the original; Unity gives the clone its own copy of a serialized
			// list.
			return value;
		}
	}
}
