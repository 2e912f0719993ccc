using UnityEngine;

/// <summary>
/// The trigger changes cabin light intensity at a station. savedTunnelIntensity keeps the original
/// tunnel value so it can be restored on exit.
/// </summary>
public class LightZone : MonoBehaviour {
	TrainLights trainLights;
	float savedTunnelIntensity;

	void Start () {
		
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.GetComponentInParent<Train>() == Train.player) {
			// Init runs lazily on the first player contact, because TrainLights exists only once
			// the train has spawned.
			if (!trainLights) {
				Init();
			}

			trainLights.tunnelIntensity = trainLights.stationIntensity;
			trainLights.onStation = true;
		}
	}

	void OnTriggerExit(Collider col) {
		if (col.GetComponentInParent<Train>() == Train.player) {
			if (!trainLights) {
				Init();
			}

			trainLights.tunnelIntensity = savedTunnelIntensity;
			// Set, not cleared: off a station TrainLights then fades again, to the restored value.
			trainLights.onStation = true;
			// The zone destroys itself after a single pass.
			Destroy(gameObject);
		}
	}

	void Init() {
		trainLights = FindObjectOfType<TrainLights>();
		savedTunnelIntensity = trainLights.tunnelIntensity;
	}
}
