/*
 * Copies the player train's formatted speed string into this object's TextMesh every frame.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour {
	TextMesh textmesh;

	void Start() {
		textmesh = GetComponent<TextMesh>();
	}

	void Update() {
		textmesh.text = Train.player.trainController.speedometer;
	}
}
