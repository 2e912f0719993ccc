using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A route is an ordered list of child points linked to follow-on routes by direction.
/// </summary>
public class Route : MonoBehaviour
{
	[Serializable]
	public class RoutesDefenition
	{
		public RouteDirection direction;
		public Route route;
	}
	[Serializable]
	public class RoutesList
	{
		public RoutesDefenition[] items = new RoutesDefenition[0];
		/// <summary>
		/// Returns the first route listed for that direction, or null if none matches.
		/// </summary>
		public Route GetRoute(RouteDirection direction)
		{
			RoutesDefenition[] array = items;
			foreach (RoutesDefenition routesDefenition in array)
			{
				if (routesDefenition.direction == direction)
				{
					return routesDefenition.route;
				}
			}
			return null;
		}
	}
	private static System.Collections.Generic.List<Route> TotalRoutes;
	public Color gizmosColor;
	public System.Collections.Generic.List<Transform> points;
	[SerializeField]
	public RoutesList routes;
	public void GetPoints()
	{
		points = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			points.Add(base.transform.GetChild(i));
		}
	}
	public void SortPoints()
	{
		// Sorting by distance from the first point keeps the order only for roughly straight
		// routes; each point is renamed to its index.
		Utils.TransformDistanceCompararer c = new Utils.TransformDistanceCompararer(points[0].position);
		points.Sort((System.Collections.Generic.IComparer<Transform>)c);
		for (int i = 0; i < points.Count; i++)
		{
			((UnityEngine.Object)points[i]).name = i.ToString();
		}
	}
	/// <summary>
	/// Adds a midpoint between each neighbouring pair and re-sorts, then smooths each interior
	/// point with Catmull-Rom over four consecutive points.
	/// </summary>
	public void SmoothRoute()
	{
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < points.Count - 1; i++)
		{
			Transform transform = Utils.CreateEmpty(base.transform).transform;
			transform.position = Vector3.Lerp(points[i].position, points[i + 1].position, 0.5f);
			list.Add(transform);
		}
		points.AddRange((System.Collections.Generic.IEnumerable<Transform>)list);
		SortPoints();
		// The last few points are left unsmoothed.
		for (int j = 0; j < points.Count - 4; j++)
		{
			Vector3 position = points[j].position;
			Vector3 position2 = points[j + 1].position;
			Vector3 position3 = points[j + 2].position;
			Vector3 position4 = points[j + 3].position;
			points[j + 1].position = Utils.CatmullRom(position, position2, position3, position4, 0.5f);
		}
	}
	private void Start()
	{
	}
	private void Update()
	{
	}
	/// <summary>
	/// The route cache is filled on first call and again once a cached route is gone, as after
	/// another level load; routes added in between are not found.
	/// </summary>
	public static Route GetNearestRoute(Vector3 pos)
	{
		if (TotalRoutes == null || TotalRoutes.Exists((Route r) => !(bool)r))
		{
			TotalRoutes = new System.Collections.Generic.List<Route>((System.Collections.Generic.IEnumerable<Route>)UnityEngine.Object.FindObjectsOfType<Route>());
		}
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
		foreach (Route totalRoute in TotalRoutes)
		{
			list.Add(totalRoute.transform);
			Debug.Log((object)((UnityEngine.Object)totalRoute).name);
		}
		Utils.TransformDistanceCompararer c = new Utils.TransformDistanceCompararer(pos);
		list.Sort((System.Collections.Generic.IComparer<Transform>)c);
		return ((Component)list[0]).GetComponent<Route>();
	}
	private void OnDrawGizmos()
	{
		if (((Behaviour)this).enabled)
		{
			for (int i = 0; i < points.Count - 1; i++)
			{
				Gizmos.color = gizmosColor;
				Gizmos.DrawLine(points[i].position, points[i + 1].position);
			}
		}
	}
}
