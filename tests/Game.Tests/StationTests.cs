/*
 * Covers a station visit from arrival to departure: passenger spawning, the stop marker, door
 * opening by side, boarding and seats, release at the terminal, crashes into event trains and the
 * order of the loss and win checks. Most tests drive the train with held arrow keys or
 * Play.StopAtStation1 and then wait with Play.Until, which must return true before its timeout.
 * Several tests end by asserting that Host.errors stayed empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StationTests
{
	[Fact]
	public void EnteringAStationSpawnsPassengersShowsTheMarkerAndLowersTheMusicUntilTheTrainLeaves()
	{
		// The first load and lookup come before a second load, so the later assertion shows that
		// FindNearestStation returns the new scene's Station_1 and not one left from the earlier
		// scene.
		Play.Level(1);
		Station.FindNearestStation(Vector3.zero);
		Play.Level(1);
		Station station = Play.Find<Station>("Station_1");
		Assert.Same(station, Station.FindNearestStation(Vector3.zero));
		// Arrival activates the forward stop marker and spawns eight passengers under the station,
		// even though maxPasssangersCount was set to 1.
		station.maxPasssangersCount = 1;
		Assert.False(station.stopPositionForward.gameObject.activeSelf);
		Play.Hold(KeyCode.UpArrow, 2.5f);
		Assert.True(Play.Until(() => Train.player.currentStation, 20f));
		Assert.True(station.stopPositionForward.gameObject.activeSelf);
		Assert.Equal(8, station.passangers.Count);
		Assert.Equal(8, station.GetComponentsInChildren<PassangerController>().Length);
		Host.Frame();
		Assert.True(station.ambience.isPlaying);
		// With the cab camera switched off, the game music is at one third of full volume, checked
		// to three decimals.
		Train.player.trainUserController.cabCamera.gameObject.SetActive(false);
		Assert.Equal(1f / 3f, NGameMenu.Instance.GetComponent<AudioSource>().volume, 3);
		// Leaving the station removes its passengers, stops the ambience and reactivates the cab
		// camera.
		Assert.True(Play.Until(() => !Train.player.currentStation, 20f));
		Host.Frame();
		Assert.Empty(station.GetComponentsInChildren<PassangerController>());
		Assert.False(station.ambience.isPlaying);
		Assert.True(Train.player.trainUserController.cabCamera.gameObject.activeSelf);
		// Placing the train back at z = 100 re-enters the station, which now has no one left to
		// board.
		Train.player.transform.position = new Vector3(0f, 0f, 100f);
		Assert.True(Play.Until(() => Train.player.currentStation, 20f));
		Assert.False(station.HasAnyPassangersToGoToTrain());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DoorsOpenOnTheStationsSideOnlyWhenStoppedThereAndCloseAgain()
	{
		Play.Level(1);
		// Doors stay shut before a station and while the train is merely inside one; only after
		// StopAtStation1 do they open, on the right side only and on trains[1] as well, with the
		// open sound; a second click closes them with the close sound.
		Play.Click("DoorsButton");
		Assert.False(DoorsController.Instance.isOpenDoors());
		Play.Hold(KeyCode.UpArrow, 2.5f);
		Assert.True(Play.Until(() => Train.player.currentStation, 20f));
		Play.Click("DoorsButton");
		Assert.False(DoorsController.Instance.isOpenDoors());
		Play.StopAtStation1();
		Play.Click("DoorsButton");
		Assert.True(DoorsController.Instance.isRightDoorsOpen());
		Assert.False(DoorsController.Instance.isLeftDoorsOpen());
		Assert.True(GameController.Instance.trains[1].rightDoors[0].isOpen);
		Assert.True(DoorsSound.Instance.open.isPlaying);
		Play.Click("DoorsButton");
		Assert.False(DoorsController.Instance.isOpenDoors());
		Assert.True(DoorsSound.Instance.close.isPlaying);
	}

	[Fact]
	public void PassengersBoardThroughTheDoorsAndAreCountedUntilTheLevelIsWon()
	{
		Station station = Play.StopAtStation1();
		Play.Click("DoorsButton");
		// Once two passengers board, the label reads 2/5, the station list drops from eight to
		// six, and each boarded passenger is an idle child of its holder aiming at a Seat object.
		Assert.True(Play.Until(() => GameController.Instance.passangersTransfered == 2, 20f));
		Assert.Equal("2/5", Play.Find<UILabel>("PassangersLabel").text);
		Assert.Equal(2, GameController.Instance.passangersCountTotal);
		Assert.Equal(6, station.passangers.Count);
		foreach (TrainPassangersHolder holder in Object.FindObjectsOfType<TrainPassangersHolder>())
			foreach (PassangerController p in holder.passangers)
			{
				Assert.Same(holder.transform, p.transform.parent);
				Assert.Equal(PassangerController.PState.idleInside, p.state);
				Assert.Contains("Seat", p.target.parent.name);
			}
		// The win comes at five transfers, and a tenth of a second later every carried passenger's
		// AICharacterControl is disabled.
		Assert.True(Play.Until(() => NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win, 20f));
		Assert.Equal(5, GameController.Instance.passangersTransfered);
		Host.Run(0.1f);
		foreach (TrainPassangersHolder holder in Object.FindObjectsOfType<TrainPassangersHolder>())
			Assert.True(holder.passangers.TrueForAll(p => !p.GetComponent<AICharacterControl>().enabled));
		// The win screen shows its text, the next level button and the win sound, while the loss
		// sound object is absent.
		Assert.True(GameObject.Find("WinText") && GameObject.Find("NextLevelButton"));
		Assert.True(Play.Find<AudioSource>("WinSound").isPlaying);
		Assert.False(GameObject.Find("LooseSound"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ClosingTheDoorsSendsWalkersBackToThePlatform()
	{
		Station station = Play.StopAtStation1();
		Play.Click("DoorsButton");
		Host.Run(0.5f);
		// Half a second after opening, some passengers are walking in; closing returns each to
		// idleOutside with canGoToTrain false, and no one boards in the next ten seconds.
		List<PassangerController> walkers = station.passangers.FindAll(p => p.state == PassangerController.PState.goingInside);
		Assert.NotEmpty(walkers);
		Play.Click("DoorsButton");
		foreach (PassangerController p in walkers)
			Assert.True(p.state == PassangerController.PState.idleOutside && !p.canGoToTrain);
		Host.Run(10f);
		Assert.Equal(0, GameController.Instance.passangersTransfered);
	}

	[Fact]
	public void OnlyTheFreeSeatsAreOffered()
	{
		Play.Level(1);
		// With capacity 2 in every holder and one place in the player's holder already taken, four
		// passengers at the station may board.
		foreach (TrainPassangersHolder holder in Object.FindObjectsOfType<TrainPassangersHolder>())
			holder.capacity = 2;
		Train.player.holder.passangers.Add(Object.Instantiate(Play.Find<Station>("Station_1").passangerPrefabs[0]));
		Play.Hold(KeyCode.UpArrow, 2.5f);
		Assert.True(Play.Until(() => Train.player.currentStation, 20f));
		Assert.Equal(4, Train.player.currentStation.passangers.FindAll(p => p.canGoToTrain).Count);
	}

	[Fact]
	public void NextLevelCarriesPassengersToTheTerminalWhereSomeGetOffAndWalkToThePlatform()
	{
		Play.StopAtStation1();
		Play.Click("DoorsButton");
		Assert.True(Play.Until(() => NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win, 30f));
		// The next level starts at z = 200 with spawner 1 and a 0/8 count; the doors click right
		// after the load changes none of this.
		Play.Click("NextLevelButton");
		Play.Click("DoorsButton");
		Assert.Equal(200f, Train.player.transform.position.z, 1);
		Assert.Equal(1, TrainSpawnManager.currentSpawner);
		Assert.Equal("0/8", Play.Find<UILabel>("PassangersLabel").text);
		Play.Hold(KeyCode.UpArrow, 2.5f);
		Assert.True(Play.Until(() => Train.player.currentStation && Train.player.currentStation.name == "Station_2", 30f));
		// Braking until canMove is false stops the train at Station_2, where two to four of the
		// carried passengers are marked for release.
		Play.Hold(KeyCode.DownArrow, 3f);
		Assert.True(Play.Until(() => !Train.player.canMove, 10f));
		Station terminal = Train.player.currentStation;
		var leaving = new List<PassangerController>();
		foreach (Train t in GameController.Instance.trains)
			leaving.AddRange(t.holder.passangersForRelease);
		Assert.InRange(leaving.Count, 2, 4);
		Play.Click("DoorsButton");
		Host.Run(0.2f);
		// A fifth of a second after opening, each leaving passenger is walking out and belongs to
		// the terminal as its child; within three seconds of standing idle, all are past x = 4 on
		// the platform.
		foreach (PassangerController p in leaving)
		{
			Assert.Equal(PassangerController.PState.goindOutside, p.state);
			Assert.Same(terminal, p.station);
			Assert.Same(terminal.transform, p.transform.parent);
		}
		Assert.True(Play.Until(() => leaving.TrueForAll(p => p.state == PassangerController.PState.idleOutside), 10f));
		Host.Run(3f);
		Assert.True(leaving.TrueForAll(p => p.transform.position.x > 4f));
		// The terminal level also ends in a win but has no next level button.
		Assert.True(Play.Until(() => NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win, 30f));
		Assert.False(GameObject.Find("NextLevelButton"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ReleaseSparesPassengersFromThisStationAndStation1TakesAllTheOthers()
	{
		Play.Level(1);
		Station first = Play.Find<Station>("Station_1"), second = Play.Find<Station>("Station_2");
		TrainPassangersHolder holder = Train.player.holder;
		// Two passengers come from Station_2 and four from Station_1. Stopped at Station_2, three
		// or four are marked, all from Station_1, so those from the current station stay on; at
		// Station_1 all six are marked after each was reassigned to Station_2.
		foreach (Station from in new[] { second, second, first, first, first, first })
		{
			var p = Object.Instantiate(first.passangerPrefabs[0]);
			p.station = from;
			holder.passangers.Add(p);
		}
		Train.player.currentStation = second;
		holder.MarkPassangersForRelease();
		Assert.InRange(holder.passangersForRelease.Count, 3, 4);
		Assert.True(holder.passangersForRelease.TrueForAll(p => p.station == first));
		Train.player.currentStation = first;
		holder.passangers.ForEach(p => p.station = second);
		holder.MarkPassangersForRelease();
		Assert.Equal(6, holder.passangersForRelease.Count);
	}

	[Fact]
	public void PassengersSpawnAcrossTheWholeStationBoxWithoutSpawners()
	{
		Play.Level(1);
		Station station = Play.Find<Station>("Station_2");
		// With no spawners, sixty passengers fill the station box: all lie within half the
		// collider's x size of its centre, at least one falls in the outer quarter on the low x
		// side, and at least one lies more than a quarter of the collider's z size behind the
		// station.
		station.spawner = new PassangerSpawner[0];
		station.currentPassangersCount = 60;
		station.SpawnPassangers();
		Assert.Equal(60, station.passangers.Count);
		float centre = station.transform.position.x + station.colliderPosition.x, half = station.colliderSize.x / 2f;
		Assert.True(station.passangers.TrueForAll(p => Mathf.Abs(p.transform.position.x - centre) <= half));
		Assert.Contains(station.passangers, p => p.transform.position.x < centre - half / 2f);
		Assert.Contains(station.passangers, p => p.transform.position.z < station.transform.position.z - station.colliderSize.z / 4f);
	}

	[Fact]
	public void TouchingAnEventTrainLosesTheLevel()
	{
		Play.Level(1);
		// A copy of the first carriage prefab, flagged as an event train, is placed at z = 40
		// ahead, so driving into it at full throttle must end in Loss.
		Train other = Object.Instantiate(Object.FindObjectOfType<TrainSpawnManager>().vagonPrefab[0], new Vector3(0f, 0f, 40f), Quaternion.identity);
		other.trainController.isEventTrain = true;
		Train.player.trainUserController.vertical = 1f;
		Assert.True(Play.Until(() => NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss, 20f));
		// One more frame passes before the check for the loss text, the restart button and the
		// loss sound, with no win objects.
		Host.Frame();
		Assert.True(GameObject.Find("LossText") && GameObject.Find("RestartButton"));
		Assert.True(Play.Find<AudioSource>("LooseSound").isPlaying);
		Assert.False(GameObject.Find("WinSound") || GameObject.Find("NextLevelButton"));
	}

	[Fact]
	public void LossIsCheckedBeforeTheWinInOneFrame()
	{
		Play.Level(1);
		// Three tickets and five transfers set in one frame must give Loss, so the loss condition
		// is checked before the win.
		GameController.Instance.tickets = 3;
		GameController.Instance.passangersTransfered = 5;
		Host.Frame();
		Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
	}
}
