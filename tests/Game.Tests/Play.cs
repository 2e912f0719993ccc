using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's levels on a fresh engine and drives them as the example's host does.
/// </summary>
static class Play
{
	static Play()
	{
		Scenes.Register();
	}

	public static void Level(int index, bool editor = false)
	{
		Host.Reset();
		Application.isEditor = editor;
		UISpeedLeveler.autobotMode = false;
		UnityEngine.Random.InitState(7);
		Host.Load(index);
		Host.Frame();
	}

	public static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
		Host.Frame();
	}

	public static void Hold(KeyCode key, float seconds)
	{
		Host.Press(key);
		Host.Run(seconds);
		Host.Release(key);
		Host.Frame();
	}

	public static bool Until(Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds && !done(); t += Host.Step)
			Host.Frame();
		return done();
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>Drives out of the depot and brakes to a stop at Station_1, as the README's example does.</summary>
	public static Station StopAtStation1()
	{
		Level(1);
		Hold(KeyCode.UpArrow, 2.5f);
		Host.Run(8f);
		Hold(KeyCode.DownArrow, 3f);
		Assert.True(Until(() => GameController.Instance.IsTrainStopped, 10f));
		Assert.Equal("Station_1", Train.player.currentStation.name);
		Assert.Empty(Host.errors);
		return Train.player.currentStation;
	}

	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
