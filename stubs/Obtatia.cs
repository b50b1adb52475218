// Stand-in for OBTATIA's Transform extension FindRectFromQuad: the rect on screen of a quad's bounds.
using UnityEngine;

namespace OBTATIA
{
	public static class QuadExtensions
	{
		/// <summary>The quad's bounds (its position, its scale as size) through the camera's world-to-screen mapping.</summary>
		public static Rect FindRectFromQuad(this Transform quad, Camera camera)
		{
			Vector3 half = quad.localScale * 0.5f;
			Vector3 min = camera.WorldToScreenPoint(quad.position - half);
			Vector3 max = camera.WorldToScreenPoint(quad.position + half);
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}
}
