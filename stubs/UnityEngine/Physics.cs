// Plain stand-in for the Unity engine's orthographic Camera and 2D colliders: the mapping between
// world, viewport and screen, and the point test; nothing is rendered.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		Rect? _pixelRect;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				return Engine.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
					.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public Rect pixelRect {
			get { return _pixelRect ?? new Rect(0, 0, Screen.width, Screen.height); }
			set { _pixelRect = value; }
		}

		float HalfWidth {
			get { return orthographicSize * pixelRect.width / pixelRect.height; }
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x / HalfWidth / 2 + 0.5f, d.y / orthographicSize / 2 + 0.5f, d.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float vx = (position.x - r.x) / r.width, vy = (position.y - r.y) / r.height;
			return transform.position + new Vector3((vx - 0.5f) * 2 * HalfWidth, (vy - 0.5f) * 2 * orthographicSize, position.z);
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 point)
		{
			Vector3 centre = transform.position, scale = transform.lossyScale;
			return System.Math.Abs(point.x - centre.x) <= size.x * System.Math.Abs(scale.x) / 2
				&& System.Math.Abs(point.y - centre.y) <= size.y * System.Math.Abs(scale.y) / 2;
		}
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public static class Physics2D
	{
		/// <summary>The first enabled collider of an active object whose box holds the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider2D>())
				.FirstOrDefault(c => c.enabled && c.Contains(point));
		}
	}
}
