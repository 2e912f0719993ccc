/*
 * Marks one train or carriage and exposes its sibling components. The one flagged isPlayer
 * registers itself as the static player in Awake, and the others copy the player's current station
 * every frame.
 */
using UnityEngine;

public class Train : MonoBehaviour {
	public static Train player;

	public bool isPlayer;
	public bool canMove;
	[HideInInspector]
	public TrainSpawner nextSpawner;

	[HideInInspector]
	public TrainUserControls trainUserController;
	[HideInInspector]
	public TrainController trainController;
	[HideInInspector]
	public TrainPassangersHolder holder;
	[HideInInspector]
	public TrainPassangerMood mood;

	public Station currentStation;

	public Doors[] leftDoors;
	public Doors[] rightDoors;

	public int vagonCapacity;
	public int passangers;

	public Transform vagonLink;

	void Awake() {
		if (isPlayer) {
			player = this;
		}

		// Only the player gets a TrainUserControls reference, so only it reads input.
		trainController = GetComponentInChildren<TrainController>();
		holder = GetComponentInChildren<TrainPassangersHolder>();
		mood = GetComponentInChildren<TrainPassangerMood>();

		if (isPlayer) {
			trainUserController = GetComponentInChildren<TrainUserControls>();
		}
	}

	void Start() {
		bool found = false;
		// SpawnTrain fills GameController trains right after instantiating, before Start runs, so
		// a spawned train finds itself here.
		foreach (Train t in GameController.Instance.trains) {
			if (t == this) {
				found = true;
			}
		}

		if (!found) {
			Debug.Log("Unspawned train spoted: " + name);
		}
	}

	void Update() {
		if (isPlayer == false) {
			currentStation = player.currentStation;
		}
	}

	void OnTriggerEnter(Collider col) {
		if(isPlayer) {
			Train t = col.transform.GetComponentInParent<Train>();
			// Touching any train flagged as an event train ends the game as lost.
			if (t && t.trainController.isEventTrain) {
				NGameMenu.Instance.OnLost();
			}
		}
	}
}
