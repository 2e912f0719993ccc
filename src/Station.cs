/*
 * Runs one metro station. It detects when the player's train enters or leaves, spawns and removes
 * waiting passengers, and shows the stop marker for the travel direction. While the player is here
 * it lowers the menu music and plays ambience, and it calls StopTrain once per stay when allowed.
 * Trigger components report entry and exit, which start delayed coroutines. Update polls the train
 * and game state each frame. A static list of stations backs the nearest-station lookup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Station : MonoBehaviour
{
	private const float STATION_CORUTINE_DELAY = 0.05f;
	public bool stopForward;
	public bool stopBackward;
	/// <summary>
	/// Marks the stop as handled for the current stay; it is cleared whenever the player's train is
	/// elsewhere.
	/// </summary>
	private bool stopped;
	public AudioSource ambience;
	public Transform stopPositionForward;
	public Transform stopPositionBackward;
	public Vector3 colliderPosition;
	public Vector3 colliderSize;
	public Color gizmoColor = Color.blue;
	public PassangerController[] passangerPrefabs;
	public Transform[] spawnPoints;
	public bool childPoints;
	public int maxPasssangersCount;
	/// <summary>
	/// Filled by RespawnCharacters and consumed by SpawnPassangers, which resets it to zero.
	/// </summary>
	public int currentPassangersCount;
	public bool leftDoors;
	public bool rightDoors;
	public bool spawnSelf;
	public PassangerSpawner[] spawner;
	public List<PassangerController> passangers;
	public Camera stationCamera;
	private static List<Station> _stations;
	/// <summary>
	/// Set on the player's first arrival and never cleared, so the music drop happens once per
	/// station object.
	/// </summary>
	private bool musicChanged;
	private float musicBase;
	public static List<Station> Stations
	{
		get
		{
			// Built lazily on first access and again once a listed station is gone, as after another
			// level load; stations created in between are not in the list.
			return (_stations != null && !_stations.Exists(s => !s)) ? _stations : (_stations = new List<Station>(FindObjectsOfType<Station>()));
		}
	}
	/// <summary>
	/// Compares station transforms; with no stations, list[0] throws.
	/// </summary>
	public static Station FindNearestStation(Vector3 pos)
	{
		List<Transform> list = new List<Transform>();
		foreach (Station station in Stations)
		{
			list.Add(station.transform);
		}
		Utils.TransformDistanceCompararer c = new Utils.TransformDistanceCompararer(pos);
		list.Sort(c);
		return list[0].GetComponent<Station>();
	}
	private void Start()
	{
		if (childPoints)
		{
			// GetComponentsInChildren also returns this object's own transform, so the station
			// itself becomes a spawn point.
			spawnPoints = GetComponentsInChildren<Transform>();
		}
		// The stop markers start hidden; only EnterStation shows one, and only for the player's
		// train.
		stopPositionForward.gameObject.SetActive(false);
		stopPositionBackward.gameObject.SetActive(false);
	}
	private void Update()
	{
		// Every station hides its markers while the train is stopped, not just the current
		// station.
		if (GameController.Instance.IsTrainStopped)
		{
			stopPositionForward.gameObject.SetActive(false);
			stopPositionBackward.gameObject.SetActive(false);
		}
		if (Train.player.currentStation == this && !musicChanged)
		{
			musicChanged = true;
			musicBase = UserSettings.SoundVolume;
			// On arrival the music drops to a third of the user volume; only the object named
			// Station_4 also starts the named theme.
			NGameMenu.Instance.gameObject.GetComponent<AudioSource>().volume = musicBase / 3;
			if (gameObject.name == "Station_4")
			{
				SoundPlayer.Instance.Play("subway theme 1", 1f);
			}
			StartCoroutine(SoundOn());
		}
		ambience.gameObject.SetActive(Train.player.currentStation == this);
		if (Train.player.currentStation == this)
		{
			// stopped is set even when this direction's flag is false, so the check runs once per
			// stay.
			if (GameController.Instance.IsTrainStopped && !stopped)
			{
				if (Train.player.trainController.follower.forward)
				{
					if (stopForward)
					{
						GameController.Instance.StopTrain();
					}
				}
				else if (stopBackward)
				{
					GameController.Instance.StopTrain();
				}
				stopped = true;
			}
		}
		else
		{
			stopped = false;
		}
	}
	private IEnumerator SoundOn()
	{
		// Every 0.1 s, while the music volume equals the user volume exactly, sets it to 30% of
		// musicBase; any other volume ends the loop at once. With a user volume of 0 both stay 0,
		// so the loop keeps running.
		while (NGameMenu.Instance.gameObject.GetComponent<AudioSource>().volume == UserSettings.SoundVolume)
		{
			yield return new WaitForSeconds(0.1f);
			NGameMenu.Instance.gameObject.GetComponent<AudioSource>().volume = musicBase * 0.3f;
		}
	}
	/// <summary>
	/// Restarts the refill timer. If a count is pending, it builds a new passenger list in one of
	/// three modes: with no spawners, at random points in the box; with spawnSelf, split among the
	/// spawners and the station; otherwise split among the spawners only. New passengers are
	/// parented to the station and the count is cleared.
	/// </summary>
	public void SpawnPassangers()
	{
		StopCoroutine("RespawnCharacters");
		StartCoroutine("RespawnCharacters");
		// With no pending count, the existing list is kept as it is.
		if (currentPassangersCount > 0)
		{
			passangers = new List<PassangerController>();
			if (spawner.Length < 1)
			{
				for (int i = 0; i < currentPassangersCount; i++)
				{
					Vector3 boxCenter = transform.position + colliderPosition;
					// x and z are uniform within the box footprint; y is the station's own height,
					// not the box centre's.
					Vector3 spawnPosition = new Vector3(boxCenter.x + Random.Range(-colliderSize.x / 2f, colliderSize.x / 2f), transform.position.y, boxCenter.z + Random.Range(-colliderSize.z / 2f, colliderSize.z / 2f));
					PassangerController passangerController = Instantiate(passangerPrefabs[Random.Range(0, passangerPrefabs.Length)], spawnPosition, Quaternion.identity);
					passangerController.station = this;
					passangers.Add(passangerController);
				}
			}
			else if (spawnSelf)
			{
				if (spawner.Length > 0)
				{
					foreach (PassangerSpawner passangerSpawner in spawner)
					{
						// A spawner with fewer prefabs than the station gets the station's array
						// instead.
						if (passangerSpawner.passangerPrefabs.Length < passangerPrefabs.Length)
						{
							passangerSpawner.passangerPrefabs = passangerPrefabs;
						}
						// Integer split: 10 passengers and 2 spawners gives each spawner 10 / 3 =
						// 3, and the station keeps 3, so 9 spawn.
						passangers.AddRange(passangerSpawner.SpawnPassangers(currentPassangersCount / (spawner.Length + 1), this));
					}
					currentPassangersCount /= spawner.Length + 1;
				}
				for (int j = 0; j < currentPassangersCount; j++)
				{
					Vector3 boxCenter = transform.position + colliderPosition;
					Vector3 spawnPosition = new Vector3(boxCenter.x + Random.Range(-colliderSize.x / 2f, colliderSize.x / 2f), transform.position.y, boxCenter.z + Random.Range(-colliderSize.z / 2f, colliderSize.z / 2f));
					PassangerController passangerController = Instantiate(passangerPrefabs[Random.Range(0, passangerPrefabs.Length)], spawnPosition, Quaternion.identity);
					passangerController.station = this;
					passangers.Add(passangerController);
				}
			}
			else if (spawner.Length > 0)
			{
				foreach (PassangerSpawner passangerSpawner in spawner)
				{
					if (passangerSpawner.passangerPrefabs.Length < passangerPrefabs.Length)
					{
						passangerSpawner.passangerPrefabs = passangerPrefabs;
					}
					// Example: 10 passengers over 3 spawners gives 3 each, 9 in total.
					passangers.AddRange(passangerSpawner.SpawnPassangers(currentPassangersCount / spawner.Length, this));
				}
			}
			foreach (PassangerController passanger in passangers)
			{
				passanger.transform.parent = transform;
			}
			currentPassangersCount = 0;
		}
	}
	private IEnumerator RespawnCharacters()
	{
		// The int overload excludes the upper bound: the wait is 0 to 9 whole seconds and the
		// count is 0 to maxPasssangersCount − 1.
		yield return new WaitForSeconds(Random.Range(0, 10));
		currentPassangersCount = Random.Range(0, maxPasssangersCount);
		if (currentPassangersCount > maxPasssangersCount)
		{
			currentPassangersCount = maxPasssangersCount;
		}
	}
	private void KillAllPassangers()
	{
		// Only passengers still parented under the station are destroyed, together with their
		// targets, but the whole list is cleared.
		PassangerController[] children = GetComponentsInChildren<PassangerController>();
		for (int i = 0; i < children.Length; i++)
		{
			Destroy(children[i].target.gameObject);
			Destroy(children[i].gameObject);
		}
		passangers.Clear();
	}
	private void OnDrawGizmos()
	{
		Gizmos.color = gizmoColor;
		// Shows the passenger spawn box in the editor.
		Gizmos.DrawWireCube(transform.position + colliderPosition, colliderSize);
	}
	private void OnTriggerEnter(Collider col)
	{
		PassangerController passanger = col.GetComponentInParent<PassangerController>();
		// An outgoing passenger who walks back into the station volume stops leaving and returns
		// to the station.
		if (passanger && passanger.state == PassangerController.PState.goindOutside)
		{
			passanger.StopCoroutine("GoAway");
			passanger.GoToStation(this);
		}
	}
	public void OnStationEnter(Train t)
	{
		// Event trains are ignored, and the current-station check keeps repeated trigger hits from
		// restarting entry.
		if (!t.trainController.isEventTrain && t.currentStation != this)
		{
			// Stopping both pending coroutines makes the latest of an entry and an exit win when
			// they come within the delay.
			StopCoroutine("LeaveStation");
			StopCoroutine("EnterStation");
			StartCoroutine("EnterStation", t);
		}
	}
	public void OnStationExit(Train t)
	{
		if (!t.trainController.isEventTrain && t.currentStation == this)
		{
			StopCoroutine("EnterStation");
			StopCoroutine("LeaveStation");
			StartCoroutine("LeaveStation", t);
		}
	}
	/// <summary>
	/// After the delay, clears the train's station and hides the player's markers and speed hint.
	/// It then calls GoInside, hides the station camera and destroys the passengers.
	/// </summary>
	private IEnumerator LeaveStation(Train t)
	{
		yield return new WaitForSeconds(STATION_CORUTINE_DELAY);
		Debug.Log("LeaveStation " + name);
		t.currentStation = null;
		if (Train.player == t)
		{
			TrainSpeedControlManager.Instance.StopRecomendation();
			stopPositionForward.gameObject.SetActive(false);
			stopPositionBackward.gameObject.SetActive(false);
		}
		t.trainUserController.GoInside();
		stationCamera.gameObject.SetActive(false);
		KillAllPassangers();
	}
	private IEnumerator EnterStation(Train t)
	{
		yield return new WaitForSeconds(STATION_CORUTINE_DELAY);
		Debug.Log("EnterStation " + name);
		// Passengers are spawned before the train is marked as being at this station.
		SpawnPassangers();
		t.currentStation = this;
		if (Train.player == t)
		{
			if (t.trainController.follower.forward)
			{
				stopPositionForward.gameObject.SetActive(true);
				TrainSpeedControlManager.Instance.StartRecomendation(stopPositionForward.position);
			}
			else
			{
				stopPositionBackward.gameObject.SetActive(true);
				TrainSpeedControlManager.Instance.StartRecomendation(stopPositionBackward.position);
			}
		}
		GameController.Instance.MarkAllHoldersToRelease();
		// Free places: capacity minus the passengers staying aboard. Example: max 40, total 30 and
		// 10 exiting gives 40 − 20 = 20.
		int passangersToEnter = GameController.Instance.passangersMaxCount - (GameController.Instance.passangersCountTotal - GameController.Instance.passangersToExitCount);
		int i = 0;
		// Only the first passangersToEnter in list order are allowed to board; zero or a negative
		// value allows none.
		foreach (PassangerController passanger in passangers)
		{
			if (i < passangersToEnter)
			{
				passanger.canGoToTrain = true;
				i++;
			}
		}
	}
	/// <summary>
	/// Returns false for an empty list.
	/// </summary>
	public bool HasAnyPassangersToGoToTrain()
	{
		foreach (PassangerController passanger in passangers)
		{
			if (passanger.canGoToTrain)
			{
				return true;
			}
		}
		return false;
	}
}
