// Stand-in for the Unity engine's object model: objects, game objects, components and behaviours.
// Not the engine: EngineHost drives these frame by frame and calls the lifecycle methods by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) {} }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) {} }

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		/// <summary>
		/// Copies a game object with its children and components. References inside the copy point at
		/// the copy; references outside it are kept.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			var map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)(Object)original).CloneTree(null, map);
			foreach (Component component in map.Values.OfType<Component>()) {
				component.RemapReferences(map);
			}
			copy.Awaken();
			return (T)(Object)copy;
		}

		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).gameObject).persistent = true;
		}

		public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Component {
			return EngineHost.objects.Where(g => g.activeInHierarchy && !g.isTemplate).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public enum PrimitiveType { Cube }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool isTemplate, persistent;
		bool active = true;

		public Transform transform { get; private set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			EngineHost.objects.Add(this);
			AddComponent<Transform>();
		}

		GameObject(string name, bool active) {
			this.name = name;
			this.active = active;
			EngineHost.objects.Add(this);
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive == activeInHierarchy) {
				return;
			}
			if (value) {
				Awaken();
				return;
			}
			// Deactivating stops the coroutines of every behaviour below, as the engine does.
			foreach (MonoBehaviour behaviour in Tree().SelectMany(g => g.components.OfType<MonoBehaviour>())) {
				behaviour.StopAllCoroutines();
			}
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component {
			T component = Activator.CreateInstance<T>();
			Attach(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy && !isTemplate && !EngineHost.loading) {
				behaviour.Enable();
			}
			return component;
		}

		void Attach(Component component) {
			component.gameObject = this;
			// A RectTransform takes the place of the plain Transform, as on a UI object.
			if (component is Transform newTransform) {
				components.Remove(transform);
				transform = newTransform;
			}
			components.Add(component);
		}

		/// <summary>
		/// The engine's unit cube: 24 vertices, four for each face, in the order front 0-3,
		/// top 4, 5, 8, 9, back 6, 7, 10, 11, bottom 12-15, left 16-19, right 20-23.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type) {
			var cube = new GameObject(type.ToString());
			float h = 0.5f;
			var mesh = new Mesh { name = "Cube" };
			mesh.vertices = new[] {
				new Vector3(h, -h, h), new Vector3(-h, -h, h), new Vector3(h, h, h), new Vector3(-h, h, h),
				new Vector3(h, h, -h), new Vector3(-h, h, -h), new Vector3(h, -h, -h), new Vector3(-h, -h, -h),
				new Vector3(h, h, h), new Vector3(-h, h, h), new Vector3(h, h, -h), new Vector3(-h, h, -h),
				new Vector3(h, -h, -h), new Vector3(-h, -h, h), new Vector3(-h, -h, -h), new Vector3(h, -h, h),
				new Vector3(-h, -h, h), new Vector3(-h, h, -h), new Vector3(-h, -h, -h), new Vector3(-h, h, h),
				new Vector3(h, -h, -h), new Vector3(h, h, h), new Vector3(h, -h, h), new Vector3(h, h, -h),
			};
			var faceUVs = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
			mesh.uv = Enumerable.Range(0, 24).Select(i => faceUVs[i % 4]).ToArray();
			mesh.triangles = new[] { 0, 2, 3, 0, 3, 1, 8, 4, 5, 8, 5, 9, 10, 6, 7, 10, 7, 11, 12, 13, 14, 12, 14, 15, 16, 17, 18, 16, 19, 17, 20, 21, 22, 20, 23, 21 };
			cube.AddComponent<MeshFilter>().mesh = mesh;
			cube.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
			cube.AddComponent<BoxCollider>();
			return cube;
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform child in transform.children.ToArray()) {
				foreach (GameObject g in child.gameObject.Tree()) {
					yield return g;
				}
			}
		}

		/// <summary>Awake (the first time) and OnEnable for every behaviour now active below this object.</summary>
		internal void Awaken() {
			if (EngineHost.loading) {
				return;
			}
			foreach (GameObject g in Tree().Where(g => g.activeInHierarchy && !g.isTemplate).ToArray()) {
				foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToArray()) {
					behaviour.Enable();
				}
			}
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(name, active);
			map[this] = copy;
			foreach (Component component in components) {
				Component clone = component.Clone();
				clone.OnCloned();
				copy.Attach(clone);
				map[component] = clone;
			}
			copy.transform.parent = parent;
			foreach (Transform child in transform.children) {
				child.gameObject.CloneTree(copy.transform, map);
			}
			return copy;
		}

		internal void Destroy() {
			foreach (GameObject g in Tree().ToArray()) {
				g.destroyed = true;
				foreach (Component component in g.components) {
					component.destroyed = true;
					(component as MonoBehaviour)?.StopAllCoroutines();
				}
				EngineHost.objects.Remove(g);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal virtual Component Clone() => (Component)MemberwiseClone();
		internal virtual void OnCloned() {}
		/// <summary>The engine's own work on this component in each frame.</summary>
		internal virtual void Step() {}

		internal void RemapReferences(Dictionary<Object, Object> map) {
			foreach (FieldInfo field in FieldsBelow(typeof(Component))) {
				if (field.GetValue(this) is Object value && map.TryGetValue(value, out Object copy)) {
					field.SetValue(this, copy);
				}
			}
		}

		/// <summary>The instance fields that this object's class and its bases down to stop declare.</summary>
		internal IEnumerable<FieldInfo> FieldsBelow(Type stop) {
			for (Type type = GetType(); type != stop; type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					yield return field;
				}
			}
		}
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			var coroutine = new Coroutine(routine);
			coroutines.Add(coroutine);
			// Runs at once up to its first yield, as in the engine.
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine coroutine in coroutines) {
				coroutine.stopped = true;
			}
			coroutines.Clear();
		}

		/// <summary>A new instance with the serialized fields copied: public or [SerializeField].</summary>
		internal override Component Clone() {
			var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
			foreach (FieldInfo field in FieldsBelow(typeof(MonoBehaviour))) {
				if (field.IsPublic || field.IsDefined(typeof(SerializeField))) {
					field.SetValue(copy, field.GetValue(this));
				}
			}
			return copy;
		}

		internal void Enable() {
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		/// <summary>Calls a lifecycle method by name, private ones included, if the class has it.</summary>
		internal void Call(string method, params object[] args) {
			MethodInfo info;
			lock (methods) {
				if (!methods.TryGetValue((GetType(), method), out info)) {
					for (Type type = GetType(); info == null && type != typeof(MonoBehaviour); type = type.BaseType) {
						info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
							.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
					}
					methods[(GetType(), method)] = info;
				}
			}
			if (info == null) {
				return;
			}
			try {
				object result = info.Invoke(this, args);
				// A Start written as a coroutine runs as one.
				if (result is IEnumerator routine) {
					StartCoroutine(routine);
				}
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>
	/// A running routine: yield null waits a frame, WaitForSeconds waits in scaled time, a WWW waits
	/// until it is done, a Coroutine until it ends, and a nested IEnumerator runs inside this one.
	/// </summary>
	public sealed class Coroutine : YieldInstruction {
		readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal bool stopped, done;
		object waitingOn;
		double resumeAt;
		internal int lastFrame;

		internal Coroutine(IEnumerator routine) => routines.Push(routine);

		internal bool Ready => waitingOn switch {
			WWW request => request.isDone,
			Coroutine other => other.done,
			_ => Time.elapsed >= resumeAt,
		};

		internal void Step() {
			lastFrame = Time.frameCount;
			while (!stopped && routines.Count > 0) {
				if (!routines.Peek().MoveNext()) {
					routines.Pop();
					continue;
				}
				object yielded = routines.Peek().Current;
				if (yielded is IEnumerator nested) {
					routines.Push(nested);
					continue;
				}
				waitingOn = yielded;
				resumeAt = yielded is WaitForSeconds wait ? Time.elapsed + wait.seconds : 0;
				return;
			}
			done = true;
		}
	}
}
