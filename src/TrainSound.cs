/*
 * Loops the engine clip and ties it to player speed: volume is speed over maxSpeed and pitch rises
 * by up to a third. Half speed gives volume 0.5 and pitch 1.165.
 */
using UnityEngine;

public class TrainSound : MonoBehaviour {
	public AudioClip clip;
	AudioSource source;

	void Awake() {
		source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = clip;
		source.loop = true;
		source.Play();
	}

	void Update() {
		float sp = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
		source.volume = sp;
		source.pitch = 1f + sp * 0.33f;

		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal) {
			source.mute = false;
		} else {
			source.mute = true;
		}

		// Checked last, so disabled sound stays muted whatever the menu state.
		if (!UserSettings.SoundEnabled) {
			source.mute = true;
		}
	}
}
