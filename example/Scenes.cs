/*
 * Builds both levels in code and registers Menu and Game with Host under indices 0 and 1. Small
 * helpers make one GameObject per object, parent it, place it by local position and add
 * components. Buttons get a UIEventTrigger whose onClick delegates name their handler methods by
 * string. Menu wires the main menu, settings panel, desktop menu, loading screen, exit window and
 * music. Game wires the in-game menu, HUD, route, two stations, triggers, spawners and train
 * prefabs. Each AudioSource is made before the MusicPlayer, NGameMenu or SoundPlayer on the same
 * object, whose Awake reads it.
 */
using UnityEngine;

/// <summary>
/// The two levels as a Unity scene would hold them: level 0 the main menu, level 1 the metro line.
/// Placeholder art only: clips, materials and sprites are empty.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.AddLevel(0, Menu);
		Host.AddLevel(1, Game);
	}

	/// <summary>
	/// With a null parent the object is a root, so its local position is also its world position;
	/// the track objects of the game level are placed along z this way.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Each call makes a new GameObject that carries just this one component, and returns the
	/// component.
	/// </summary>
	static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// The handler is named by a string, so renaming a method such as NMenu.OnPlayButton_Click
	/// breaks the link without a compile error.
	/// </summary>
	static EventDelegate On(MonoBehaviour target, string method)
	{
		return new EventDelegate(target, method);
	}

	/// <summary>
	/// All delegates go into one onClick list in the order given. The object name is also what the
	/// host's click and pick commands look up.
	/// </summary>
	static GameObject Button(string name, Transform parent, params EventDelegate[] onClick)
	{
		var go = Obj(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<UIEventTrigger>().onClick.AddRange(onClick);
		return go;
	}

	/// <summary>
	/// The label shows its own object name as text, for example MacStartGame.
	/// </summary>
	static UILabel Label(string name, Transform parent, params EventDelegate[] onClick)
	{
		UILabel label = Button(name, parent, onClick).AddComponent<UILabel>();
		label.text = name;
		return label;
	}

	/// <summary>
	/// The first item becomes the selected value, so at least one item is required; with none,
	/// items[0] throws.
	/// </summary>
	static UIPopupList Popup(string name, Transform parent, params string[] items)
	{
		var popup = Add<UIPopupList>(name, parent);
		popup.items.AddRange(items);
		popup.value = items[0];
		return popup;
	}

	/// <summary>
	/// A BoxCollider already on the object is reused, so a second call resizes it. Colliders are
	/// triggers unless trigger is false, as for the passenger's solid body.
	/// </summary>
	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = true)
	{
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The clip carries only a name. The source plays only if playOnAwake is set or Play is called.
	/// </summary>
	static AudioSource Sound(string name, Transform parent, bool playOnAwake = false)
	{
		var source = Add<AudioSource>(name, parent);
		source.clip = new AudioClip { name = name };
		source.playOnAwake = playOnAwake;
		return source;
	}

	static void Menu()
	{
		// NMenu.Start calls ShowSwitches, which uses the four switch buttons assigned below.
		var menu = Add<NMenu>("NMenu", null);
		var template = Obj("TemplateWidget", null).transform;
		var mac = Add<MacMainMenu>("MacMainMenu", null);
		var panel = Obj("SettingsPanel", null);
		panel.AddComponent<UIWidget>().alpha = 0f;
		var settings = panel.AddComponent<SettingsSelect>();

		Button("PlayButton", template, On(menu, "OnPlayButton_Click"));
		Button("SettingsButton", template, On(mac, "OnSettingsTap"));
		Button("ExitButton", template, On(menu, "OnExitButton_Click"));
		// Only one button of each pair is active at a time: ShowSwitches shows the Off button
		// while the setting is on, and the On button while it is off.
		menu.soundDisabledButton = Button("SoundOffButton", template, On(menu, "OnSoundDisabledButton_Click"));
		menu.soundEnabledButton = Button("SoundOnButton", template, On(menu, "OnSoundEnabledButton_Click"));
		menu.musicDisabledButton = Button("MusicOffButton", template, On(menu, "OnMusicDisabledButton_Click"));
		menu.musicEnabledButton = Button("MusicOnButton", template, On(menu, "OnMusicEnabledButton_Click"));

		settings.Qualitys = Popup("QualityPopup", panel.transform, "Low", "Medium", "High");
		settings.Resolutions = Popup("ResolutionPopup", panel.transform, "800x600", "1280x720", "1920x1080");
		// These arrays run parallel to the resolution items, so index 1 pairs 1280 with 720, as in
		// the second item. A new item needs a width and a height too.
		settings.WidthResolution = new[] { 800, 1280, 1920 };
		settings.HeightResolution = new[] { 600, 720, 1080 };
		Button("ApplyButton", panel.transform, On(settings, "ApplySettings"));
		// There are two handlers here, run in list order: SettingsSelect.Back first, then
		// MacMainMenu.OnBackButton.
		Button("BackButton", panel.transform, On(settings, "Back"), On(mac, "OnBackButton"));

		// The desktop menu: its first child holds its labels; it turns itself off in Start.
		var widget = Obj("MacWidget", mac.transform).transform;
		mac.TemplateWidget = template.gameObject;
		mac.StartGame = Label("MacStartGame", widget, On(mac, "OnPlayTap"));
		mac.Options = Label("MacOptions", widget, On(mac, "OnSettingsTap"));
		mac.ExitGame = Label("MacExitGame", widget, On(mac, "OnExitTap"));
		mac.Score = Label("MacScore", widget, On(mac, "OnScoresTap"));
		mac.BackButtton = Label("MacBack", widget, On(mac, "OnBackButton"));
		mac.BackSettings = Label("MacBackSettings", widget, On(mac, "OnBackButton"));
		// Apply on the desktop menu calls the same ApplySettings handler as ApplyButton.
		mac.Apply = Label("MacApply", widget, On(settings, "ApplySettings"));
		// This goes straight to NMenu.OnPlayButton_Click, which loads level 1 through
		// CustomLevelLoader.
		mac.StartGameSelect = Label("MacStartGameSelect", widget, On(menu, "OnPlayButton_Click"));
		mac.Easy = Label("MacEasy", widget, On(mac, "OnEasyClick"));
		mac.Medium = Label("MacMedium", widget, On(mac, "OnMediumClick"));
		mac.Hard = Label("MacHard", widget, On(mac, "OnHardClick"));
		mac.SettingsPanel = panel;
		mac.ScorePanel = Obj("ScorePanel", widget);
		mac.SelectMenu = Obj("SelectMenu", widget);
		mac.Logo = Obj("Logo", widget);

		Add<LanguageSelection>("LanguagePopup", null);

		var loading = Obj("Loading", null);
		var face = loading.AddComponent<FakeUpdateInterface>();
		face.LoadingLabel = Add<UILabel>("LoadingLabel", loading.transform);
		face.Rotator = Add<LoadingRotate>("Spinner", loading.transform);
		face.back = Add<UITexture>("LoadingBackground", loading.transform).gameObject.AddComponent<LoadingBackgroundColor>();
		face.colorize = true;
		var logic = loading.AddComponent<FakeUpdateLogics>();
		logic.Interface = face;
		logic.TestTime = 1f;

		var window = Obj("ExitWindow", null);
		var exit = window.AddComponent<FakeExitLogics>();
		Button("QuitButton", window.transform, On(exit, "CloseApp"));
		// With state false, UIButtonActivate hides the window on a click, next to the
		// FakeExitLogics.Return call.
		var back = Button("ReturnButton", window.transform, On(exit, "Return")).AddComponent<UIButtonActivate>();
		back.target = window;
		back.state = false;
		Button("OfferToggle", window.transform, On(exit, "OfferValueChanged"));
		// The window starts hidden. NMenu.OnExitButton_Click shows it through menu.exitWindow, and
		// so does Escape while the main menu is in its Normal state.
		window.SetActive(false);
		menu.exitWindow = window;

		var music = Add<MenuMusic>("MenuMusic", null);
		music.musicMaxVolume = 0.8f;
		AudioSource menuTheme = Sound("MenuTheme", music.transform);
		menuTheme.volume = 0f;
		menuTheme.loop = true;
		menuTheme.Play();

		var player = Sound("MusicPlayer", null);
		player.loop = true;
		player.Play();
		// MusicPlayer is added to a source that is already playing. Its Awake mutes the source
		// while music is off, and NMenu.ShowSwitches keeps the mute in step afterwards.
		player.gameObject.AddComponent<MusicPlayer>();
		player.gameObject.AddComponent<MusicPlayerFix>().vol = 0.6f;

		Add<MGC>("MGC", null).MGButton = Button("MoreGamesButton", null);
	}

	static void Game()
	{
		var game = Add<GameController>("GameController", null);
		game.vagonCount = 1;
		game.maxTickets = 3;
		// There are two win counts, as many as the spawners given to TrainSpawnManager below.
		game.passangersTransferedToWin = new[] { 5, 8 };
		game.tutorialPassangersTransferedToWin = 3;
		game.passangersCountLabel = Add<UILabel>("PassangersLabel", game.transform);
		game.moneyLabel = Add<UILabel>("MoneyLabel", game.transform);
		game.moneyTweensLabel = Add<UILabel>("MoneyTweenLabel", game.transform);
		var tween = game.moneyTweensLabel.gameObject.AddComponent<TweenScale>();
		tween.from = new Vector3(1.5f, 1.5f, 1.5f);
		// The money tween label starts hidden, and its scale tween starts from 1.5.
		game.moneyTweensLabel.gameObject.SetActive(false);

		var ui = Sound("NGameMenu", null);
		ui.loop = true;
		ui.Play();
		// NGameMenu's Awake mutes this looping source while music is off. Its Start sets the
		// Normal state, which sets Time.timeScale to 1 and toggles the five buttons assigned next.
		var menu = ui.gameObject.AddComponent<NGameMenu>();
		ui.gameObject.AddComponent<ForcePause>();
		menu.pauseButton = Button("PauseButton", ui.transform, On(menu, "OnPauseButton_Click"));
		menu.playBackButton = Button("ResumeButton", ui.transform, On(menu, "OnPlayBackButton_Click"));
		menu.restartButton = Button("RestartButton", ui.transform, On(menu, "OnRestartButton_Click"));
		menu.menuButton = Button("MenuButton", ui.transform, On(menu, "OnMenuButton_Click"));
		menu.nextLevelButton = Button("NextLevelButton", ui.transform, On(menu, "OnNextLevelButton_Click"));
		var sounds = ui.gameObject.AddComponent<WinLooseSounds>();
		sounds.win = Sound("WinSound", ui.transform, true);
		sounds.loose = Sound("LooseSound", ui.transform, true);
		var winPanel = Add<NGameMenuStateShower>("WinPanel", ui.transform);
		winPanel.showOnlyOn = NGameMenu.NGameMenuState.Win;
		winPanel.objects = new[] { Obj("WinText", winPanel.transform) };
		var lossPanel = Add<NGameMenuStateShower>("LossPanel", ui.transform);
		lossPanel.showOnlyOn = NGameMenu.NGameMenuState.Loss;
		lossPanel.objects = new[] { Obj("LossText", lossPanel.transform) };
		var mac = Add<MacGameMenu>("MacGameMenu", ui.transform);
		var widget = Obj("MacGameWidget", mac.transform).transform;
		mac.BackButton = Label("MacResume", widget, On(mac, "Resume"));
		mac.RestartButton = Label("MacRestart", widget, On(mac, "RestartGame"));
		mac.ExitButton = Label("MacExit", widget, On(mac, "Exit"));
		mac.NextLevel = Label("MacNextLevel", widget, On(mac, "OnNextLevel"));
		mac.BlackScreen = Obj("BlackScreen", widget);

		var speed = Add<TrainSpeedControlManager>("TrainSpeedControlManager", null);
		speed.overSpeedFirstTimeDelay = 2f;
		speed.overSpeedDelay = 2f;
		speed.recomendationSpeed = 5f;
		Obj("TTriggerManager", null).AddComponent<TTriggerManager>();
		var doors = Add<DoorsController>("DoorsController", null);
		var doorsSound = Add<DoorsSound>("DoorsSound", null);
		doorsSound.open = Sound("DoorsOpen", doorsSound.transform);
		doorsSound.close = Sound("DoorsClose", doorsSound.transform);
		var voice = Add<SoundManager>("SoundManager", null);
		voice.openDoors = new AudioClip { name = "open doors" };
		voice.slowDown = new AudioClip { name = "slow down" };
		voice.speedUp = new AudioClip { name = "speed up" };
		var player = Sound("SoundPlayer", null);
		// SoundPlayer.Play looks clips up by name, so this clip answers to "subway theme 1".
		player.gameObject.AddComponent<SoundPlayer>().clips = new[] { new AudioClip { name = "subway theme 1" } };
		Obj("Cheat", null).AddComponent<Cheat>();

		var hud = Obj("HUD", null);
		var notes = hud.AddComponent<NotificationController>();
		notes.money = Sound("CoinSound", hud.transform);
		notes.passangers = Sound("PassangerSound", hud.transform);
		notes.tickets = Sound("TicketSound", hud.transform);
		hud.AddComponent<UICoinCounter>();
		// While an arrow is held, UISpeedLeveler moves the throttle by leverSpeed times the frame
		// time and clamps it to 0..1, so 0.25 takes 4 seconds to go from 0 to full.
		hud.AddComponent<UISpeedLeveler>().leverSpeed = 0.25f;
		var warnings = hud.AddComponent<WarningManager>();
		warnings.defaultLifeTime = 3f;
		warnings.warningWindow = Obj("WarningWindow", hud.transform);
		warnings.warningLabel = Add<UILabel>("WarningLabel", warnings.warningWindow.transform);
		warnings.help = Obj("Help", warnings.warningWindow.transform);
		warnings.warning = Obj("Warning", warnings.warningWindow.transform);
		warnings.warningWindow.SetActive(false);
		// The button runs DoorsController.OnDoorsButton_Click. Its sprite is also handed to both
		// train prefabs.
		var doorButton = Button("DoorsButton", hud.transform, On(doors, "OnDoorsButton_Click")).GetComponent<UISprite>();
		var horn = hud.AddComponent<Horn>();
		horn.hornSource = Sound("HornSound", hud.transform);
		horn.pressed = Add<UISprite>("HornPressed", hud.transform);
		Button("HornButton", hud.transform, On(horn, "PlayClip"));
		var tutorial = hud.AddComponent<Tutorial>();
		tutorial.speedLeverUIAnimation = Obj("LeverHint", hud.transform);
		tutorial.speedLeverGOAnimation = Obj("LeverHint3D", hud.transform);

		// The line runs along +z: the depot at 0, Station_1 at 150, Station_2 (the terminal) at 400,
		// and a second route linked at the end of the first.
		var route = Add<Route>("Route", null);
		route.gameObject.tag = "Route";
		var next = Add<Route>("Route_2", null);
		// Route holds P0 to P30, one every 20 units from z 0 to 600. Route_2 holds P1 to P10 from
		// 620 to 800, which carries on 20 units past the end of the first route.
		for (int i = 0; i <= 30; i++)
			Obj("P" + i, route.transform, 0f, 0f, i * 20f);
		for (int i = 1; i <= 10; i++)
			Obj("P" + i, next.transform, 0f, 0f, 600f + i * 20f);
		// GetPoints is called only after the point children exist.
		route.GetPoints();
		next.GetPoints();
		// A single link, marked Unknown (the entry taken when no branch is named), leads from the
		// end of Route to Route_2.
		route.routes.items = new[] { new Route.RoutesDefenition { direction = RouteDirection.Unknown, route = next } };

		// The passenger template waits at z -200, away from the line, and is deactivated once its
		// components are in place.
		var passanger = Obj("Passanger", null, 0f, 0f, -200f);
		passanger.AddComponent<Rigidbody>();
		Box(passanger, 0.5f, 1.8f, 0.5f, false);
		passanger.AddComponent<NavMeshAgent>().speed = 3f;
		passanger.AddComponent<Animator>();
		passanger.AddComponent<ThirdPersonCharacter>();
		passanger.AddComponent<AICharacterControl>();
		passanger.AddComponent<Renderer>();
		passanger.AddComponent<RandomMaterialChooser>().mats = new[] { new Material { name = "Coat_Red" }, new Material { name = "Coat_Blue" } };
		var passangerPrefab = passanger.AddComponent<PassangerController>();
		passanger.SetActive(false);

		// Station_1 at z 150 has neither stop flag set. Station_2 at z 400 is the terminal, with
		// stopForward and stopBackward both set.
		Station("Station_1", 150f, passangerPrefab, false);
		Station("Station_2", 400f, passangerPrefab, true);

		// The depot exit box spans z -15 to 15.
		var depot = Add<ExitAudio>("DepotExit", null, 0f, 0f, 0f);
		Box(depot.gameObject, 6f, 4f, 30f);
		// The service zone is tagged Govno, and its box covers z 295 to 305.
		var govno = Obj("ServiceZone", null, 0f, 0f, 300f);
		govno.tag = "Govno";
		Box(govno, 6f, 4f, 10f);
		var sky = Add<SkyBoxSetter>("SkyBoxSetter", null);
		sky.day = new Material { name = "Day" };
		sky.night = new Material { name = "Night" };
		// The night trigger at z 250 counts only the player. The day trigger at z 350 is a
		// TTrigger3st whose criteria is set to the first spawner below.
		var night = Add<TTrigger>("NightTrigger", null, 0f, 0f, 250f);
		night.isCriteriaPlayer = true;
		night.onTriggerEnter.Add(On(sky, "BeginNight"));
		Box(night.gameObject, 6f, 4f, 2f);
		var day = Add<TTrigger3st>("DayTrigger", null, 0f, 0f, 350f);
		day.onTriggerEnter.Add(On(sky, "BeginDay"));
		Box(day.gameObject, 6f, 4f, 2f);

		// Spawner_1 at z 0 starts active and names Spawner_2 at z 200 as its next spawner.
		// Spawner_2 is given none.
		var first = Add<TrainSpawner>("Spawner_1", null, 0f, 0f, 0f);
		var second = Add<TrainSpawner>("Spawner_2", null, 0f, 0f, 200f);
		foreach (TrainSpawner s in new[] { first, second })
		{
			s.forward = true;
			s.spawnPoint = s.transform;
			s.firstRoute = route;
			// Indices 1 and 11 are the points at z 20 and 220, just ahead of each spawner, if the
			// point list follows child order.
			s.firstPoint = route.points[s == first ? 1 : 11];
		}
		first.active = true;
		first.nextSpawner = second;
		first.triggers.Add(night);
		first.triggers.Add(day);
		day.criteria = first;
		var manager = Add<TrainSpawnManager>("TrainSpawnManager", null);
		manager.spawners.Add(first);
		manager.spawners.Add(second);
		manager.mainPrefab.Add(TrainPrefab("Train", true, doorButton));
		manager.vagonPrefab.Add(TrainPrefab("Vagon", false, doorButton));
	}

	static void Station(string name, float z, PassangerController passanger, bool terminal)
	{
		var station = Add<Station>(name, null, 0f, 0f, z);
		// The platform box is 40 long and offset 8 to the side, covering z-20 to z+20 (130 to 170
		// for Station_1). colliderPosition and colliderSize repeat these values.
		Box(station.gameObject, 10f, 2f, 40f).center = new Vector3(8f, 0f, 0f);
		station.colliderPosition = new Vector3(8f, 0f, 0f);
		station.colliderSize = new Vector3(10f, 2f, 40f);
		station.stopForward = terminal;
		station.stopBackward = terminal;
		// DoorsController copies the station's door flags, so here the door button opens only the
		// right-hand doors of each car.
		station.rightDoors = true;
		station.maxPasssangersCount = 10;
		station.currentPassangersCount = 8;
		station.passangerPrefabs = new[] { passanger };
		station.ambience = Sound(name + "_Ambience", station.transform, true);
		station.ambience.loop = true;
		station.stopPositionForward = Obj(name + "_StopForward", station.transform, 0f, 0f, 5f).transform;
		station.stopPositionBackward = Obj(name + "_StopBackward", station.transform, 0f, 0f, -5f).transform;
		station.stationCamera = Add<Camera>(name + "_Camera", station.transform, 6f, 4f, 0f);
		// The camera sits 6 to the side and 4 up, aimed at the forward stop point 5 units past the
		// centre.
		station.stationCamera.gameObject.AddComponent<LookAtEr>().target = station.stopPositionForward;
		var spawner = Add<PassangerSpawner>(name + "_Spawner", station.transform, 8f, 0f, 0f);
		spawner.col = Box(spawner.gameObject, 8f, 1f, 30f);
		station.spawner = new[] { spawner };
		station.spawnPoints = new[] { spawner.transform };
		// The enter and exit markers sit 25 before and after the centre, 5 beyond each end of the
		// platform box; for Station_1 that is z 125 and 175.
		foreach (bool enter in new[] { true, false })
		{
			var edge = Add<StationEnter>(name + (enter ? "_Enter" : "_Exit"), null, 0f, 0f, z + (enter ? -25f : 25f));
			edge.enter = enter;
			edge.station = station;
			Box(edge.gameObject, 4f, 4f, 1f);
		}
		// The light zone covers the same 50 units, z-25 to z+25.
		Box(Add<LightZone>(name + "_Lights", null, 0f, 0f, z).gameObject, 6f, 4f, 50f);
		// A slow area is placed 40 before the centre and a fast area 30 after it, at z 110 and 180
		// for Station_1.
		SpeedArea(name + "_Slow", z - 40f, TrainSpeedControlManager.SpeedLimit.slow);
		SpeedArea(name + "_Fast", z + 30f, TrainSpeedControlManager.SpeedLimit.fast);
	}

	static void SpeedArea(string name, float z, TrainSpeedControlManager.SpeedLimit limit)
	{
		var go = Obj(name, null, 0f, 0f, z);
		Box(go, 6f, 4f, 2f);
		go.AddComponent<TrainSpeedArea>().settings = new[] { new TrainSpeedArea.Settings { forward = true, speedLimit = limit } };
	}

	/// <summary>
	/// A car kept inactive as a prefab: the player's engine, or a carriage. Passengers walk to a door
	/// step, then the door, then a seat, and are counted when they enter the holder.
	/// </summary>
	static Train TrainPrefab(string name, bool isPlayer, UISprite doorButton)
	{
		var go = Obj(name, null, 0f, 0f, -100f);
		go.AddComponent<Rigidbody>().isKinematic = true;
		Box(go, 3f, 4f, 20f);
		var train = go.AddComponent<Train>();
		train.isPlayer = isPlayer;
		train.vagonCapacity = 20;
		// The link point is 20.5 behind the car's centre: one car length of 20 plus 0.5.
		train.vagonLink = Obj(name + "_Link", go.transform, 0f, 0f, -20.5f).transform;
		var controller = go.AddComponent<TrainController>();
		// In autobot mode, UISpeedLeveler divides the recommended speed by this maxSpeed, so a
		// recommendation of 5 gives a throttle of 0.25.
		controller.maxSpeed = 20f;
		controller.acceleration = 0.5f;
		controller.follower = go.AddComponent<RouteFollower>();
		controller.follower.target = Obj(name + "_Target", go.transform, 0f, 0f, 10f).transform;
		var holder = Add<TrainPassangersHolder>(name + "_Holder", go.transform);
		holder.capacity = 20;
		Box(holder.gameObject, 2.4f, 3f, 18f);
		train.leftDoors = new[] { Add<Doors>(name + "_DoorsLeft", go.transform) };
		train.rightDoors = new[] { Add<Doors>(name + "_DoorsRight", go.transform) };
		// Side -1 builds the set whose ExitNode has left set to true, and side 1 mirrors it at
		// positive x. The names carry the number, as in Train_Step1 and Train_Step-1.
		foreach (float side in new[] { 1f, -1f })
		{
			var step = Add<TargetChanger>(name + "_Step" + side, go.transform, 3f * side, 0f, 0f);
			step.isChild = true;
			Box(step.gameObject, 1f, 3f, 4f);
			// The door sits 1 unit in from its step, at x 2 or -2 in the car. Its seats are at x
			// 0.6 or -0.6 and z -3 and 3.
			var door = Add<TargetChangerMain>(name + "_Door" + side, step.transform, -side, 0f, 0f);
			Box(door.gameObject, 1f, 3f, 4f);
			door.nextTargetLeft = Obj(name + "_SeatA" + side, go.transform, 0.6f * side, 0f, -3f).transform;
			door.nextTargetRight = Obj(name + "_SeatB" + side, go.transform, 0.6f * side, 0f, 3f).transform;
			holder.targets.Add(step.transform);
			Add<ExitNode>(name + "_Exit" + side, go.transform, 3.5f * side, 0f, 0f).left = side < 0f;
		}
		if (isPlayer)
		{
			var controls = go.AddComponent<TrainUserControls>();
			controls.cabCamera = Add<Camera>(name + "_Cab", go.transform, 0f, 2f, 9f);
			go.AddComponent<TrainSound>().clip = new AudioClip { name = "engine" };
			var lights = go.AddComponent<TrainLights>();
			lights.tunnelIntensity = 0.5f;
			lights.stationIntensity = 1f;
			lights.lights.Add(Add<Light>(name + "_Light", go.transform, 0f, 2f, 0f));
			Add<TextMesh>(name + "_Speedometer", go.transform, 0f, 1f, 9f).gameObject.AddComponent<Speedometer>();
			go.AddComponent<Kostil>().doorbutton = doorButton;
			go.AddComponent<TrainPassangerMood>();
		}
		else
		{
			go.AddComponent<TrainVagon>();
		}
		go.SetActive(false);
		return train;
	}
}
