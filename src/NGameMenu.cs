using UnityEngine;

/// <summary>
/// The in-game menu: pause, resume, restart, back to the main menu and the next level. Pause, win
/// and loss stop the game time. Its GameObject carries the level's music.
/// </summary>
public class NGameMenu : MonoBehaviour {
	public static NGameMenu Instance;

	public enum NGameMenuState {
		Normal,
		Pause,
		Win,
		Loss
	}

	public NGameMenuState State { get; private set; }

	public GameObject pauseButton;
	public GameObject playBackButton;
	public GameObject restartButton;
	public GameObject menuButton;
	public GameObject nextLevelButton;

	void Awake () {
		if (Instance) {
			Destroy(this);
		} else {
			Instance = this;
		}
		GetComponent<AudioSource>().mute = !UserSettings.MusicEnabled;
	}

	void Start () {
		SetState(NGameMenuState.Normal);
	}

	/// <summary>
	/// Shows the buttons of the state: pause while playing, play-back in pause, restart and menu in
	/// any menu, and next level on a win when the train has a next spawner.
	/// </summary>
	void SetState(NGameMenuState state)
	{
		State = state;
		Time.timeScale = (state == NGameMenuState.Normal) ? 1f : 0f;
		pauseButton.SetActive(state == NGameMenuState.Normal);
		playBackButton.SetActive(state == NGameMenuState.Pause);
		restartButton.SetActive(state != NGameMenuState.Normal);
		menuButton.SetActive(state != NGameMenuState.Normal);
		nextLevelButton.SetActive(state == NGameMenuState.Win && Train.player.nextSpawner);
	}

	public void OnPauseButton_Click()
	{
		SetState(NGameMenuState.Pause);
	}

	public void OnPlayBackButton_Click()
	{
		SetState(NGameMenuState.Normal);
	}

	public void OnLost()
	{
		SetState(NGameMenuState.Loss);
	}

	public void OnWon()
	{
		SetState(NGameMenuState.Win);
	}

	public void OnRestartButton_Click()
	{
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void OnMenuButton_Click()
	{
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	/// <summary>
	/// The same train starts again at the next spawner, with the counts back to 0.
	/// </summary>
	public void OnNextLevelButton_Click()
	{
		TrainSpawnManager.currentSpawner++;
		GameController.Instance.passangersTransfered = 0;
		GameController.Instance.tickets = 0;
		Train.player.nextSpawner.RespawnTrain();
		SetState(NGameMenuState.Normal);
	}
}
