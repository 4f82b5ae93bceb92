// Stand-in for the iTween tweening library (written from its callers here).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// Members 0-20 are (In, Out, InOut) triples of the curves in Curves; Ease relies on this order.
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce, easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack, elastic, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	public enum LoopType { none, loop, pingPong }

	enum K { Move, MoveAdd, Rotate, Scale, ShakePos, ShakeRot, Punch, Value }

	K kind;
	Hashtable args;
	float time, delay, elapsed, total;
	bool begun, dead, realTime, local, reverse;
	EaseType ease;
	LoopType loop;
	Vector3 v0, v1;
	Vector3[] pts;
	float[] lens;
	object from, to;

	public static Hashtable Hash(params object[] a)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < a.Length; i += 2) h[a[i]] = a[i + 1];
		return h;
	}

	public static void MoveTo(GameObject go, Hashtable h) { Launch(go, h, K.Move); }
	public static void MoveAdd(GameObject go, Hashtable h) { Launch(go, h, K.MoveAdd); }
	public static void RotateAdd(GameObject go, Hashtable h) { Launch(go, h, K.Rotate); }
	public static void ScaleTo(GameObject go, Hashtable h) { Launch(go, h, K.Scale); }
	public static void ValueTo(GameObject go, Hashtable h) { Launch(go, h, K.Value); }
	public static void ShakePosition(GameObject go, Hashtable h) { Launch(go, h, K.ShakePos); }
	public static void ShakeRotation(GameObject go, Hashtable h) { Launch(go, h, K.ShakeRot); }
	public static void PunchScale(GameObject go, Vector3 amount, float time) { Launch(go, Hash("amount", amount, "time", time), K.Punch); }

	public static void Stop(GameObject go)
	{
		foreach (var t in go.GetComponents<iTween>()) t.Kill();
	}

	static K Group(K k) { return k == K.MoveAdd ? K.Move : k; }

	static T Enum<T>(object o, T d) { return o is string s ? (T)System.Enum.Parse(typeof(T), s, true) : o is T e ? e : d; }

	static void Launch(GameObject go, Hashtable h, K k)
	{
		// Like iTween's argument cleanup: lower-case keys, int and double values become float.
		var a = new Hashtable();
		foreach (DictionaryEntry d in h) a[d.Key.ToString().ToLower()] = d.Value is int i ? (float)i : d.Value is double x ? (float)x : d.Value;
		if (k != K.Value) foreach (var t in go.GetComponents<iTween>()) if (Group(t.kind) == Group(k)) t.Kill();
		var n = go.AddComponent<iTween>();
		n.kind = k;
		n.args = a;
		n.time = a["time"] is float f ? f : 1;
		n.delay = a["delay"] is float dl ? dl : 0;
		n.realTime = a["ignoretimescale"] is bool b && b;
		n.ease = Enum(a["easetype"], EaseType.easeOutExpo);
		n.loop = Enum(a["looptype"], LoopType.none);
	}

	void Kill()
	{
		if (dead) return;
		dead = true;
		if (begun && kind >= K.ShakePos && kind <= K.Punch) Set(v0);
		Destroy(this);
	}

	void Update()
	{
		if (dead) return;
		float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0)
		{
			delay -= dt;
			if (delay > 0) return;
			dt = -delay;
		}
		if (!begun) { begun = true; Begin(); }
		elapsed += dt;
		float p = time > 0 ? System.MathF.Min(1, elapsed / time) : 1;
		Apply(reverse ? 1 - p : p);
		if (p < 1) return;
		if (loop == LoopType.none) Kill();
		else { elapsed = 0; if (loop == LoopType.pingPong) reverse = !reverse; }
		Call("oncomplete", null);
	}

	void Begin()
	{
		float speed = args["speed"] is float s ? s : 0;
		if (kind == K.Value)
		{
			from = args["from"];
			to = args["to"];
			if (speed > 0) time = Dist(F(from), F(to)) / speed;
			return;
		}
		local = kind != K.MoveAdd && args["islocal"] is bool b && b;
		v0 = Get();
		var amount = args["amount"] is Vector3 am ? am : Vector3.zero;
		switch (kind)
		{
			// MoveAdd is in the object's own space at the start (iTween's default Space.Self).
			case K.MoveAdd: v1 = v0 + transform.rotation * amount; break;
			case K.Rotate: v1 = v0 + amount; break;
			case K.Scale: v1 = Target(v0, "scale"); break;
			case K.Move:
				if (args["path"] is Vector3[] path)
				{
					// Starts from the current position, as iTween's default movetopath does.
					pts = new Vector3[path.Length + 1];
					pts[0] = v0;
					path.CopyTo(pts, 1);
					lens = new float[path.Length];
					for (int i = 0; i < lens.Length; i++) total += lens[i] = Vector3.Distance(pts[i], pts[i + 1]);
					v1 = pts[path.Length];
				}
				else v1 = Target(v0, "position");
				break;
			default: v1 = amount; break;
		}
		if (speed > 0 && kind <= K.Scale) time = (pts != null ? total : Vector3.Distance(v0, v1)) / speed;
	}

	Vector3 Target(Vector3 c, string key)
	{
		if (args[key] is Vector3 v) c = v;
		if (args["x"] is float x) c.x = x;
		if (args["y"] is float y) c.y = y;
		if (args["z"] is float z) c.z = z;
		return c;
	}

	Vector3 Get()
	{
		var t = transform;
		switch (kind)
		{
			case K.Scale: case K.Punch: return t.localScale;
			case K.Rotate: case K.ShakeRot: return t.localEulerAngles;
			default: return local ? t.localPosition : t.position;
		}
	}

	void Set(Vector3 v)
	{
		var t = transform;
		switch (kind)
		{
			case K.Scale: case K.Punch: t.localScale = v; break;
			case K.Rotate: case K.ShakeRot: t.localEulerAngles = v; break;
			default: if (local) t.localPosition = v; else t.position = v; break;
		}
	}

	void Apply(float p)
	{
		float e = Ease(ease, p);
		object val = null;
		switch (kind)
		{
			case K.Value:
				if (p >= 1) val = to;
				else if (p <= 0) val = from;
				else
				{
					float[] a = F(from), b = F(to);
					for (int i = 0; i < a.Length; i++) a[i] += (b[i] - a[i]) * e;
					val = Make(from, a);
				}
				break;
			case K.ShakePos: case K.ShakeRot:
				var r = v1 * (1 - p);
				Set(p >= 1 ? v0 : v0 + new Vector3(Random.Range(-r.x, r.x), Random.Range(-r.y, r.y), Random.Range(-r.z, r.z)));
				break;
			case K.Punch: Set(p >= 1 ? v0 : v0 + v1 * (System.MathF.Sin(p * System.MathF.PI * 6) * (1 - p))); break;
			default: Set(p >= 1 ? v1 : p <= 0 ? v0 : pts != null ? OnPath(e) : v0 + (v1 - v0) * e); break;
		}
		Call("onupdate", val);
	}

	/// <summary>
	/// Moves along straight segments, placed by length along the path. Real iTween instead follows
	/// a Catmull-Rom curve through the points.
	/// </summary>
	Vector3 OnPath(float e)
	{
		float d = e * total;
		int i = 0;
		for (; i < lens.Length - 1 && d > lens[i]; i++) d -= lens[i];
		return pts[i] + (pts[i + 1] - pts[i]) * (lens[i] > 0 ? d / lens[i] : 1);
	}

	void Call(string key, object val)
	{
		if (!(args[key] is string m)) return;
		var go = args[key + "target"] as GameObject ?? gameObject;
		var o = SendMessageOptions.DontRequireReceiver;
		if (val != null) go.SendMessage(m, val, o);
		else if (args.ContainsKey(key + "params")) go.SendMessage(m, args[key + "params"], o);
		else go.SendMessage(m, o);
	}

	/// <summary>
	/// Handles only float, Vector2, Vector3 and Color. Real iTween's ValueTo also interpolates a
	/// Rect, which this stub does not.
	/// </summary>
	static float[] F(object o)
	{
		return o is float f ? new[] { f } : o is Vector3 v ? new[] { v.x, v.y, v.z } : o is Vector2 w ? new[] { w.x, w.y }
			: o is Color c ? new[] { c.r, c.g, c.b, c.a } : new float[0];
	}

	static object Make(object like, float[] a)
	{
		return like is float ? a[0] : like is Vector3 ? new Vector3(a[0], a[1], a[2]) : like is Vector2 ? (object)new Vector2(a[0], a[1])
			: new Color(a[0], a[1], a[2], a[3]);
	}

	static float Dist(float[] a, float[] b)
	{
		float s = 0;
		for (int i = 0; i < a.Length; i++) s += (b[i] - a[i]) * (b[i] - a[i]);
		return System.MathF.Sqrt(s);
	}

	// Penner's "in" curves: quad, cubic, quart, quint, sine, expo, circ, bounce, back, elastic.
	static readonly System.Func<float, float>[] Curves = {
		t => t * t, t => t * t * t, t => t * t * t * t, t => t * t * t * t * t,
		t => 1 - System.MathF.Cos(t * System.MathF.PI / 2),
		t => t <= 0 ? 0 : System.MathF.Pow(2, 10 * t - 10),
		t => 1 - System.MathF.Sqrt(1 - t * t),
		t => 1 - OutBounce(1 - t),
		t => t * t * (2.70158f * t - 1.70158f),
		t => t <= 0 || t >= 1 ? t : -System.MathF.Pow(2, 10 * t - 10) * System.MathF.Sin((10 * t - 10.75f) * System.MathF.PI * 2 / 3),
	};

	static float OutBounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		return t < 1 / d ? n * t * t : t < 2 / d ? n * (t -= 1.5f / d) * t + .75f : t < 2.5f / d ? n * (t -= 2.25f / d) * t + .9375f : n * (t -= 2.625f / d) * t + .984375f;
	}

	static float Ease(EaseType type, float t)
	{
		int i = (int)type, g, m;
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.spring: return (System.MathF.Sin(t * System.MathF.PI * (.2f + 2.5f * t * t * t)) * System.MathF.Pow(1 - t, 2.2f) + t) * (1 + 1.2f * (1 - t));
			case EaseType.punch: return 1 - System.MathF.Cos(t * System.MathF.PI * 6) * (1 - t);
			case EaseType.bounce: g = 7; m = 1; break;
			case EaseType.elastic: g = 9; m = 1; break;
			default:
				if (i < 21) { g = i / 3; m = i % 3; }
				else if (i < 27) { g = 7; m = i - 24; }
				else if (i < 30) { g = 8; m = i - 27; }
				else { g = 9; m = i - 31; }
				break;
		}
		var f = Curves[g];
		return m == 0 ? f(t) : m == 1 ? 1 - f(1 - t) : t < .5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
	}
}
