using UnityEngine;

/// <summary>
/// One set of doors on one side of a car; DoorsController opens and closes it.
/// </summary>
public class Doors : MonoBehaviour {
	public bool isOpen;
}
