/// <summary>
/// The branch a route follower takes at the end of a route; Unknown takes the route listed for no
/// branch.
/// </summary>
public enum RouteDirection
{
	Unknown,
	Left,
	Right
}
