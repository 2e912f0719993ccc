/*
 * xUnit tests that load level 1 and step the game through Play and Host. They check the spawned
 * train chain, lever driving with speedometer and engine sound, route switching, speed-limit
 * tickets that end the level, the recommended stopping speed, and Route's point tools and
 * Utils.CatmullRom. The scene they read is static, reached through GameController.Instance,
 * Train.player and the manager singletons, so every test that uses it calls Play.Level(1) first.
 * Play.Until's result is asserted, so a condition that is not met within the given seconds fails
 * the test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DrivingTests
{
	[Fact]
	public void SpawnerBuildsTheTrainAsAChainOfCars()
	{
		Play.Level(1);
		Train[] trains = GameController.Instance.trains;
		Assert.Equal(2, trains.Length);
		Assert.Same(Train.player, trains[0]);
		// The car is chained to the engine: its TrainVagon targets trains[0], and it must sit at
		// the engine's vagonLink, where the stub's Vector3 == allows a gap under 1e-5.
		Assert.Same(trains[0], trains[1].GetComponent<TrainVagon>().target);
		Assert.Equal(trains[0].vagonLink.position, trains[1].transform.position);
		Assert.Equal(40, GameController.Instance.passangersMaxCount);
		Assert.Same(trains[1].trainController.follower.target, trains[1].trainController.target);
		Assert.Equal("P1", trains[1].trainController.follower.currentPoint.name);
		Assert.True(trains[0].canMove && trains[1].canMove);
		Assert.Same(GameObject.Find("Spawner_2").GetComponent<TrainSpawner>(), Train.player.nextSpawner);
		Assert.True(Play.Find<TTrigger>("NightTrigger").activated);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LeverDrivesTheTrainAlongTheRouteWithSpeedometerAndSound()
	{
		Play.Level(1);
		Play.Hold(KeyCode.UpArrow, 2f);
		Assert.Equal(0.5f, Train.player.trainUserController.vertical, 2);
		Host.Run(5f);
		TrainController controller = Train.player.trainController;
		Assert.InRange(controller.speed, 7f, 10f);
		Assert.True(Train.player.transform.position.z > 20f);
		Assert.Equal(0f, Train.player.transform.position.x, 2);
		Assert.True(GameController.Instance.trains[1].transform.position.z < Train.player.transform.position.z - 20f);
		// The display must show speed times 3.6 with one decimal; for example, a speed of 8 shows
		// as 28.8, written with the current culture's decimal separator.
		Assert.Equal((controller.speed * 3.6f).ToString("0.0"), Train.player.GetComponentInChildren<TextMesh>().text);
		AudioSource engine = Train.player.GetComponent<AudioSource>();
		Assert.True(engine.isPlaying && !engine.mute);
		Assert.Equal(controller.speed / controller.maxSpeed, engine.volume, 3);
		// Worked: at half of maxSpeed the volume is 0.5 and the pitch is 1 + 0.5 × 0.33 = 1.165.
		Assert.Equal(1f + engine.volume * 0.33f, engine.pitch, 3);
		Play.Hold(KeyCode.DownArrow, 3f);
		Assert.Equal(0f, Train.player.trainUserController.vertical);
		Assert.True(Play.Until(() => GameController.Instance.IsTrainStopped, 10f));
	}

	[Fact]
	public void FollowerTakesTheLinkedRouteAtTheEndAndStopsSteeringWithoutOne()
	{
		Play.Level(1);
		RouteFollower follower = Train.player.trainController.follower;
		Route route = follower.currentRoute;
		follower.currentPoint = route.points[route.points.Count - 1];
		Train.player.transform.position = follower.currentPoint.position;
		Host.Frame();
		Assert.Equal("Route_2", follower.currentRoute.name);
		Assert.Equal("P1", follower.currentPoint.name);
		follower.currentPoint = follower.currentRoute.points[9];
		Train.player.transform.position = follower.currentPoint.position;
		Host.Frame();
		Assert.Null(follower.currentPoint);
	}

	[Fact]
	public void SpeedAreasSetTheLimitAndSpeedingEarnsTicketsUntilTheLevelIsLost()
	{
		Play.Level(1);
		var manager = TrainSpeedControlManager.Instance;
		// With maxTickets at 1, the first ticket decides the loss, which is checked one frame
		// later together with a timeScale of 0.
		GameController.Instance.maxTickets = 1;
		Play.Hold(KeyCode.UpArrow, 4f);
		Assert.True(Play.Until(() => Train.player.transform.position.z > 112f, 30f));
		Assert.Equal(TrainSpeedControlManager.SpeedLimit.slow, manager.currentSpeedLimit);
		Assert.True(manager.isOverSpeeding);
		Assert.True(Play.Until(() => GameController.Instance.tickets == 1, 2.1f));
		Host.Frame();
		Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TicketsComeAfterTheFirstDelayThenEveryDelayAndSlowingDownStartsAgain()
	{
		Play.Level(1);
		var manager = TrainSpeedControlManager.Instance;
		manager.overSpeedFirstTimeDelay = 3f;
		manager.overSpeedDelay = 1f;
		manager.currentSpeedLimit = TrainSpeedControlManager.SpeedLimit.slow;
		GameController.Instance.maxTickets = 10;
		Train.player.trainUserController.vertical = 1f;
		Assert.True(Play.Until(() => manager.isOverSpeeding, 10f));
		var times = new List<float>();
		// The lambda reads the loop's shared n while that same iteration waits on it, so it sees
		// the intended count.
		for (int n = 1; n <= 2; n++)
		{
			Assert.True(Play.Until(() => GameController.Instance.tickets == n, 5f));
			times.Add(Time.timeSinceLevelLoad);
		}
		Assert.Equal(1f, times[1] - times[0], 1);
		Train.player.trainUserController.vertical = 0f;
		Assert.True(Play.Until(() => !manager.isOverSpeeding, 5f));
		Train.player.trainUserController.vertical = 1f;
		Assert.True(Play.Until(() => manager.isOverSpeeding, 10f));
		// Speeding again restarts the first delay: 2.9 s in, the count is still 2, and at 3.1 s,
		// past the overSpeedFirstTimeDelay of 3, it is 3.
		Host.Run(2.9f);
		Assert.Equal(2, GameController.Instance.tickets);
		Host.Run(0.2f);
		Assert.Equal(3, GameController.Instance.tickets);
	}

	[Fact]
	public void RecommendedSpeedEasesToTheStopPosition()
	{
		Play.Level(1);
		var manager = TrainSpeedControlManager.Instance;
		Play.Hold(KeyCode.UpArrow, 2.5f);
		Assert.True(Play.Until(() => manager.isRecomendating, 20f));
		// The limit is read when recommending starts, so the next lines can show it stays fixed
		// while the recommendation sinks more than 2 below it.
		float limit = manager.speedLimit;
		Host.Run(2.5f);
		Assert.Equal(limit, manager.speedLimit);
		Assert.True(manager.speedRecomendation < limit - 2f);
		Assert.True(manager.stationP < 1f);
	}

	[Fact]
	public void RouteToolsGatherSortAndSmoothThePoints()
	{
		Play.Level(1);
		// The route is looked up once before the level is loaded again; the stub's bool conversion
		// then requires a result that is neither null nor destroyed.
		Route.GetNearestRoute(Vector3.zero);
		Play.Level(1);
		Assert.True(Route.GetNearestRoute(Vector3.zero));
		var route = new GameObject("Tools").AddComponent<Route>();
		// The z = 20 point is created second and shifted to x = 4, so GetPoints keeps creation
		// order until SortPoints orders by z and names each point by its index.
		foreach (float z in new[] { 0f, 20f, 10f, 30f, 40f })
		{
			var p = new GameObject("p");
			p.transform.parent = route.transform;
			p.transform.position = new Vector3(z == 20f ? 4f : 0f, 0f, z);
		}
		route.GetPoints();
		Assert.Equal(5, route.points.Count);
		Assert.Equal(20f, route.points[1].position.z);
		route.SortPoints();
		Assert.Equal(new[] { 0f, 10f, 20f, 30f, 40f }, route.points.ConvertAll(t => t.position.z));
		Assert.Equal("3", route.points[3].name);
		route.SmoothRoute();
		Assert.Equal(9, route.points.Count);
		Assert.Equal(9, route.transform.childCount);
		Assert.Equal(new Vector3(-0.125f, 0, 7.5f), route.points[1].position);
		Assert.Equal(0.927f, route.points[5].position.x, 3);
		Assert.Equal(27.353f, route.points[5].position.z, 3);
		Assert.Equal(new Vector3(0, 0, 30), route.points[6].position);
	}

	[Fact]
	public void CatmullRomRunsFromTheSecondPointToTheThird()
	{
		Vector3 a = new Vector3(0, 0, 0), b = new Vector3(1, 2, 0), c = new Vector3(4, 2, 1), d = new Vector3(5, 0, 3);
		Assert.Equal(b, Utils.CatmullRom(a, b, c, d, 0f));
		Assert.Equal(c, Utils.CatmullRom(a, b, c, d, 1f));
		// These values match the uniform Catmull-Rom formula 0.5·(2b + (c−a)t + (2a−5b+4c−d)t² +
		// (−a+3b−3c+d)t³); at t = 0.5, x = 0.5·(2 + 2 + 1.5 − 0.5) = 2.5.
		Assert.Equal(new Vector3(2.5f, 2.25f, 0.375f), Utils.CatmullRom(a, b, c, d, 0.5f));
	}
}
