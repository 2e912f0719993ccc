/*
 * Holds the passengers riding in one carriage and lets them off at stations. Arriving passengers
 * are parented here and counted. MarkPassangersForRelease picks who will leave. While the train is
 * stopped with doors open, ReleasePassangers sends each marked rider to the nearest usable exit
 * node or, if there is none, to a random station spawn point.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainPassangersHolder : MonoBehaviour {
	public int capacity;
	Train train;

	public List<Transform> targets;
	public List<PassangerController> passangers;

	public List<PassangerController> passangersForRelease;

	List<ExitNode> exitNodes;

	public int count {
		get {
			return passangers.Count;
		}
	}

	void Start() {
		train = GetComponentInParent<Train>();

		if (targets.Count > 0) {
			// Inactive target transforms are dropped once, so GetTarget never sends passengers to
			// a disabled spot.
			RemoveInActiveTargets();
		}

		exitNodes = new List<ExitNode>(train.GetComponentsInChildren<ExitNode>());
	}

	void RemoveInActiveTargets() {
		List<Transform> inactiveTargets = new List<Transform>();

		foreach (Transform trans in targets) {
			if (trans.gameObject.activeSelf == false) {
				inactiveTargets.Add(trans);
			}
		}

		foreach (Transform item in inactiveTargets) {
			targets.Remove(item);
		}
	}

	public Transform GetTarget(Vector3 pos) {
		Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(pos);
		// Sorts the shared list nearest-first and returns the head; an empty list throws.
		targets.Sort(comparer);
		return targets[0];
	}

	public void OnPassangerComes(PassangerController passanger) {
		// Parenting happens before the duplicate check, so a repeated arrival is still reparented
		// before the exception.
		passanger.transform.parent = transform;

		if (passangers.Contains(passanger) == false) {
			passangers.Add(passanger);
			GameController.Instance.passangersTransfered++;
		} else {
			throw new UnityException("Passanger already inside");
		}
	}

	void Update() {
		if(Application.isEditor && Input.GetKeyDown(KeyCode.K)) {
			ReleasePassangers();
		}

		if (GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors()) {
			ReleasePassangers();
		}
	}

	public void MarkPassangersForRelease() {
		// Random.Range with ints excludes the upper bound, so with 5 riders n is 2, 3 or 4. At the
		// station named Station_1 every rider may leave.
		int n = Random.Range(count / 2, count);
		if(train.currentStation && train.currentStation.name == "Station_1") {
			n = count;
		}
		passangersForRelease = new List<PassangerController>();

		foreach (PassangerController pc in passangers) {
			// Riders already tied to the current station are skipped.
			if (passangersForRelease.Count < n && pc.station != train.currentStation) {
				passangersForRelease.Add(pc);
			}
		}
	}

	void ReleasePassangers() {
		List<PassangerController> exitsPassangers = new List<PassangerController>();

		// This runs every frame while the train is stopped with doors open, and setting pc.station
		// makes later frames skip riders already sent out.
		foreach (PassangerController pc in passangersForRelease) {
			Transform exitNode = GetNearestExitNode(pc.transform.position);
			if (pc.state == PassangerController.PState.idleInside && pc.station != train.currentStation) {
				pc.state = PassangerController.PState.goindOutside;
				pc.station = train.currentStation;
				exitsPassangers.Add(pc);
				pc.transform.parent = train.currentStation.transform;
				if (exitNode != null) {
					pc.StartCoroutine("GoAway", exitNode);
				} else {
					pc.StartCoroutine("GoAway", train.currentStation.spawnPoints[Random.Range(0, train.currentStation.spawnPoints.Length)]);
				}
			}
		}

		if (exitsPassangers.Count > 0) {
			foreach (PassangerController pc in exitsPassangers) {
				passangers.Remove(pc);
			}
		}
	}

	

	/// <summary>
	/// When the station has doors on both sides, any node may serve. Otherwise only nodes on the
	/// open side count, and null means neither side is open.
	/// </summary>
	Transform GetNearestExitNode(Vector3 pos) {
		if (train.currentStation.leftDoors && train.currentStation.rightDoors) {
			List<Transform> trans = new List<Transform>();
			foreach (ExitNode t in exitNodes) {
				trans.Add(t.transform);
			}

			Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(pos);
			trans.Sort(comparer);
			return trans[0];
		} else if (DoorsController.Instance.isLeftDoorsOpen()) {
			List<Transform> trans = new List<Transform>();
			foreach (ExitNode t in exitNodes) {
				if (t.left) {
					trans.Add(t.transform);
				}
			}

			Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(pos);
			trans.Sort(comparer);
			return trans[0];
		} else if (DoorsController.Instance.isRightDoorsOpen()) {
			List<Transform> trans = new List<Transform>();
			foreach (ExitNode t in exitNodes) {
				if (t.left == false) {
					trans.Add(t.transform);
				}
			}

			Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(pos);
			trans.Sort(comparer);
			return trans[0];
		}


		return null;
	}

	/// <summary>
	/// Hands arrival handling to the passenger that entered this trigger.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		PassangerController pc = col.GetComponentInParent<PassangerController>();

		if (pc) {
			pc.OnReach();
		}
	}
}
