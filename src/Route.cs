/*
 * Describes a track route as a list of point transforms, plus a table that maps each
 * RouteDirection to the route that follows. Helpers collect, sort and smooth the points.
 * GetNearestRoute picks the route whose own transform is closest to a position. Followers walk the
 * points and use the table at a route's end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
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
		/// Returns the route of the first entry that matches, or null when none does, which
		/// includes an empty table.
		/// </summary>
		public Route GetRoute(RouteDirection direction)
		{
			foreach (RoutesDefenition definition in items)
			{
				if (definition.direction == direction)
				{
					return definition.route;
				}
			}
			return null;
		}
	}
	private static List<Route> TotalRoutes;
	public Color gizmosColor;
	public List<Transform> points;
	[SerializeField]
	public RoutesList routes;
	/// <summary>
	/// Replaces any previous list with the direct children in hierarchy order.
	/// </summary>
	public void GetPoints()
	{
		points = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			points.Add(transform.GetChild(i));
		}
	}
	public void SortPoints()
	{
		// Sorts by distance from the current first point, so the result is a path order only if
		// the points spread out from that end. Each point is then renamed to its index.
		Utils.TransformDistanceCompararer c = new Utils.TransformDistanceCompararer(points[0].position);
		points.Sort(c);
		for (int i = 0; i < points.Count; i++)
		{
			points[i].name = i.ToString();
		}
	}
	/// <summary>
	/// Inserts a midpoint between each neighbouring pair and re-sorts. Each interior point then
	/// moves to the Catmull-Rom value at t = 0.5 of its four-point window. With 3 points this makes
	/// 5, the loop runs only for j = 0, and only point 1 moves.
	/// </summary>
	public void SmoothRoute()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < points.Count - 1; i++)
		{
			Transform midpoint = Utils.CreateEmpty(transform).transform;
			midpoint.position = Vector3.Lerp(points[i].position, points[i + 1].position, 0.5f);
			list.Add(midpoint);
		}
		points.AddRange(list);
		SortPoints();
		// Moves happen in order, so each later window reads points that have already moved.
		for (int j = 0; j < points.Count - 4; j++)
		{
			points[j + 1].position = Utils.CatmullRom(points[j].position, points[j + 1].position, points[j + 2].position, points[j + 3].position, 0.5f);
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
		if (TotalRoutes == null || TotalRoutes.Exists(r => !r))
		{
			TotalRoutes = new List<Route>(FindObjectsOfType<Route>());
		}
		List<Transform> list = new List<Transform>();
		foreach (Route route in TotalRoutes)
		{
			list.Add(route.transform);
			Debug.Log(route.name);
		}
		Utils.TransformDistanceCompararer c = new Utils.TransformDistanceCompararer(pos);
		list.Sort(c);
		// Nearness is measured to the route's transform, not to its points; with no routes,
		// list[0] throws.
		return list[0].GetComponent<Route>();
	}
	private void OnDrawGizmos()
	{
		if (enabled)
		{
			// Draws a segment between each pair of consecutive points, in list order.
			for (int i = 0; i < points.Count - 1; i++)
			{
				Gizmos.color = gizmosColor;
				Gizmos.DrawLine(points[i].position, points[i + 1].position);
			}
		}
	}
}
