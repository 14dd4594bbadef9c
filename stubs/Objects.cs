// Stand-in for the Unity engine (namespace UnityEngine): objects, components, transforms and the
// components src/ uses. Nothing is drawn; see shared/engine.md for what each member does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] private string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Scene.Copy(original, position, rotation);
		}
		public static void Destroy(Object obj) { Scene.Destroy(obj); }
		public static void DestroyObject(Object obj) { Scene.Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.keepOnLoad = true;
		}
	}

	public class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool keepOnLoad;
		[NonSerialized] internal bool inScene;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			this.inScene = inScene;
			if (inScene) Scene.objects.Add(this);
		}

		/// <summary>Its own flag, and off when any parent is off.</summary>
		public bool active {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (!c.destroyed && c is T) return c as T;
			}
			return null;
		}

		/// <summary>
		/// A tag that no object carries gives null here, and so does a tag that is not defined,
		/// unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return Scene.objects.FirstOrDefault(o => o.tag == tag && !o.destroyed && o.active);
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool active { get { return owner.active; } set { owner.active = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool started;
	}

	public class Transform : Component {
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] private Transform parentTransform;
		private Vector3 worldPosition;
		private Quaternion worldRotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>World position; moving a transform moves its children with it.</summary>
		public Vector3 position {
			get { return worldPosition; }
			set {
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform c in children) c.position = c.position + delta;
			}
		}
		/// <summary>
		/// Setting the rotation turns only this transform, unlike Unity, where children turn and
		/// move with their parent.
		/// </summary>
		public Quaternion rotation { get { return worldRotation; } set { worldRotation = value; } }
		public Vector3 eulerAngles { get { return worldRotation.eulerAngles; } set { worldRotation = Quaternion.Euler(value); } }

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				// An object whose Camera is disabled still counts here, whereas Unity's
				// Camera.main takes only an enabled camera.
				GameObject go = Scene.objects.FirstOrDefault(o => o.tag == "MainCamera" && !o.destroyed && o.active && o.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		/// <summary>One screen unit is one world unit; the screen's origin is the camera's x, y.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return new Vector3(p.x + transform.position.x, p.y + transform.position.y, p.z);
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Component {
		public Vector3[] points = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		/// <summary>The outline in world space; a plain collider has none.</summary>
		internal virtual Vector2[] Shape() { return new Vector2[0]; }

		/// <summary>Local points turned by the object's z rotation and placed at its position.</summary>
		protected Vector2[] World(Vector2[] local) {
			float a = transform.eulerAngles.z * Mathf.Deg2Rad;
			Vector3 p = transform.position;
			return local.Select(v => new Vector2(p.x + v.x * Mathf.Cos(a) - v.y * Mathf.Sin(a), p.y + v.x * Mathf.Sin(a) + v.y * Mathf.Cos(a))).ToArray();
		}

		public Bounds bounds {
			get {
				Vector2[] w = Shape();
				if (w.Length == 0) return new Bounds(transform.position, Vector3.zero);
				float minX = w.Min(v => v.x), maxX = w.Max(v => v.x), minY = w.Min(v => v.y), maxY = w.Max(v => v.y);
				return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2, transform.position.z), new Vector3(maxX - minX, maxY - minY, 0));
			}
		}

		private static bool HasArea(Vector2[] w) {
			float area = 0;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++) area += w[j].x * w[i].y - w[i].x * w[j].y;
			return Math.Abs(area) > 1e-6f;
		}

		private static bool Inside(Vector2[] w, Vector2 p) {
			bool inside = false;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++) {
				if ((w[i].y > p.y) != (w[j].y > p.y) && p.x < (w[j].x - w[i].x) * (p.y - w[i].y) / (w[j].y - w[i].y) + w[i].x) inside = !inside;
			}
			return inside;
		}

		private static float Side(Vector2 a, Vector2 b, Vector2 p) { return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x); }

		private static bool Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d) {
			if (Math.Max(a.x, b.x) < Math.Min(c.x, d.x) || Math.Max(c.x, d.x) < Math.Min(a.x, b.x)) return false;
			if (Math.Max(a.y, b.y) < Math.Min(c.y, d.y) || Math.Max(c.y, d.y) < Math.Min(a.y, b.y)) return false;
			return Side(a, b, c) * Side(a, b, d) <= 0 && Side(c, d, a) * Side(c, d, b) <= 0;
		}

		public bool OverlapPoint(Vector2 point) {
			Vector2[] w = Shape();
			return HasArea(w) && Inside(w, point);
		}

		/// <summary>The shapes overlap: a corner of one inside the other, or two edges crossing.
		/// A shape with no area touches nothing.</summary>
		internal bool Touches(Collider2D other) {
			Vector2[] a = Shape(), b = other.Shape();
			if (!HasArea(a) || !HasArea(b) || !bounds.Intersects(other.bounds)) return false;
			if (a.Any(p => Inside(b, p)) || b.Any(p => Inside(a, p))) return true;
			for (int i = 0, j = a.Length - 1; i < a.Length; j = i++) {
				for (int k = 0, l = b.Length - 1; k < b.Length; l = k++) if (Cross(a[j], a[i], b[l], b[k])) return true;
			}
			return false;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		/// <summary>The size times the object's own scale, centred on its position and turned by its z rotation.</summary>
		internal override Vector2[] Shape() {
			Vector3 s = transform.localScale;
			float x = size.x * s.x / 2, y = size.y * s.y / 2;
			return World(new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) });
		}
	}

	public class PolygonCollider2D : Collider2D {
		public Vector2[] points = new Vector2[0];
		public void SetPath(int index, Vector2[] path) { points = (Vector2[])path.Clone(); }
		/// <summary>The path in world space: local points turned by the z rotation.</summary>
		internal override Vector2[] Shape() { return World(points); }
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit2D {
		public Transform transform;
	}

	public static class Physics2D {
		/// <summary>The front-most collider (lowest z) under the point.</summary>
		public static RaycastHit2D Raycast(Vector2 point, Vector2 direction) {
			// The direction is ignored, so only colliders under the point count, while Unity casts
			// the ray along the direction.
			Collider2D c = Scene.ColliderAt(point);
			return new RaycastHit2D { transform = c == null ? null : c.transform };
		}
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		internal static bool held, wasHeld;
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Scene.levelToLoad = name; }
		/// <summary>No build list here: the level's name is its index.</summary>
		public static void LoadLevel(int index) { Scene.levelToLoad = index.ToString(); }
		public static void Quit() { Host.quit = true; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the life of the process, unlike Unity, which
		/// saves them between runs.
		/// </summary>
		private static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}
}
