using UnityEngine;

/// <summary>
/// The driver's controls: vertical is the throttle from 0 to 1, which UISpeedLeveler moves.
/// </summary>
public class TrainUserControls : MonoBehaviour {
	public float vertical;
	public Camera cabCamera;

	/// <summary>
	/// Back to the cab view after a station's camera.
	/// </summary>
	public void GoInside()
	{
		cabCamera.gameObject.SetActive(true);
	}
}
