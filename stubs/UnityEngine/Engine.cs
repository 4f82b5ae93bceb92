// Stand-in for Unity's player loop: the host drives frames, messages, coroutines and destruction (not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour m, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object o, float at)> doomed = new List<(Object, float)>();
		static List<MonoBehaviour> deferred;
		static HashSet<object> deferredSet;
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		public static IEnumerable<GameObject> Objects { get { foreach (var g in all.ToArray()) if (g.Live) yield return g; } }

		public static void Reset()
		{
			foreach (var g in all) { g.coreDestroyed = true; foreach (var c in g.comps) c.coreDestroyed = true; }
			all.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); touching.Clear();
			deferred = null; deferredSet = null;
			Resources.Clear(); Time.Reset(); Input.Release(); Random.Reset();
		}

		public static void LoadScene(Action build)
		{
			var (prev, prevSet) = (deferred, deferredSet);
			deferred = new List<MonoBehaviour>(); deferredSet = new HashSet<object>(ReferenceEqualityComparer.Instance);
			var list = deferred;
			try { build(); }
			finally
			{
				(deferred, deferredSet) = (prev, prevSet);
				foreach (var m in list) Sync(m);
			}
		}

		public static GameObject Prefab(string name) => new GameObject(name) { template = true };

		public static void Wait(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--) Frame();
		}

		public static void Broadcast(string method, object arg = null)
		{
			foreach (var g in all.ToArray())
				if (g.Live && g.activeInHierarchy)
					foreach (var c in g.comps.ToArray())
						if (c is MonoBehaviour m && !m.coreDestroyed) Call(m, method, arg != null, arg, true, out _);
		}

		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		public static void Frame()
		{
			// While a download is in flight, frames keep real time as on a device, so replies come within a wait.
			var left = TimeSpan.FromSeconds(FrameTime) - clock.Elapsed;
			if (WWW.Pending > 0 && left > TimeSpan.Zero) System.Threading.Thread.Sleep(left);
			clock.Restart();
			Time.Advance(FrameTime);
			Input.Tick();
			var snap = behaviours.ToArray();
			foreach (var m in snap) if (m.coreOn && !m.coreStarted) { m.coreStarted = true; Magic(m, "Start"); }
			// FixedUpdate runs exactly once per frame here, whatever fixedDeltaTime says; Unity
			// runs it zero or more times per frame, once per fixed step.
			foreach (var m in snap) if (m.coreOn && m.coreStarted) Magic(m, "FixedUpdate");
			foreach (var m in snap) if (m.coreOn && m.coreStarted) Magic(m, "Update");
			StepCoroutines(false);
			foreach (var i in invokes.ToArray())
				if (Time.time >= i.at && invokes.Remove(i) && !i.m.coreDestroyed) Call(i.m, i.name, false, null, true, out _);
			foreach (var m in snap) if (m.coreOn && m.coreStarted) Magic(m, "LateUpdate");
			// Trigger messages come after LateUpdate here; in Unity they come from the physics
			// step, after FixedUpdate and before Update.
			Triggers();
			StepCoroutines(true);
			Reap();
		}

		// Awake/OnEnable/OnDisable for one behaviour after anything that may change its state.
		internal static void Sync(MonoBehaviour m)
		{
			if (m.coreDestroyed) return;
			if (deferred != null) { if (deferredSet.Add(m)) deferred.Add(m); return; }
			var g = m.gameObject;
			bool act = g.Live && g.activeInHierarchy;
			if (!act) StopCoroutines(m, c => true);
			if (act && !m.coreAwoken)
			{
				m.coreAwoken = true;
				Magic(m, "Awake");
				act = !m.coreDestroyed && g.Live && g.activeInHierarchy;
			}
			bool want = act && m.mEnabled;
			if (want != m.coreOn) { m.coreOn = want; Magic(m, want ? "OnEnable" : "OnDisable"); }
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (var a in g.GetComponentsInChildren<AudioSource>(true)) a.Sync();
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) Sync(m);
			foreach (var k in g.transform.kids.ToArray()) SyncTree(k.gameObject);
		}

		internal static Component NewComponent(GameObject g, Type t)
		{
			var c = (Component)Serial.Create(t);
			c.gameObject = g;
			g.comps.Add(c);
			return c;
		}

		static readonly Dictionary<(Type, string), (MethodInfo m, Type p)[]> methods = new Dictionary<(Type, string), (MethodInfo, Type)[]>();
		static (MethodInfo m, Type p)[] Methods(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var r)) return r;
			var l = new List<(MethodInfo, Type)>();
			for (var k = t; k != null; k = k.BaseType)
				foreach (var mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters() is var ps && ps.Length <= 1)
						l.Add((mi, ps.Length == 1 ? ps[0].ParameterType : null));
			return methods[(t, name)] = l.ToArray();
		}

		static void Magic(object target, string name)
		{
			foreach (var (mi, p) in Methods(target.GetType(), name))
				if (p == null) { Invoke(target, mi, null, true); return; }
		}

		// Message call: the most-derived method that fits the argument, else the zero-parameter one.
		internal static object Call(object target, string name, bool hasArg, object arg, bool run, out bool received)
		{
			var ms = Methods(target.GetType(), name);
			MethodInfo pick = null;
			object[] args = null;
			if (hasArg)
				foreach (var (mi, p) in ms)
					if (p != null && Fits(p, arg, out var v)) { pick = mi; args = new[] { v }; break; }
			if (pick == null)
				foreach (var (mi, p) in ms) if (p == null) { pick = mi; break; }
			// As Unity: an argument of another type (a float for an int too) is not converted; the call fails.
			if (pick == null && hasArg && ms.Length > 0)
				Debug.LogError($"Failed to call function {name} of class {target.GetType().Name}: a {arg?.GetType().Name} does not fit {ms[0].p?.Name}");
			if (pick == null && !hasArg && ms.Length > 0)
			{
				pick = ms[0].m;
				args = new[] { ms[0].p.IsValueType ? Activator.CreateInstance(ms[0].p) : null };
			}
			received = pick != null;
			return pick == null ? null : Invoke(target, pick, args, run);
		}

		static object Invoke(object target, MethodInfo mi, object[] args, bool run)
		{
			try
			{
				var r = mi.Invoke(target, args);
				if (run && r is IEnumerator e && target is MonoBehaviour mb) { mb.StartCoroutine(e); return null; }
				return r;
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogError(e); }
			return null;
		}

		static bool Fits(Type p, object a, out object v)
		{
			v = a;
			if (a == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
			return p.IsInstanceOfType(a);
		}

		internal static void Send(GameObject g, string name, bool hasArg, object arg, SendMessageOptions options)
		{
			if (g.coreDestroyed || !g.activeInHierarchy) return;
			bool any = false;
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour m && !m.coreDestroyed) { Call(m, name, hasArg, arg, true, out var r); any |= r; }
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {name} has no receiver! ({g.name})");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator e, string method)
		{
			if (e == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
			if (!m.gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{m.name}' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = m, method = method };
			c.stack.Push(e);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour m, Predicate<Coroutine> which)
		{
			foreach (var c in coroutines) if (ReferenceEquals(c.owner, m) && which(c)) c.done = true;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Debug.LogError(x); c.done = true; return; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
				var y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
				return;
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.coreDestroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				bool ready = c.wait is WaitForEndOfFrame ? endOfFrame : !endOfFrame && Time.frameCount > c.frame && c.wait switch
				{
					WaitForSeconds => Time.time >= c.until,
					Coroutine n => n.done,
					WWW w => w.isDone,
					_ => true
				};
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>
		/// Overlap is tested on 2D rectangles, needs no Rigidbody, and only OnTriggerEnter is ever
		/// sent; Unity requires a Rigidbody on one side of the pair and also sends OnTriggerStay
		/// and OnTriggerExit.
		/// </summary>
		static void Triggers()
		{
			var boxes = new List<(BoxCollider b, Rect r)>();
			bool any = false;
			// Objects destroyed in this frame are gone before the next physics step: they touch nothing.
			var dying = new HashSet<Object>(ReferenceEqualityComparer.Instance);
			foreach (var d in doomed) if (d.at <= Time.time) dying.Add(d.o);
			foreach (var g in all)
				if (g.Live && g.activeInHierarchy && !Dying(g.transform, dying))
					foreach (var c in g.comps)
						if (c is BoxCollider b && b.enabled) { boxes.Add((b, b.WorldRect())); any |= b.isTrigger; }
			if (!any) { touching.Clear(); return; }
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				if (!boxes[i].b.isTrigger) continue;
				for (int j = 0; j < boxes.Count; j++)
				{
					if (j == i || j < i && boxes[j].b.isTrigger) continue;
					var (a, b) = i < j ? (boxes[i], boxes[j]) : (boxes[j], boxes[i]);
					if (a.r.xMin < b.r.xMax && b.r.xMin < a.r.xMax && a.r.yMin < b.r.yMax && b.r.yMin < a.r.yMax) now.Add((a.b, b.b));
				}
			}
			var old = touching;
			touching = now;
			foreach (var (a, b) in now)
				if (!old.Contains((a, b)) && !a.coreDestroyed && !b.coreDestroyed)
				{
					Send(a.gameObject, "OnTriggerEnter", true, b, SendMessageOptions.DontRequireReceiver);
					Send(b.gameObject, "OnTriggerEnter", true, a, SendMessageOptions.DontRequireReceiver);
				}
		}

		static bool Dying(Transform t, HashSet<Object> dying)
		{
			for (; t is not null; t = t.parent) if (dying.Contains(t.gameObject)) return true;
			return false;
		}

		internal static void Destroy(Object o, float t)
		{
			if (o is not null && !o.coreDestroyed) doomed.Add((o, Time.time + t));
		}

		static void Reap()
		{
			bool killed = false;
			for (int n = 0; n < 8; n++)
			{
				var due = doomed.FindAll(d => d.at <= Time.time);
				if (due.Count == 0) break;
				doomed.RemoveAll(d => d.at <= Time.time);
				foreach (var d in due) killed |= Kill(d.o);
			}
			if (!killed) return;
			all.RemoveAll(g => g.coreDestroyed);
			behaviours.RemoveAll(m => m.coreDestroyed);
		}

		static bool Kill(Object o)
		{
			if (o.coreDestroyed) return false;
			switch (o)
			{
				case GameObject g:
					KillTree(g);
					g.transform.p?.kids.Remove(g.transform);
					g.transform.p = null;
					break;
				case Transform t:
					Debug.LogError($"Can't destroy the Transform of '{t.name}'; destroy the game object instead.");
					return false;
				case Component c:
					End(c);
					c.gameObject.comps.Remove(c);
					break;
				default:
					o.coreDestroyed = true;
					break;
			}
			return true;
		}

		static void KillTree(GameObject g)
		{
			var cs = g.comps.ToArray();
			foreach (var c in cs) if (c is MonoBehaviour m && m.coreOn) { m.coreOn = false; Magic(m, "OnDisable"); }
			foreach (var c in cs) End(c);
			foreach (var k in g.transform.kids.ToArray()) KillTree(k.gameObject);
			g.coreDestroyed = true;
		}

		static void End(Component c)
		{
			if (c is MonoBehaviour m)
			{
				if (m.coreOn) { m.coreOn = false; Magic(m, "OnDisable"); }
				StopCoroutines(m, _ => true);
				invokes.RemoveAll(i => ReferenceEquals(i.m, m));
				if (m.coreAwoken) Magic(m, "OnDestroy");
			}
			c.coreDestroyed = true;
		}

		internal static Object Clone(Object o, Vector3? position, Quaternion rotation)
		{
			if (o is null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = o as GameObject ?? (o as Component)?.gameObject;
			if (src is null)
			{
				var copy = (Object)Serial.Create(o.GetType());
				Serial.Copy(o, copy, null);
				copy.name = o.name + "(Clone)";
				if (copy is ScriptableObject) Magic(copy, "OnEnable");
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			var root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.lp = position ?? src.transform.position;
			root.transform.lr = position.HasValue ? rotation : src.transform.rotation;
			foreach (var (a, b) in pairs) Serial.Copy(a, b, map);
			foreach (var (_, b) in pairs) if (b is MonoBehaviour m) behaviours.Add(m);
			SyncTree(root);
			return (Object)map[o];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(s.name) { layer = s.layer, activeSelfField = s.activeSelfField };
			var (st, t) = (s.transform, g.transform);
			map[s] = g;
			map[st] = t;
			(t.lp, t.lr, t.ls) = (st.lp, st.lr, st.ls);
			if (parent is not null) { t.p = parent; parent.kids.Add(t); }
			foreach (var c in s.comps)
				if (c is not Transform && !c.coreDestroyed) pairs.Add((c, (Component)(map[c] = NewComponent(g, c.GetType()))));
			foreach (var k in st.kids) CloneTree(k.gameObject, t, map, pairs);
			return g;
		}
	}
}
