using System;
using UnityEngine;

/// <summary>
/// The main menu: play, settings, the exit window and the sound and music switches. It raises
/// OnInitComplete once the strings are ready.
/// </summary>
public class NMenu : MonoBehaviour {
	public static NMenu Instance;

	public enum NMenuState {
		Normal,
		Settings
	}

	public NMenuState State { get; private set; }

	// Escape, the back key, leaves settings or opens the exit window; the desktop menu turns it off.
	public bool UseKeyboardEvents = true;

	public GameObject soundEnabledButton;
	public GameObject soundDisabledButton;
	public GameObject musicEnabledButton;
	public GameObject musicDisabledButton;
	public GameObject exitWindow;

	public event Action OnInitComplete;

	void Awake () {
		Instance = this;
	}

	void Start () {
		ShowSwitches();
		Localizator.Init();
		if (OnInitComplete != null) {
			OnInitComplete();
		}
	}

	void Update () {
		if (UseKeyboardEvents && Input.GetKeyDown(KeyCode.Escape)) {
			if (State == NMenuState.Settings) {
				OnBackButton_Click();
			} else {
				OnExitButton_Click();
			}
		}
	}

	public void OnPlayButton_Click()
	{
		CustomLevelLoader.LoadLevel(1);
	}

	public void OnSettingsButton_Click()
	{
		State = NMenuState.Settings;
	}

	public void OnBackButton_Click()
	{
		State = NMenuState.Normal;
	}

	public void OnExitButton_Click()
	{
		exitWindow.SetActive(true);
	}

	public void OnSoundEnabledButton_Click()
	{
		UserSettings.SoundEnabled = true;
		ShowSwitches();
	}

	public void OnSoundDisabledButton_Click()
	{
		UserSettings.SoundEnabled = false;
		ShowSwitches();
	}

	public void OnMusicEnabledButton_Click()
	{
		UserSettings.MusicEnabled = true;
		ShowSwitches();
	}

	public void OnMusicDisabledButton_Click()
	{
		UserSettings.MusicEnabled = false;
		ShowSwitches();
	}

	/// <summary>
	/// Each switch shows the button that turns its setting the other way; the game's music follows
	/// the music setting.
	/// </summary>
	void ShowSwitches()
	{
		soundDisabledButton.SetActive(UserSettings.SoundEnabled);
		soundEnabledButton.SetActive(!UserSettings.SoundEnabled);
		musicDisabledButton.SetActive(UserSettings.MusicEnabled);
		musicEnabledButton.SetActive(!UserSettings.MusicEnabled);
		if (MusicPlayer.Instance) {
			MusicPlayer.Instance.GetComponent<AudioSource>().mute = !UserSettings.MusicEnabled;
		}
	}
}
