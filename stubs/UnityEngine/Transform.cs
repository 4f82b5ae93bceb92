// Stand-in for UnityEngine.Transform: the hierarchy and its local/world values (Unity is not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();
		internal Transform() { }

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position { get => p is null ? lp : p.TransformPoint(lp); set => lp = p is null ? value : p.InverseTransformPoint(value); }
		public Quaternion rotation { get => p is null ? lr : p.rotation * lr; set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => p is null ? ls : Vector3.Scale(p.lossyScale, ls);

		public Vector3 TransformPoint(Vector3 v)
		{
			v = lp + lr * Vector3.Scale(ls, v);
			return p is null ? v : p.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			if (p is not null) v = p.InverseTransformPoint(v);
			return Div(Quaternion.Inverse(lr) * (v - lp), ls);
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		public Transform parent { get => p; set => SetParent(value, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, p)) return;
			for (var t = parent; t is not null; t = t.p)
				if (ReferenceEquals(t, this)) { Debug.LogError($"Cannot parent {name} under its own child"); return; }
			var wp = position; var wr = rotation; var ws = lossyScale;
			p?.kids.Remove(this);
			p = parent;
			p?.kids.Add(this);
			if (worldPositionStays)
			{
				rotation = wr;
				position = wp;
				ls = p is null ? ws : Div(ws, p.lossyScale);
			}
			Engine.SyncTree(gameObject);
		}
		public Transform root { get { var t = this; while (t.p is not null) t = t.p; return t; } }
		public int childCount => kids.Count;
		/// <summary>
		/// An out-of-range index throws ArgumentOutOfRangeException from the list here, where Unity
		/// throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) => kids[index];
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
				if ((t = t.kids.Find(k => k.name == part)) is null) return null;
			return t;
		}
		public bool IsChildOf(Transform parent)
		{
			for (var t = this; t is not null; t = t.p) if (ReferenceEquals(t, parent)) return true;
			return false;
		}
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < kids.Count; i++) yield return kids[i];
		}
	}
}
