/*
 * Singleton that enforces the current speed limit and drives a recommended speed. Each frame it
 * issues tickets for sustained over-speeding, then moves speedRecomendation toward a target chosen
 * by the active recommendation mode.
 */
using UnityEngine;

public class TrainSpeedControlManager : MonoBehaviour {
	public static TrainSpeedControlManager Instance;
	public float overSpeedFirstTimeDelay;
	public float overSpeedDelay;
	float currentOverSpeedDelay;
	float lastTimeOverSpeeded;
	public bool isOverSpeeding;

	public float recomendationSpeed;
	public float speedRecomendation;
	public SpeedLimit currentSpeedLimit;

	public float speedLimit {
		get {
			if (currentSpeedLimit == SpeedLimit.fast) {
				// Limits are in m/s: 110 km/h is about 30.56 and 50 km/h about 13.89.
				return 110f / 3.6f;
			} else {
				return 50f / 3.6f;
			}
		}
	}

	public float stationP;
	public bool isRecomendating;

	bool isCustomRecomendation = false;

	Vector3 recomendationPos;
	Vector3 recomendationSavedPos;
	float recomendationSavedDist;

	float speedRecomendationTarget;
	float currentRecomendationSpeed;

	public enum SpeedLimit {
		fast,
		slow
	}

	void Awake() {
		if (Instance) {
			Destroy(this);
		} else {
			Instance = this;
		}

		currentRecomendationSpeed = recomendationSpeed;
	}

	void Start() {
		
	}

	void Update() {
		// A 1 m/s margin applies. The first crossing starts the timer with
		// overSpeedFirstTimeDelay, each later ticket waits overSpeedDelay, and dropping below the
		// limit resets the sequence.
		if (Train.player.trainController.speed > speedLimit + 1f) {
			if (isOverSpeeding == true) {
				if (Time.timeSinceLevelLoad > lastTimeOverSpeeded + currentOverSpeedDelay) {
					GameController.Instance.tickets++;
					lastTimeOverSpeeded = Time.timeSinceLevelLoad;
					currentOverSpeedDelay = overSpeedDelay;
				}
			} else {
				isOverSpeeding = true;
				lastTimeOverSpeeded = Time.timeSinceLevelLoad;
				currentOverSpeedDelay = overSpeedFirstTimeDelay;
			}
		} else {
			if (isOverSpeeding == true) {
				isOverSpeeding = false;
			}
		}

		if(isCustomRecomendation) {
			speedRecomendationTarget = 0f;
			currentRecomendationSpeed = 30f;
		} else {
			// Vector3.zero counts as no target position.
			if (isRecomendating == true && recomendationPos != Vector3.zero) {
				float d = Vector3.Distance(Train.player.transform.position, recomendationPos);
				// stationP is the share of the starting distance still left. Halfway gives 0.5, so
				// on the slow limit the target is about 7.0 m/s and the value moves toward it at
				// 30 per second.
				stationP = d / recomendationSavedDist;
				speedRecomendationTarget = Mathf.Lerp(speedLimit, 0.1f, 1f - stationP);
				currentRecomendationSpeed = 60f * (1f - stationP);
			} else {
				currentRecomendationSpeed = recomendationSpeed;
				speedRecomendationTarget = speedLimit;
			}
		}

		if(speedRecomendationTarget < 0) {
			speedRecomendationTarget = speedLimit;
		}

		// A train farther away than its start point gives stationP above 1 and a negative rate,
		// which is replaced here by the default rate.
		if (currentRecomendationSpeed < 0) {
			currentRecomendationSpeed = recomendationSpeed;
		}

		speedRecomendation = Mathf.MoveTowards(speedRecomendation, speedRecomendationTarget, Time.deltaTime * currentRecomendationSpeed);
	}

	public void StartRecomendation() {
		isCustomRecomendation = true;
	}

	public void StartRecomendation(Vector3 pos) {
		isRecomendating = true;
		recomendationPos = pos;
		recomendationSavedPos = Train.player.transform.position;
		recomendationSavedDist = Vector3.Distance(recomendationSavedPos, recomendationPos);
	}

	public void StopRecomendation() {
		isRecomendating = false;
		isCustomRecomendation = false;
	}
}
