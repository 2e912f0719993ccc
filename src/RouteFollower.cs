/*
 * Moves a look-at target along a route's points. Each physics step eases the target toward the
 * current point. Once this object is within damper of that point, the follower advances one point
 * in its travel direction. At the forward end it switches to the route linked for direction; at
 * the backward end it switches to prevRoute.
 */
using UnityEngine;
public class RouteFollower : MonoBehaviour
{
	public bool forward;
	public RouteDirection direction;
	public Transform target;
	public Route currentRoute;
	public Transform currentPoint;
	public Route prevRoute;
	public float damper = 1f;
	private void Start()
	{
		if (!target)
		{
			// Without an assigned target, an empty object is placed 10 units ahead. Unparenting
			// keeps the target from moving with this object.
			target = Utils.CreateEmpty(transform).transform;
			target.position = transform.position + transform.forward * 10f;
		}
		target.parent = null;
		if (!currentRoute)
		{
			currentRoute = Route.GetNearestRoute(transform.position);
		}
		// The backward fallback is the object found by the Route tag, wherever it lies.
		prevRoute = GameObject.FindGameObjectWithTag("Route").GetComponent<Route>();
	}
	private void FixedUpdate()
	{
		if (currentPoint)
		{
			// Closes 5 × deltaTime of the gap each step; at a 0.02 s step that is 10% of the
			// remaining distance.
			target.position = Vector3.Lerp(target.position, currentPoint.position, 5f * Time.deltaTime);
			if (Vector3.Distance(transform.position, currentPoint.position) < damper)
			{
				NextPoint();
			}
		}
	}
	private void NextPoint()
	{
		// IndexOf gives -1 when currentPoint is not on this route, so forward travel then goes to
		// point 0.
		int index = currentRoute.points.IndexOf(currentPoint);
		if (forward)
		{
			if (index + 1 < currentRoute.points.Count)
			{
				currentPoint = currentRoute.points[index + 1];
			}
			else
			{
				NextRoute();
			}
		}
		else if (index - 1 >= 0)
		{
			currentPoint = currentRoute.points[index - 1];
		}
		else
		{
			// Reaching the start while moving backward on the first-time tutorial wins the level
			// once; the follower then switches to prevRoute.
			if (Tutorial.isFirstTime)
			{
				Tutorial.isFirstTime = false;
				NGameMenu.Instance.OnWon();
			}
			PrevRoute();
		}
	}
	private void PrevRoute()
	{
		if (prevRoute)
		{
			currentRoute = prevRoute;
			// direction is reset after each switch, so a new one must be set before the next route
			// end.
			direction = RouteDirection.Unknown;
			if (currentRoute)
			{
				if (forward)
				{
					currentPoint = currentRoute.points[0];
				}
				else
				{
					currentPoint = currentRoute.points[currentRoute.points.Count - 1];
				}
			}
		}
	}
	private void NextRoute()
	{
		// An unset or unmatched direction gives null, which clears currentPoint and stops the
		// advance.
		currentRoute = currentRoute.routes.GetRoute(direction);
		direction = RouteDirection.Unknown;
		if (currentRoute)
		{
			if (forward)
			{
				currentPoint = currentRoute.points[0];
			}
			else
			{
				currentPoint = currentRoute.points[currentRoute.points.Count - 1];
			}
		}
		else
		{
			currentPoint = null;
		}
	}
}
