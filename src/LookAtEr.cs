using UnityEngine;

public class LookAtEr : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Points at the target every physics step; target must be set.
	/// </summary>
	void FixedUpdate () {
		transform.LookAt(target);
	}
}
