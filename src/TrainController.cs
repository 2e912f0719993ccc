/*
 * Moves a train each physics step by turning toward a route target and stepping forward along its
 * facing. The player's speed follows throttle input. Other non-event trains copy the player's
 * speed, turn rate and damper so the carriages keep pace.
 */
using UnityEngine;

public class TrainController : MonoBehaviour {
	Train train;
	TrainUserControls controls;

	public bool isEventTrain;

	public string speedometer;
	public RouteFollower follower;

	public float maxSpeed;
	public float speed;
	public float angularSpeed;
	public float acceleration;

	public Transform target;
	public bool fixY;
	float fixedY;

	void Awake() {
		if (follower) {
			target = follower.target;
		}

		fixedY = transform.position.y;

		train = GetComponent<Train>();
		controls = GetComponent<TrainUserControls>();
	}

	void Start() {
		
	}

	void FixedUpdate() {
		if (train.isPlayer == false) {
			if (!isEventTrain) {
				speed = Train.player.trainController.speed;
				angularSpeed = Train.player.trainController.angularSpeed;
				follower.damper = Train.player.trainController.follower.damper;
			} else {
				follower.damper = 10;
			}

		} else {
			float lastSpeed = speed;

			// Speed eases toward maxSpeed times throttle, and when it drops the drop is subtracted
			// again, so slowing is twice as quick. For example, speed 10 with target 0 and step
			// 0.1 gives 9, then 8.
			speed = Mathf.Lerp(speed, maxSpeed * controls.vertical, Time.deltaTime * acceleration);
			if(lastSpeed > speed) {
				speed -= (lastSpeed - speed);
			}
			
			if (train.canMove == false) {
				speed = 0f;
			}

			// Converts m/s to km/h with one decimal, so 10 becomes "36.0".
			speedometer = (speed * 3.6f).ToString("0.0");

			follower.damper = (speed / 5f);
			if (follower.damper < 5f) {
				follower.damper = 5f;
			}

			angularSpeed = speed / 10f;
			// Below speed 50 the turn rate is fixed at 1.8.
			if (angularSpeed < 5f) {
				angularSpeed = 1.8f;
			}
		}

		Vector3 targetDir = target.position - transform.position;

		if(fixY) {
			targetDir.y = fixedY;
		}

		Quaternion targetRot = Quaternion.LookRotation(targetDir);
		Quaternion lerpRot = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * angularSpeed);

		if (fixY) {
			// Keeps only yaw so the train stays level.
			lerpRot = Quaternion.Euler(0, lerpRot.eulerAngles.y, 0);
		}

		transform.rotation = lerpRot;
		
		Vector3 pos = transform.position + transform.forward * speed * Time.deltaTime;
		if(fixY) {
			pos.y = fixedY;
		}

		GetComponent<Rigidbody>().MovePosition(pos);
	}
}
