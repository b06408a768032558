using UnityEngine;

public static class Extensions
{
	public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component, new()
	{
		T component = gameObject.GetComponent<T>();
		return component != null ? component : gameObject.AddComponent<T>();
	}

	// Turns the transform about z so that its x axis points at the target.
	public static void LookAt2D(this Transform transform, Vector3 target)
	{
		Vector3 way = target - transform.position;
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(way.y, way.x) * Mathf.Rad2Deg));
	}
}
