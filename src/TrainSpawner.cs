/*
 * Builds the player train at a spawn point and readies it to run. SpawnTrain instantiates the
 * locomotive and chains vagonCount carriages, each placed at the previous vagonLink. It then
 * records them in GameController trains, toggles the listed scene objects, refreshes holders and
 * doors, resets every RouteFollower to this spawner's route and starts the train. RespawnTrain
 * does the same repositioning on the existing objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainSpawner : MonoBehaviour {
	public bool active;
	public bool forward;

	public Transform spawnPoint;

	public Route firstRoute;
	public Transform firstPoint;

	public Train trainPrefab;
	public Train vagonPrefab;

	public Station initOnStation;

	public List<TTrigger> triggers;

	public TrainSpawner nextSpawner;

	public List<GameObject> gObjectsToActivate;
	public List<GameObject> gObjectsToDeactivate;

	void Start() {
		
	}

	void SetFirstSettings(RouteFollower[] followers) {
		for (int i = 0; i < followers.Length; i++) {
			followers[i].currentPoint = firstPoint;
			followers[i].currentRoute = firstRoute;
			followers[i].forward = forward;
			// Places each follower's target one unit ahead, so the first turn toward it keeps the
			// current heading.
			followers[i].target.position = followers[i].transform.position + followers[i].transform.forward;
		}

		if (initOnStation) {
			initOnStation.OnStationEnter(Train.player);
		}

		// Train.player is available here because the player prefab registers itself in Awake
		// during Instantiate.
		Train.player.nextSpawner = nextSpawner;
		Train.player.trainUserController.vertical = 0f;

		TTriggerManager.Instance.EnableTriggersOnly(triggers);
	}

	public void SpawnTrain() {
		Train m = Instantiate(trainPrefab, spawnPoint.position, spawnPoint.rotation);

		Train[] v = new Train[GameController.Instance.vagonCount];
		for (int i = 0; i < GameController.Instance.vagonCount; i++) {
			if(i == 0) {
				v[i] = Instantiate(vagonPrefab, m.vagonLink.position, m.vagonLink.rotation);
			} else {
				v[i] = Instantiate(vagonPrefab, v[i - 1].vagonLink.position, v[i - 1].vagonLink.rotation);
			}
		}

		// Index 0 is the locomotive, and each later index is a carriage whose TrainVagon follows
		// the entry before it.
		GameController.Instance.trains = new Train[1 + v.Length];
		for (int i = 0; i < GameController.Instance.trains.Length; i++) {
			if(i == 0) {
				GameController.Instance.trains[i] = m;
			} else {
				GameController.Instance.trains[i] = v[i - 1];
				v[i - 1].GetComponent<TrainVagon>().target = GameController.Instance.trains[i - 1];
			}
		}

		if (gObjectsToActivate.Count > 0) {
			foreach (GameObject go in gObjectsToActivate) {
				go.SetActive(true);
			}
		}

		if (gObjectsToDeactivate.Count > 0) {
			foreach (GameObject go in gObjectsToDeactivate) {
				go.SetActive(false);
			}
		}

		GameController.Instance.UpdateHolders();
		DoorsController.Instance.UpdateDoors();

		// Every RouteFollower in the scene gets the same first point and route, not just this
		// train's.
		SetFirstSettings(FindObjectsOfType<RouteFollower>());

		GameController.Instance.StartTrain();
	}

	public void RespawnTrain() {
		for (int i = 0; i < GameController.Instance.trains.Length; i++) {
			if (i == 0) {
				GameController.Instance.trains[i].transform.position = spawnPoint.position;
				GameController.Instance.trains[i].transform.rotation = spawnPoint.rotation;
			} else {
				// Carriages are placed in array order, so each link position comes from the
				// vehicle ahead that has already been moved.
				GameController.Instance.trains[i].transform.position = GameController.Instance.trains[i - 1].vagonLink.position;
				GameController.Instance.trains[i].transform.rotation = GameController.Instance.trains[i - 1].vagonLink.rotation;
			}
		}

		SetFirstSettings(FindObjectsOfType<RouteFollower>());

		GameController.Instance.StartTrain();
	}
}
