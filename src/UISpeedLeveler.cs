using UnityEngine;

/// <summary>
/// The throttle lever: Up and Down held move it between 0 and 1. In autobot mode it follows the
/// recommended speed instead.
/// </summary>
public class UISpeedLeveler : MonoBehaviour {
	public static bool autobotMode;

	// Lever travel per second while an arrow is held.
	public float leverSpeed = 0.5f;

	void Update () {
		TrainUserControls controls = Train.player.trainUserController;
		if (autobotMode) {
			controls.vertical = TrainSpeedControlManager.Instance.speedRecomendation / Train.player.trainController.maxSpeed;
		} else {
			if (Input.GetKey(KeyCode.UpArrow)) {
				controls.vertical += leverSpeed * Time.deltaTime;
			}
			if (Input.GetKey(KeyCode.DownArrow)) {
				controls.vertical -= leverSpeed * Time.deltaTime;
			}
		}
		controls.vertical = Mathf.Clamp01(controls.vertical);
	}
}
