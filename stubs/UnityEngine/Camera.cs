// Stand-in for UnityEngine.Camera: orthographic screen/world mapping (Unity is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5, depth;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		float mAspect = -1;
		public float aspect { get => mAspect > 0 ? mAspect : (float)W / H; set => mAspect = value; }
		public void Render() { }
		static int W => Screen.width > 0 ? Screen.width : 1;
		static int H => Screen.height > 0 ? Screen.height : 1;

		public static Camera[] allCameras
		{
			get
			{
				var l = new List<Camera>();
				foreach (var g in Engine.all)
					if (g.Live && g.activeInHierarchy)
						foreach (var c in g.comps) if (c is Camera cam && cam.enabled) l.Add(cam);
				return l.ToArray();
			}
		}

		// The live camera named "Main Camera", else the one with the lowest depth.
		public static Camera main
		{
			// Unity instead returns the first enabled camera tagged MainCamera, and null when no
			// camera has that tag.
			get
			{
				Camera best = null;
				foreach (var c in allCameras)
				{
					if (c.name == "Main Camera") return c;
					if (best is null || c.depth < best.depth) best = c;
				}
				return best;
			}
		}

		/// <summary>
		/// Always orthographic and unrotated here; Unity also handles perspective cameras and the
		/// camera's rotation.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var p = transform.position;
			return new Vector3(p.x + (v.x * 2 - 1) * orthographicSize * aspect, p.y + (v.y * 2 - 1) * orthographicSize, p.z + v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var p = transform.position;
			return new Vector3(((w.x - p.x) / (orthographicSize * aspect) + 1) / 2, ((w.y - p.y) / orthographicSize + 1) / 2, w.z - p.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / W, s.y / H, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * W, v.y * H, v.z);
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
		public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward);
	}
}
