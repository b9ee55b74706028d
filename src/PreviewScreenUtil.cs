using UnityEngine;

/// <summary>
/// Screen-space helpers for layout scripts.
/// </summary>
public static class PreviewScreenUtil
{
	/// <summary>
	/// The object's rectangle on screen in pixels, from its renderer's world bounds (or its
	/// collider's when it has no renderer) through Camera.main.
	/// </summary>
	public static Rect getObjectBounds(GameObject obj)
	{
		Renderer renderer = obj.GetComponent<Renderer>();
		Bounds bounds = (renderer != null) ? renderer.bounds : obj.GetComponent<Collider>().bounds;
		Vector3 min = Camera.main.WorldToScreenPoint(bounds.min);
		Vector3 max = Camera.main.WorldToScreenPoint(bounds.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
}
