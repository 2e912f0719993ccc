using UnityEngine;

/// <summary>
/// The trigger changes cabin light intensity at a station. sti keeps the original tunnel value so
/// it can be restored on exit.
/// </summary>
public class LightZone : MonoBehaviour {
	TrainLights tl;
	float sti;

	void Start () {
		
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.GetComponentInParent<Train>() == Train.player) {
			// Init runs lazily on the first player contact, because TrainLights exists only once
			// the train has spawned.
			if (!tl) {
				Init();
			}

			tl.tunnelIntensity = tl.stationIntensity;
			tl.onStation = true;
		}
	}

	void OnTriggerExit(Collider col) {
		if (col.GetComponentInParent<Train>() == Train.player) {
			if (!tl) {
				Init();
			}

			tl.tunnelIntensity = sti;
			// Set, not cleared: off a station TrainLights then fades again, to the restored value.
			tl.onStation = true;
			// The zone destroys itself after a single pass.
			Destroy(gameObject);
		}
	}

	void Init() {
		tl = FindObjectOfType<TrainLights>();
		sti = tl.tunnelIntensity;
	}
}
