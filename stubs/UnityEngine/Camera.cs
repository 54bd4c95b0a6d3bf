// Stand-in for the Unity engine: Camera (draws nothing; keeps its settings and projects points from its transform).
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, depth;
		public bool orthographic;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		[SerializeField] float fixedAspect;

		public static Camera main => FindObjectsOfType<Camera>().Where(c => c.enabled && c.gameObject.CompareTag("MainCamera")).OrderBy(c => c.depth).FirstOrDefault();

		/// <summary>
		/// pixelRect is private here, while Unity's Camera exposes it as a public property.
		/// </summary>
		Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
		}
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		public float aspect { get => fixedAspect > 0 ? fixedAspect : pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1f; set => fixedAspect = value; }

		// half size of the view at distance d along the camera's forward axis
		Vector2 Half(float d)
		{
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * d;
			return new Vector2(h * aspect, h);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			var h = Half(l.z);
			return new Vector3((l.x / h.x + 1) * 0.5f, (l.y / h.y + 1) * 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var h = Half(v.z);
			return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z);
		}
		/// <summary>
		/// This conversion and its reverse are private here, while Unity exposes both as public
		/// Camera methods.
		/// </summary>
		Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(v.x * r.width + r.x, v.y * r.height + r.y, v.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Ray ScreenPointToRay(Vector3 s)
		{
			var v = ScreenToViewportPoint(s);
			var o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}
	}
}
