/*
 * Drives a loaded level through the Play and Host helpers and checks in-level behaviour: pause and
 * restart, voice prompts, HUD sounds and the money tween, tutorial hints, the horn, the door
 * button and lights, triggers, the star rating, cheat keys and the desktop menus. Each test loads
 * a scene with Play.Level, changes inputs or scene state, steps time with Host.Frame or Host.Run,
 * and then asserts on objects found by name. A missing object is checked through GameObject.Find
 * returning null, and a destroyed component through Unity's overloaded boolean test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Puts the player train at the given z with x and y at zero, then lets one Host.Frame pass so
	/// that zone, trigger and UI checks that follow see the new position.
	/// </summary>
	static void MoveTrainTo(float z)
	{
		Train.player.transform.position = new Vector3(0f, 0f, z);
		Host.Frame();
	}

	[Fact]
	public void GameMenuPausesResumesRestartsAndGoesBackToTheMenu()
	{
		Play.Level(1);
		// Half throttle gives the train speed, so the frozen position and the resumed position
		// below can be told apart.
		Train.player.trainUserController.vertical = 0.5f;
		Host.Run(2f);
		Play.Click("PauseButton");
		Assert.Equal(NGameMenu.NGameMenuState.Pause, NGameMenu.Instance.State);
		Assert.True(GameObject.Find("ResumeButton") && GameObject.Find("MenuButton") && !GameObject.Find("PauseButton"));
		// The z read while paused must be unchanged after another second, which shows the pause
		// stops movement.
		float z = Train.player.transform.position.z;
		Host.Run(1f);
		Assert.Equal(z, Train.player.transform.position.z);
		Assert.True(Train.player.GetComponent<AudioSource>().mute);
		Play.Click("ResumeButton");
		Host.Run(1f);
		Assert.True(Train.player.transform.position.z > z);
		// Losing window focus after the resume must put the game back into Pause.
		Host.Focus(false);
		Assert.Equal(NGameMenu.NGameMenuState.Pause, NGameMenu.Instance.State);
		// Keeping the old controller lets the test show that restart creates a new GameController
		// instance rather than reusing this one.
		GameController old = GameController.Instance;
		Play.Click("RestartButton");
		Host.Frame();
		Assert.NotSame(old, GameController.Instance);
		Assert.Equal(NGameMenu.NGameMenuState.Normal, NGameMenu.Instance.State);
		// Restart must also reset the time scale to 1 and put the train back near its start, below
		// z = 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Train.player.transform.position.z < 1f);
		Play.Click("PauseButton");
		Play.Click("MenuButton");
		// Going to the menu from pause loads scene 0 with the time scale back at 1, and no error
		// may have been logged during the whole test.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GoingToTheDepotLoadsThePreviousLevel()
	{
		Play.Level(1);
		GameController.Instance.GoToDepo();
		Host.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void VoicePromptsAskToSpeedUpToOpenTheDoorsAndToSlowDown()
	{
		Play.Level(1);
		AudioSource voice = Play.Find<AudioSource>("SoundManager");
		// Six idle seconds with the lever at rest must not start any prompt.
		Host.Run(6f);
		Assert.Null(voice.clip);
		// A throttle of 0.02 keeps the train crawling, which must bring the speed up prompt within
		// six seconds.
		Train.player.trainUserController.vertical = 0.02f;
		Assert.True(Play.Until(() => voice.clip && voice.clip.name == "speed up", 6f));
		Assert.True(voice.isPlaying);

		// The source is fetched again after StopAtStation1, so the wait reads the SoundManager of
		// the scene that call leaves.
		Play.StopAtStation1();
		voice = Play.Find<AudioSource>("SoundManager");
		Assert.True(Play.Until(() => voice.clip && voice.clip.name == "open doors", 6f));

		Play.Level(1);
		voice = Play.Find<AudioSource>("SoundManager");
		// With maxTickets raised and the throttle at 0.6, the run past z = 200 must stay silent;
		// only forcing the slow speed limit at full throttle brings the slow down prompt.
		GameController.Instance.maxTickets = 10;
		Train.player.trainUserController.vertical = 0.6f;
		Assert.True(Play.Until(() => Train.player.transform.position.z > 200f, 30f));
		Assert.Null(voice.clip);
		Train.player.trainUserController.vertical = 1f;
		TrainSpeedControlManager.Instance.currentSpeedLimit = TrainSpeedControlManager.SpeedLimit.slow;
		Assert.True(Play.Until(() => voice.clip && voice.clip.name == "slow down", 5f));
	}

	[Fact]
	public void HudPlaysNotificationsAndShowsMoneyWithItsDropTween()
	{
		Play.Level(1);
		Assert.False(Play.Find<AudioSource>("CoinSound").isPlaying);
		// A rise in Money to 100 updates the label and plays the coin sound but creates no
		// MoneyTweenLabel.
		Stats.Money = 100;
		Host.Frame();
		Assert.Equal("100", Play.Find<UILabel>("MoneyLabel").text);
		Assert.True(Play.Find<AudioSource>("CoinSound").isPlaying);
		Assert.False(GameObject.Find("MoneyTweenLabel"));
		// A drop from 100 to 80 spawns the tween label with the difference, -20, scaled above 1.4
		// at first and settled at 1 after 1.1 seconds.
		Stats.Money = 80;
		Host.Frame();
		var tweenLabel = Play.Find<UILabel>("MoneyTweenLabel");
		Assert.Equal("-20", tweenLabel.text);
		Assert.True(tweenLabel.transform.localScale.x > 1.4f);
		Host.Run(1.1f);
		Assert.Equal(1f, tweenLabel.transform.localScale.x);
		Assert.False(Play.Find<AudioSource>("TicketSound").isPlaying || Play.Find<AudioSource>("PassangerSound").isPlaying);
		// Incrementing tickets and passangersTransfered must start their own sounds in the next
		// frame.
		GameController.Instance.tickets++;
		GameController.Instance.passangersTransfered++;
		Host.Frame();
		Assert.True(Play.Find<AudioSource>("TicketSound").isPlaying && Play.Find<AudioSource>("PassangerSound").isPlaying);
	}

	[Fact]
	public void TutorialWarningAndLeverHintShowUntilTheTrainMoves()
	{
		Play.Level(1);
		// At load the warning window shows the start instruction and Help is absent; the window is
		// gone after 3.1 seconds.
		Assert.True(GameObject.Find("WarningWindow") && GameObject.Find("Warning") && !GameObject.Find("Help"));
		Assert.Equal("Push the speed lever up to start the train", Play.Find<UILabel>("WarningLabel").text);
		Assert.True(GameObject.Find("LeverHint") && GameObject.Find("LeverHint3D"));
		Host.Run(3.1f);
		Assert.False(GameObject.Find("WarningWindow"));
		// The lever hint stays until the train moves, and by the time it hides the speed is at
		// least 1.
		Train.player.trainUserController.vertical = 0.5f;
		Assert.True(Play.Until(() => !GameObject.Find("LeverHint"), 5f));
		Assert.True(Train.player.trainController.speed >= 1f);
	}

	[Fact]
	public void HornSoundsOnlyWithSoundOnButAlwaysShowsItsPressedLight()
	{
		Play.Level(1);
		// With sound off the horn stays silent, but its pressed sprite still lights to alpha 1 and
		// is back at 0 within 0.6 seconds.
		UserSettings.SoundEnabled = false;
		Play.Click("HornButton");
		Assert.False(Play.Find<AudioSource>("HornSound").isPlaying);
		Assert.Equal(1f, Play.Find<UISprite>("HornPressed").alpha);
		Host.Run(0.6f);
		Assert.Equal(0f, Play.Find<UISprite>("HornPressed").alpha);
		UserSettings.SoundEnabled = true;
		Play.Click("HornButton");
		Assert.True(Play.Find<AudioSource>("HornSound").isPlaying);
	}

	[Fact]
	public void DoorButtonHidesInServiceZonesAndLightsFollowStationsAndLightZones()
	{
		Play.Level(1);
		// At z = 300 the doors button is hidden, and it returns at the start position.
		MoveTrainTo(300f);
		Assert.False(GameObject.Find("DoorsButton"));
		MoveTrainTo(0f);
		Assert.True(GameObject.Find("DoorsButton"));

		TrainLights lights = Train.player.GetComponent<TrainLights>();
		Light light = lights.lights[0];
		// tunnelIntensity is 1 at z = 150 and 0.5 at z = 240, where no Station_1_Lights object is
		// present; over three seconds the real light then eases towards 0.5.
		MoveTrainTo(150f);
		Assert.Equal(1f, lights.tunnelIntensity);
		MoveTrainTo(240f);
		Assert.Equal(0.5f, lights.tunnelIntensity);
		Assert.False(GameObject.Find("Station_1_Lights"));
		Host.Run(3f);
		Assert.InRange(light.intensity, 0.4f, 0.6f);

		// Setting currentStation directly, without moving the train, raises the light to near 1,
		// and clearing it brings the light back to the zone's 0.5 level.
		Train.player.currentStation = Play.Find<Station>("Station_1");
		Host.Run(3f);
		Assert.InRange(light.intensity, 0.9f, 1f);
		Train.player.currentStation = null;
		Host.Run(3f);
		Assert.InRange(light.intensity, 0.5f, 0.6f);
	}

	[Fact]
	public void TriggersRunTheirDelegatesOnceForTheirCriteriaAndTheManagerEnablesOnlyASpawnersList()
	{
		Play.Level(1);
		var sky = Play.Find<SkyBoxSetter>("SkyBoxSetter");
		var night = Play.Find<TTrigger>("NightTrigger");
		var day = Play.Find<TTrigger3st>("DayTrigger");
		// Crossing z = 250 sets the night skybox and leaves the night trigger deactivated, so
		// backing to 200 and crossing again must not reapply night over the restored day skybox.
		MoveTrainTo(250f);
		Assert.Same(sky.night, RenderSettings.skybox);
		Assert.False(night.activated);
		RenderSettings.skybox = sky.day;
		MoveTrainTo(200f);
		MoveTrainTo(250f);
		Assert.Same(sky.day, RenderSettings.skybox);

		// With its criteria object inactive, the day trigger is activated at z = 350, and moving
		// back to 300 deactivates it.
		day.criteria.active = false;
		MoveTrainTo(350f);
		Assert.True(day.activated);
		Assert.Same(sky.day, RenderSettings.skybox);
		MoveTrainTo(300f);
		Assert.False(day.activated);
		day.criteria.active = true;
		// EnableTriggersOnly with the day criteria's list re-enables both triggers, and the next
		// crossing of 350 switches the night skybox back to day.
		TTriggerManager.Instance.EnableTriggersOnly(day.criteria.triggers);
		Assert.True(night.activated && day.activated);
		RenderSettings.skybox = sky.night;
		MoveTrainTo(350f);
		Assert.Same(sky.day, RenderSettings.skybox);

		// A list holding only the night trigger activates it and deactivates the day trigger; an
		// empty list then changes neither.
		TTriggerManager.Instance.EnableTriggersOnly(new List<TTrigger> { night });
		Assert.True(night.activated && !day.activated);
		TTriggerManager.Instance.EnableTriggersOnly(new List<TTrigger>());
		Assert.True(night.activated && !day.activated);

		// A standalone 50 by 4 by 50 trigger box at the origin is given a passenger transform as
		// its criteria, so only that object counts.
		var passangerOnly = new GameObject("PassangerTrigger").AddComponent<BoxCollider>();
		passangerOnly.isTrigger = true;
		passangerOnly.size = new Vector3(50f, 4f, 50f);
		var trigger = passangerOnly.gameObject.AddComponent<TTrigger>();
		trigger.activated = true;
		trigger.autoDestroy = true;
		var passanger = Object.Instantiate(Play.Find<Station>("Station_1").passangerPrefabs[0], new Vector3(0f, 0f, 900f), Quaternion.identity);
		trigger.criteria = passanger.transform;
		int runs = 0;
		trigger.onTriggerEnter.Add(new EventDelegate(() => runs++));
		Host.Frame();
		// The passenger at z = 900 is outside the box, so no delegate runs; moved to the origin,
		// it runs the delegate exactly once and autoDestroy removes the trigger.
		Assert.Equal(0, runs);
		passanger.transform.position = Vector3.zero;
		Host.Frame();
		Assert.Equal(1, runs);
		Assert.False(trigger);
	}

	[Fact]
	public void StarsFollowPassengersOverBadPoints()
	{
		var progress = new GameObject("Progress").AddComponent<LevelProgress>();
		// A fresh LevelProgress gives one star and one passenger gives three. With two passengers
		// the test pins the bad point boundaries: 20 points keeps three stars, 30 gives two, 40
		// still gives two and 41 gives one.
		Assert.Equal(1, progress.CalculateStars());
		progress.AddPassanger();
		Assert.Equal(3, progress.CalculateStars());
		progress.AddPassanger();
		progress.AddBadPoints(20f);
		Assert.Equal(3, progress.CalculateStars());
		progress.AddBadPoints(10f);
		Assert.Equal(2, progress.CalculateStars());
		progress.AddBadPoints(10f);
		Assert.Equal(2, progress.CalculateStars());
		progress.AddBadPoints(1f);
		Assert.Equal(1, progress.CalculateStars());
	}

	[Fact]
	public void CheatKeysWorkOnlyInTheEditorAndTheBuildFlagAddsMoney()
	{
		Play.Level(1);
		// Without the extra true argument to Play.Level, holding R or S for one step changes
		// neither Money nor the autobot mode.
		Play.Hold(KeyCode.R, Host.Step);
		Play.Hold(KeyCode.S, Host.Step);
		Assert.Equal(0, Stats.Money);
		Assert.False(UISpeedLeveler.autobotMode);

		// After the reload with true, S turns autobot mode on and the lever is driven to
		// speedRecomendation / 20; a recommendation of 10, for example, would hold vertical at
		// 0.5.
		Play.Level(1, true);
		Play.Hold(KeyCode.S, Host.Step);
		Assert.True(UISpeedLeveler.autobotMode);
		Host.Run(3f);
		Assert.Equal(TrainSpeedControlManager.Instance.speedRecomendation / 20f, Train.player.trainUserController.vertical, 3);
		Assert.True(Train.player.trainController.speed > 1f);
		Play.Hold(KeyCode.S, Host.Step);
		Assert.False(UISpeedLeveler.autobotMode);
		// T sets isFirstTime to 1 and R sets Money to 99999.
		Play.Hold(KeyCode.T, Host.Step);
		Assert.Equal(1, PlayerPrefs.GetInt("isFirstTime"));
		Play.Hold(KeyCode.R, Host.Step);
		Assert.Equal(99999, Stats.Money);
		// Holding W for half a second gives speed 100, and releasing it drops the speed to 20 in
		// the next frame.
		Host.Press(KeyCode.W);
		Host.Run(0.5f);
		Assert.Equal(100f, Train.player.trainController.speed);
		Host.Release(KeyCode.W);
		Host.Frame();
		Assert.Equal(20f, Train.player.trainController.speed);

		// The unlock flag is static, so the finally block clears it even if the load throws, and
		// later tests never see it set.
		AMConfigsParser.AMBuildParamsInside.unlock = true;
		try
		{
			Play.Level(1);
		}
		finally
		{
			AMConfigsParser.AMBuildParamsInside.unlock = false;
		}
		Assert.Equal(99999, Stats.Money);
	}

	[Fact]
	public void DesktopMainMenuHandlersDoTheirWork()
	{
		// On scene 0 the MacMainMenu object starts inactive while its labels already hold their
		// texts; the scores handler opens the score panel and sets the score state, and the back
		// handler closes it.
		Play.Level(0);
		MacMainMenu mac = MacMainMenu.Instance;
		Assert.False(mac.gameObject.activeSelf);
		Assert.True(GameObject.Find("TemplateWidget"));
		Assert.Equal("Start Game", mac.StartGame.text);
		Assert.Equal("Apply", mac.Apply.text);
		mac.OnScoresTap();
		Assert.True(mac.ScorePanel.activeSelf);
		Assert.Equal(MacMainMenu.enMenuState.score, mac.MacMenuState);
		mac.OnBackButton();
		Assert.False(mac.ScorePanel.activeSelf);
	}

	[Fact]
	public void GlobalSettingsCopyTheThemeThatTheDesktopGameMenuApplies()
	{
		Play.Level(0);
		// Theme values set on the main menu before the GlobalMenuSetting component exists are
		// copied into it within one frame, as the font style check shows.
		MacMainMenu.Instance.ThemeColor = new Color32(10, 20, 30, 255);
		MacMainMenu.Instance.FontSize = 30;
		MacMainMenu.Instance.HasShadowLine = true;
		MacMainMenu.Instance.MenuFontStyle = MacMainMenu.enStyle.italic;
		new GameObject("Settings").AddComponent<GlobalMenuSetting>();
		Host.Frame();
		Assert.Equal(GlobalMenuSetting.enStyle.italic, GlobalMenuSetting.Instance.FontStyle);
		// After PlayButton the same settings object is still found, renamed GlobalSettings;
		// SetMenuStyle applies italic style, an outline for the shadow line, size 30 and a blue
		// channel of 30/255, checked to three decimals.
		Play.Click("PlayButton");
		Host.Frame();
		Assert.Equal("GlobalSettings", GlobalMenuSetting.Instance.name);
		MacGameMenu.Instance.SetMenuStyle();
		foreach (UILabel label in new[] { MacGameMenu.Instance.BackButton, MacGameMenu.Instance.NextLevel })
		{
			Assert.Equal(FontStyle.Italic, label.fontStyle);
			Assert.Equal(UILabel.Effect.Outline, label.effectStyle);
			Assert.Equal(30, label.fontSize);
			Assert.Equal(30f / 255f, label.color.b, 3);
		}
		// Resume on the desktop game menu must undo a pause raised through NGameMenu, and exiting
		// loads scene 0 with the settings object gone.
		NGameMenu.Instance.OnPauseButton_Click();
		MacGameMenu.Instance.Resume();
		Assert.Equal(NGameMenu.NGameMenuState.Normal, NGameMenu.Instance.State);
		MacGameMenu.Instance.ExitExecute();
		Host.Frame();
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(GlobalMenuSetting.Instance);
	}

	[Fact]
	public void SelectedLabelIsHighlighted()
	{
		Play.Level(0);
		var label = new GameObject("Label");
		label.AddComponent<UILabel>();
		var tween = label.AddComponent<TweenScale>();
		tween.to = new Vector3(1.2f, 1.2f, 1.2f);
		var select = label.AddComponent<GlobalSelect>();
		// The label is highlighted only while MacMainMenu.CurSelectState equals its own
		// CurStateSelect of 2: its TweenScale reaches 1.2 within 1.1 seconds and returns to 1 once
		// the state is 0.
		select.SceneType = GlobalSelect.enScene.menu;
		select.CurStateSelect = 2;
		MacMainMenu.CurSelectState = 2;
		Host.Run(1.1f);
		Assert.Equal(1.2f, label.transform.localScale.x, 3);
		MacMainMenu.CurSelectState = 0;
		Host.Run(1.1f);
		Assert.Equal(1f, label.transform.localScale.x, 3);
		// OnLabel writes the label's own index back into the shared selection state.
		select.OnLabel();
		Assert.Equal(2, MacMainMenu.CurSelectState);
	}

	[Fact]
	public void SmallEffects()
	{
		Play.Level(1);
		// After one frame an instantiated passenger must have one of its chooser's materials.
		var passanger = Object.Instantiate(Play.Find<Station>("Station_1").passangerPrefabs[0]);
		Host.Frame();
		Assert.Contains(passanger.GetComponent<Renderer>().material, passanger.GetComponent<RandomMaterialChooser>().mats);

		var particles = new GameObject("Particles");
		// A particle system with duration 0.5 still exists at 0.4 seconds and has been destroyed
		// by 0.6.
		particles.AddComponent<ParticleSystem>().duration = 0.5f;
		particles.AddComponent<AutoDestroyParticles>();
		Host.Run(0.4f);
		Assert.True(particles);
		Host.Run(0.2f);
		Assert.False(particles);

		// With the target at x = 10, the looker's forward points along +x within 0.1 seconds.
		var looker = new GameObject("Looker").AddComponent<LookAtEr>();
		looker.target = new GameObject("Target").transform;
		looker.target.position = new Vector3(10f, 0f, 0f);
		Host.Run(0.1f);
		Assert.Equal(1f, looker.transform.forward.x, 3);

		// AudioSourceCustil follows UserSettings.SoundEnabled, so turning sound off sets the
		// source's volume to zero in the next frame.
		var sound = new GameObject("Sound").AddComponent<AudioSource>();
		sound.gameObject.AddComponent<AudioSourceCustil>();
		UserSettings.SoundEnabled = false;
		Host.Frame();
		Assert.Equal(0f, sound.volume);

		// The game music starts at full volume and has faded to zero about 1.1 seconds after the
		// train passes z = 26.
		AudioSource music = NGameMenu.Instance.GetComponent<AudioSource>();
		Assert.Equal(1f, music.volume);
		Train.player.trainUserController.vertical = 1f;
		Assert.True(Play.Until(() => Train.player.transform.position.z > 26f, 10f));
		Host.Run(1.1f);
		Assert.True(music.volume <= 0f);
	}
}
