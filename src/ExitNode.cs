using UnityEngine;

/// <summary>
/// Marker component; left is a flag for which side the exit is on.
/// </summary>
public class ExitNode : MonoBehaviour {

	public bool left = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
