using UnityEngine;
/// <summary>
/// Station ambience, stop markers and passenger spawning for one platform; all of it keys off
/// Train.player.currentStation being this station.
/// </summary>
public class Station : MonoBehaviour
{
	private const float STATION_CORUTINE_DELAY = 0.05f;
	public bool stopForward;
	public bool stopBackward;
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
	public int currentPassangersCount;
	public bool leftDoors;
	public bool rightDoors;
	public bool spawnSelf;
	public PassangerSpawner[] spawner;
	public System.Collections.Generic.List<PassangerController> passangers;
	public Camera stationCamera;
	private static System.Collections.Generic.List<Station> _stations;
	private bool musicChanged;
	private float musicBase;
	public static System.Collections.Generic.List<Station> Stations
	{
		get
		{
			// Built lazily on first access and again once a listed station is gone, as after another
			// level load; stations created in between are not in the list.
			return (_stations != null && !_stations.Exists((Station s) => !(bool)s)) ? _stations : (_stations = new System.Collections.Generic.List<Station>((System.Collections.Generic.IEnumerable<Station>)UnityEngine.Object.FindObjectsOfType<Station>()));
		}
	}
	/// <summary>
	/// Returns the station whose transform is nearest to pos; throws if the scene holds no Station.
	/// </summary>
	public static Station FindNearestStation(Vector3 pos)
	{
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
		foreach (Station stations in Stations)
		{
			list.Add(stations.transform);
		}
		Utils.TransformDistanceCompararer c = new Utils.TransformDistanceCompararer(pos);
		list.Sort((System.Collections.Generic.IComparer<Transform>)c);
		return ((Component)list[0]).GetComponent<Station>();
	}
	private void Start()
	{
		if (childPoints)
		{
			// GetComponentsInChildren includes this station's own transform, so the station root
			// is also a spawn point.
			spawnPoints = GetComponentsInChildren<Transform>();
		}
		((Component)stopPositionForward).gameObject.SetActive(false);
		((Component)stopPositionBackward).gameObject.SetActive(false);
	}
	private void Update()
	{
		if (GameController.Instance.IsTrainStopped)
		{
			((Component)stopPositionForward).gameObject.SetActive(false);
			((Component)stopPositionBackward).gameObject.SetActive(false);
		}
		// musicChanged is never reset in the shown code, so the music is lowered only on the first
		// arrival at this station.
		if ((UnityEngine.Object)Train.player.currentStation == (UnityEngine.Object)this && !musicChanged)
		{
			musicChanged = true;
			musicBase = UserSettings.SoundVolume;
			((Component)NGameMenu.Instance).gameObject.GetComponent<AudioSource>().volume = musicBase / 3;
			if (((UnityEngine.Object)base.gameObject).name == "Station_4")
			{
				SoundPlayer.Instance.Play("subway theme 1", 1f);
			}
			StartCoroutine(SoundOn());
		}
		((Component)ambience).gameObject.SetActive((UnityEngine.Object)Train.player.currentStation == (UnityEngine.Object)this);
		if ((UnityEngine.Object)Train.player.currentStation == (UnityEngine.Object)this)
		{
			// stopped latches once per visit and clears only when the player is at another station
			// or none, so StopTrain runs at most once per stay.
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
	/// <summary>
	/// Keeps pushing the volume down while it still equals the full setting, in case something
	/// restored it after the first lowering.
	/// </summary>
	private System.Collections.IEnumerator SoundOn()
	{
		while (((Component)NGameMenu.Instance).gameObject.GetComponent<AudioSource>().volume == UserSettings.SoundVolume)
		{
			yield return (object)new WaitForSeconds(0.1f);
			((Component)NGameMenu.Instance).gameObject.GetComponent<AudioSource>().volume = musicBase * 0.3f;
		}
	}
	public void SpawnPassangers()
	{
		// Restarting the coroutine drops any pending refill, so the count is rerolled after each
		// spawn.
		StopCoroutine("RespawnCharacters");
		StartCoroutine("RespawnCharacters");
		if (currentPassangersCount > 0)
		{
			passangers = new System.Collections.Generic.List<PassangerController>();
			// With no spawners, every passenger is placed at random inside the station box.
			if (spawner.Length < 1)
			{
				for (int i = 0; i < currentPassangersCount; i++)
				{
					Vector3 position = base.transform.position + colliderPosition;
					Vector3 position2 = new Vector3(position.x + UnityEngine.Random.Range((0f - colliderSize.x) / 2f, colliderSize.x / 2f), base.transform.position.y, position.z + UnityEngine.Random.Range((0f - colliderSize.z) / 2f, colliderSize.z / 2f));
					PassangerController passangerController = (PassangerController)UnityEngine.Object.Instantiate(passangerPrefabs[UnityEngine.Random.Range(0, passangerPrefabs.Length)], position2, Quaternion.identity);
					passangerController.station = this;
					passangers.Add(passangerController);
				}
			}
			else if (spawnSelf)
			{
				// The station counts as one extra spawner, so each share is count/(spawners+1);
				// e.g. 10 passengers with 2 spawners gives 3 each, and 3 for the station.
				if (spawner.Length > 0)
				{
					PassangerSpawner[] array = spawner;
					foreach (PassangerSpawner passangerSpawner in array)
					{
						// Spawners with fewer prefabs than the station take over the station's
						// array.
						if (passangerSpawner.passangerPrefabs.Length < passangerPrefabs.Length)
						{
							passangerSpawner.passangerPrefabs = passangerPrefabs;
						}
						passangers.AddRange((System.Collections.Generic.IEnumerable<PassangerController>)passangerSpawner.SpawnPassangers(currentPassangersCount / (spawner.Length + 1), this));
					}
					// Integer division drops the remainder, so fewer passengers may spawn than
					// were counted.
					currentPassangersCount /= spawner.Length + 1;
				}
				for (int j = 0; j < currentPassangersCount; j++)
				{
					Vector3 position3 = base.transform.position + colliderPosition;
					Vector3 position4 = new Vector3(position3.x + UnityEngine.Random.Range((0f - colliderSize.x) / 2f, colliderSize.x / 2f), base.transform.position.y, position3.z + UnityEngine.Random.Range((0f - colliderSize.z) / 2f, colliderSize.z / 2f));
					PassangerController passangerController2 = (PassangerController)UnityEngine.Object.Instantiate(passangerPrefabs[UnityEngine.Random.Range(0, passangerPrefabs.Length)], position4, Quaternion.identity);
					passangerController2.station = this;
					passangers.Add(passangerController2);
				}
			}
			else if (spawner.Length > 0)
			{
				PassangerSpawner[] array2 = spawner;
				foreach (PassangerSpawner passangerSpawner2 in array2)
				{
					if (passangerSpawner2.passangerPrefabs.Length < passangerPrefabs.Length)
					{
						passangerSpawner2.passangerPrefabs = passangerPrefabs;
					}
					passangers.AddRange((System.Collections.Generic.IEnumerable<PassangerController>)passangerSpawner2.SpawnPassangers(currentPassangersCount / spawner.Length, this));
				}
			}
			foreach (PassangerController passanger in passangers)
			{
				((Component)passanger).transform.parent = base.transform;
			}
			// Zeroing the count means a second call spawns nothing until RespawnCharacters refills
			// it.
			currentPassangersCount = 0;
		}
	}
	private System.Collections.IEnumerator RespawnCharacters()
	{
		// Random.Range with int arguments gives whole seconds from 0 to 9.
		yield return (object)new WaitForSeconds(UnityEngine.Random.Range(0, 10));
		// Int Range excludes the upper bound, so the result is 0 to max-1 and the clamp below
		// never fires.
		currentPassangersCount = UnityEngine.Random.Range(0, maxPasssangersCount);
		if (currentPassangersCount > maxPasssangersCount)
		{
			currentPassangersCount = maxPasssangersCount;
		}
	}
	private void KillAllPassangers()
	{
		PassangerController[] componentsInChildren = GetComponentsInChildren<PassangerController>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Each passenger's target is destroyed along with it.
			UnityEngine.Object.Destroy((UnityEngine.Object)((Component)componentsInChildren[i].target).gameObject);
			UnityEngine.Object.Destroy((UnityEngine.Object)((Component)componentsInChildren[i]).gameObject);
		}
		passangers.Clear();
	}
	private void OnDrawGizmos()
	{
		Gizmos.color = gizmoColor;
		Gizmos.DrawWireCube(base.transform.position + colliderPosition, colliderSize);
	}
	private void OnTriggerEnter(Collider col)
	{
		PassangerController componentInParent = ((Component)col).GetComponentInParent<PassangerController>();
		if ((bool)componentInParent && componentInParent.state == PassangerController.PState.goindOutside)
		{
			componentInParent.StopCoroutine("GoAway");
			componentInParent.GoToStation(this);
		}
	}
	/// <summary>
	/// Event trains are ignored, and a repeat enter for the current station does nothing.
	/// </summary>
	public void OnStationEnter(Train t)
	{
		if (!t.trainController.isEventTrain && (UnityEngine.Object)t.currentStation != (UnityEngine.Object)this)
		{
			StopCoroutine("LeaveStation");
			StopCoroutine("EnterStation");
			StartCoroutine("EnterStation", t);
		}
	}
	public void OnStationExit(Train t)
	{
		if (!t.trainController.isEventTrain && (UnityEngine.Object)t.currentStation == (UnityEngine.Object)this)
		{
			StopCoroutine("EnterStation");
			StopCoroutine("LeaveStation");
			StartCoroutine("LeaveStation", t);
		}
	}
	/// <summary>
	/// Stopping the opposite coroutine before starting this one keeps the last crossing in charge
	/// when enter and exit fire close together.
	/// </summary>
	private System.Collections.IEnumerator LeaveStation(Train t)
	{
		yield return (object)new WaitForSeconds(0.05f);
		Debug.Log((object)("LeaveStation " + base.name));
		t.currentStation = null;
		if ((UnityEngine.Object)Train.player == (UnityEngine.Object)t)
		{
			TrainSpeedControlManager.Instance.StopRecomendation();
			((Component)stopPositionForward).gameObject.SetActive(false);
			((Component)stopPositionBackward).gameObject.SetActive(false);
		}
		t.trainUserController.GoInside();
		((Component)stationCamera).gameObject.SetActive(false);
		KillAllPassangers();
	}
	private System.Collections.IEnumerator EnterStation(Train t)
	{
		yield return (object)new WaitForSeconds(0.05f);
		Debug.Log((object)("EnterStation " + base.name));
		SpawnPassangers();
		// Passengers are spawned before currentStation is set.
		t.currentStation = this;
		if ((UnityEngine.Object)Train.player == (UnityEngine.Object)t)
		{
			if (t.trainController.follower.forward)
			{
				((Component)stopPositionForward).gameObject.SetActive(true);
				TrainSpeedControlManager.Instance.StartRecomendation(stopPositionForward.position);
			}
			else
			{
				((Component)stopPositionBackward).gameObject.SetActive(true);
				TrainSpeedControlManager.Instance.StartRecomendation(stopPositionBackward.position);
			}
		}
		GameController.Instance.MarkAllHoldersToRelease();
		// Free seats are the maximum minus the riders who stay aboard; e.g. max 20, total 15,
		// exiting 5 gives 10 boarders.
		int passangersToEnter = GameController.Instance.passangersMaxCount - (GameController.Instance.passangersCountTotal - GameController.Instance.passangersToExitCount);
		int i = 0;
		// Only the first passangersToEnter passengers in list order are allowed to board.
		foreach (PassangerController passanger in passangers)
		{
			if (i < passangersToEnter)
			{
				passanger.canGoToTrain = true;
				i++;
			}
		}
	}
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
