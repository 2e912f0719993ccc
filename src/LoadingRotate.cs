using UnityEngine;

public class LoadingRotate : MonoBehaviour {
	Transform tform;
	public float speed = 256f;

	// Use this for initialization
	void Start () {
		tform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// speed is in degrees per second; deltaTime keeps it independent of frame rate.
		tform.Rotate(Vector3.forward, speed * Time.deltaTime, Space.Self);
	}
}
