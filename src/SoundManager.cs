/*
 * Plays spoken prompts for the player train by running a fixed chain of checks each frame while
 * the game menu is in its normal state. All the checks share lastSpeechTime, so once one fires,
 * the later checks in the same frame see a fresh timestamp and fail. Earlier checks therefore take
 * priority, and prompts stay at least generalDelay (5 s) apart, or slowDownDelay (15 s) for the
 * over-speed prompt. Station arrival is tracked after the checks and arms a once-per-station door
 * prompt.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public bool checkStart = true;

	public AudioClip openDoors;
	public AudioClip slowDown;
	public AudioClip speedUp;
	AudioSource source;

	int startIdleCurCount = 0;
	int startIdleMaxCount = 2;
	float startIdleDelay = 10f;

	float lastSpeechTime = 0f;
	float generalDelay = 5f;

	float lastStationIdleTime = 0f;
	float stopingTimeDelay = 10f;

	float lastStopTime = 0f;
	bool doorsOpenOnStop = false;

	float slowDownDelay = 15f;
	bool anySoundPlayed = false;

	private bool onStation = false;
	private bool isFirstTimeOnStation = false;

	void Start() {
		if (!UserSettings.SoundEnabled) {
			Destroy(this);
		}

		source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
	}

	void Update() {
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal) {
			CheckStartIdle();
			CheckOverSpeedOnStation();
			CheckOnStationIdleDoorsClosed();
			CheckOnStationIdleDoorsOpen();
			CheckOverSpeed();
			CheckTooSlow();
		}

		// Arrival sets isFirstTimeOnStation, and because this runs after the checks, the door
		// prompt can fire from the next frame on.
		if (onStation == false) {
			if (Train.player.currentStation != null) {
				onStation = true;
				isFirstTimeOnStation = true;
			}
		} else {
			if (Train.player.currentStation == null) {
				onStation = false;
			}
		}
	}

	/// <summary>
	/// While checkStart holds and the throttle is untouched, this counts up to startIdleMaxCount
	/// (2) idle moments on the first spawner. The first frame past the gap with throttle input
	/// clears checkStart for good, which also turns on CheckTooSlow.
	/// </summary>
	bool CheckStartIdle() {
		if (startIdleCurCount < startIdleMaxCount) {
			if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay) {
				if (checkStart && Train.player.trainUserController.vertical == 0) {
					if (TrainSpawnManager.currentSpawner < 1) {
						lastSpeechTime = Time.timeSinceLevelLoad;
						startIdleCurCount++;
						return true;
					}
				} else {
					checkStart = false;
				}
			}
		}

		return false;
	}

	bool CheckOverSpeedOnStation() {
		if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay) {
			if (Train.player.currentStation != null

				&& TrainSpeedControlManager.Instance.isOverSpeeding
				) {

				lastSpeechTime = Time.timeSinceLevelLoad;
				return true;
			}
		}

		return false;
	}

	bool CheckOnStationIdleDoorsClosed() {
		if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay) {
			if (Train.player.currentStation != null
				&& GameController.Instance.IsTrainStopped
				&& DoorsController.Instance.isOpenDoors() == false) {

				if(GameController.Instance.HasAnyHoldersToRelease() || Train.player.currentStation.HasAnyPassangersToGoToTrain()) {
					// The flag is consumed here, so the open-doors prompt plays once per station
					// visit even if passengers are still waiting later.
					if(isFirstTimeOnStation) {
						isFirstTimeOnStation = false;

						Play(openDoors);
						lastSpeechTime = Time.timeSinceLevelLoad;
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Records in lastStopTime the first frame the train is stopped with doors open; any other
	/// frame resets the latch.
	/// </summary>
	bool CheckOnStationIdleDoorsOpen() {
		if (GameController.Instance.IsTrainStopped
			&& DoorsController.Instance.isOpenDoors()) {

			if (doorsOpenOnStop == false) {
				doorsOpenOnStop = true;
				lastStopTime = Time.timeSinceLevelLoad;
			}
		} else {
			doorsOpenOnStop = false;
		}

		if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay) {
			if (Train.player.currentStation != null
				&& GameController.Instance.IsTrainStopped
				&& DoorsController.Instance.isOpenDoors()
				&& !GameController.Instance.HasAnyHoldersToRelease()
				&& !Train.player.currentStation.HasAnyPassangersToGoToTrain()
				) {

				lastSpeechTime = Time.timeSinceLevelLoad;

				return true;
			}
		}

		return false;
	}

	bool CheckOverSpeed() {
		// Uses the longer 15 s gap, so the slow-down prompt repeats at most every 15 s while over
		// speed between stations.
		if (Time.timeSinceLevelLoad > lastSpeechTime + slowDownDelay) {
			if (Train.player.currentStation == null) {
				if (TrainSpeedControlManager.Instance.isOverSpeeding) {
					Play(slowDown);

					lastSpeechTime = Time.timeSinceLevelLoad;
					return true;
				}
			}
		}

		return false;
	}

	bool CheckTooSlow() {
		if (!checkStart) {
			if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay) {
				// Below 1 m/s between stations counts as too slow; this check stays off until
				// checkStart is cleared.
				if (Train.player.currentStation == null && Train.player.trainController.speed < 1f
					) {

					Play(speedUp);
					lastSpeechTime = Time.timeSinceLevelLoad;

					return true;
				}
			}
		}

		return false;
	}

	void Play(AudioClip clip) {
		source.clip = clip;
		// Volume is read at each play, so a settings change applies to the next prompt.
		source.volume = UserSettings.SoundVolume;
		source.Play();
	}
}
