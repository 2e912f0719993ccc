/*
 * Sets the speed limit when the player train enters, using the settings entry whose forward flag
 * matches the route direction. If several match, the last one wins; if none match, the limit stays
 * as it is.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TrainSpeedArea : MonoBehaviour {

	public Settings[] settings;

	void OnTriggerEnter(Collider col) {
		Train t = col.GetComponentInParent<Train>();

		if(t && Train.player == t) {
			for (int i = 0; i < settings.Length; i++) {
				if(settings[i].forward == t.trainController.follower.forward) {
					TrainSpeedControlManager.Instance.currentSpeedLimit = settings[i].speedLimit;
				}
			}
		}
	}

	[System.Serializable]
	public class Settings {
		public bool forward;
		public TrainSpeedControlManager.SpeedLimit speedLimit;
	}

	
}
