/*
 * Fades the player's cabin lights between tunnel and station intensity. Each frame it compares
 * onStation with whether the player has a current station, picks a new target when they differ,
 * and eases every light toward that target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrainLights : MonoBehaviour {
	public float tunnelIntensity;
	public float stationIntensity;
	public List<Light> lights;

	public bool onStation;

	float startIntensity;
	float curIntensity;
	float targetIntensity;

	void Start () {
		// The component is removed when no lights are set, which also guarantees that lights[0]
		// exists for SwitchIntensity.
		if(lights.Count <= 0) {
			DestroyImmediate(this);
		}
	}

	void Update() {
		if (onStation) {
			if (!Train.player.currentStation) {
				SwitchIntensity(false);
			}
		} else {
			if (Train.player.currentStation) {
				SwitchIntensity(true);
			}
		}

		if (Mathf.Abs(targetIntensity - curIntensity) > float.Epsilon) {
			// Lerp by Time.deltaTime moves a fraction of the remaining gap each frame, so the fade
			// slows as it nears the target.
			curIntensity = Mathf.Lerp(curIntensity, targetIntensity, Time.deltaTime);

			foreach (Light item in lights) {
				item.intensity = curIntensity;
			}
		}
	}

	public void DisableLights() {
		foreach (Light item in lights) {
			item.enabled = false;
		}
	}

	void SwitchIntensity(bool state) {
		startIntensity = lights[0].intensity;
		targetIntensity = (state == true) ? stationIntensity : tunnelIntensity;

		onStation = state;
	}

	IEnumerator LerpIntensity(float targetIntensity) {
		float startIntensity = lights[0].intensity;
		float curIntensity = 0f;

		while (targetIntensity - curIntensity > float.Epsilon) {
			curIntensity = Mathf.Lerp(startIntensity, targetIntensity, Time.deltaTime);

			foreach (Light item in lights) {
				item.intensity = curIntensity;
			}

			yield return null;
		}
	}
}
