// Stand-in for UnityEngine's object model: objects, components, game objects (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string mName;
		internal bool coreDestroyed;
		public virtual string name { get => mName; set => mName = value; }
		internal static bool Alive(Object o) => o is not null && !o.coreDestroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null ? !Alive(b) : b is null && !Alive(a));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && coreDestroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => $"{name} ({GetType().FullName})";
		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		/// <summary>
		/// Does nothing here, unlike Unity, where it keeps the object alive when a new scene is
		/// loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }
		public static Object Instantiate(Object original) => Engine.Clone(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject?.transform;
		public override string name { get => gameObject?.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string method) => gameObject.SendMessage(method);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Light light => GetComponent<Light>();
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		public bool enabled
		{
			get => mEnabled;
			set { if (mEnabled == value) return; mEnabled = value; if (this is MonoBehaviour m) Engine.Sync(m); }
		}
		public bool isActiveAndEnabled => mEnabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool coreAwoken, coreStarted, coreOn;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null, false);
		public Coroutine StartCoroutine(string method, object value) => StartCoroutine(method, value, true);
		Coroutine StartCoroutine(string method, object value, bool hasArg)
		{
			var r = Engine.Call(this, method, hasArg, value, false, out var received);
			if (!received || r is not IEnumerator e) { Debug.LogError($"Coroutine '{method}' couldn't be started on {GetType().Name}"); return null; }
			return Engine.StartCoroutine(this, e, method);
		}
		public void StopCoroutine(string method) => Engine.StopCoroutines(this, c => c.method == method);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
		public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool template, activeSelfField = true;
		public Transform transform { get; }
		public int layer { get; set; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Engine.all.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfField;
		public bool activeInHierarchy => activeSelfField && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		internal bool Live => !coreDestroyed && !transform.root.gameObject.template;
		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			Engine.SyncTree(this);
		}
		public T GetComponent<T>()
		{
			foreach (var c in comps) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => comps.Find(c => c.GetType().Name == type || c.GetType().FullName == type);
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (var c in comps) if (c is T t) l.Add(t);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(false); return a.Length > 0 ? a[0] : default; }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			Collect(this, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(GameObject g, bool inactive, List<T> l)
		{
			if (!inactive && !g.activeInHierarchy) return;
			foreach (var c in g.comps) if (c is T t) l.Add(t);
			foreach (Transform k in g.transform) Collect(k.gameObject, inactive, l);
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in r.types)
					if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
			var c = Engine.NewComponent(this, type);
			Serial.Defaults(c, 0);
			if (c is MonoBehaviour m) { Engine.behaviours.Add(m); Engine.Sync(m); }
			return c;
		}
		public void SendMessage(string method) => Engine.Send(this, method, false, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => Engine.Send(this, method, true, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value, SendMessageOptions options) => Engine.Send(this, method, true, value, options);
		public void SendMessage(string method, SendMessageOptions options) => Engine.Send(this, method, false, null, options);
		public AudioSource audio => GetComponent<AudioSource>();
	}

	public class ScriptableObject : Object
	{
		internal static ScriptableObject New(Type type)
		{
			var o = (ScriptableObject)Serial.Create(type);
			o.name = "";
			Serial.Defaults(o, 0);
			return o;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; name = ""; }
		public override string ToString() => text;
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
		internal Coroutine() { }
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		/// <summary>
		/// Only the one-type constructor exists here, while Unity also takes two or three required
		/// types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
