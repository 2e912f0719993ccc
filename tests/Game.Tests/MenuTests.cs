/*
 * Exercises the main menu scene: settings, the exit window, the sound and music switches, escape
 * handling, applying quality and resolution, the language choice, the loading screen and the menu
 * music. Each test loads scene 0, clicks buttons by name through Play.Click, and checks NMenu
 * state, PlayerPrefs values and which objects are present. Where an action is known only through
 * its log output, Play.Log captures the text logged during that step.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuOpensSettingsTheExitWindowAndPlays()
	{
		Play.Level(0);
		Play.Click("SettingsButton");
		Assert.Equal(NMenu.NMenuState.Settings, NMenu.Instance.State);
		Assert.False(GameObject.Find("MoreGamesButton"));
		Play.Click("BackButton");
		Assert.Equal(NMenu.NMenuState.Normal, NMenu.Instance.State);
		Assert.False(GameObject.Find("ExitWindow"));
		Play.Click("ExitButton");
		Assert.True(GameObject.Find("ExitWindow"));
		Play.Click("PlayButton");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(NGameMenu.Instance);
	}

	[Fact]
	public void SoundAndMusicSwitchesAreKeptAndSwapTheirButtons()
	{
		Play.Level(0);
		// Turning both off writes 0 to their PlayerPrefs keys, swaps the off button for its on
		// button and mutes MusicPlayer; sound comes back through its on button, while the music
		// mute carries into the game menu's audio.
		Play.Click("SoundOffButton");
		Play.Click("MusicOffButton");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled"));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled"));
		Assert.False(GameObject.Find("SoundOffButton"));
		Assert.True(Play.Find<AudioSource>("MusicPlayer").mute);
		Play.Click("SoundOnButton");
		Assert.True(UserSettings.SoundEnabled);
		Assert.True(GameObject.Find("SoundOffButton"));
		Play.Click("PlayButton");
		Assert.True(NGameMenu.Instance.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void EscapeLeavesSettingsThenOpensTheExitWindowUnlessTheDesktopMenuTookTheKeys()
	{
		Play.Level(0);
		Play.Click("SettingsButton");
		// Escape first leaves settings; with UseKeyboardEvents false it must do nothing, and only
		// with it back on does it open the exit window.
		Play.Hold(KeyCode.Escape, Host.Step);
		Assert.Equal(NMenu.NMenuState.Normal, NMenu.Instance.State);
		NMenu.Instance.UseKeyboardEvents = false;
		Play.Hold(KeyCode.Escape, Host.Step);
		Assert.False(GameObject.Find("ExitWindow"));
		NMenu.Instance.UseKeyboardEvents = true;
		Play.Hold(KeyCode.Escape, Host.Step);
		Assert.True(GameObject.Find("ExitWindow"));
	}

	[Fact]
	public void ApplyStoresQualityAndResolutionAndBackRestoresThePopups()
	{
		Play.Level(0);
		// Pressing Apply before settings were ever opened must store no Quality key, so the -1
		// default is read back.
		Play.Click("ApplyButton");
		Assert.Equal(-1, PlayerPrefs.GetInt("Quality", -1));
		Play.Click("SettingsButton");
		// High and 1920x1080 both give a stored index of 2; applying sets quality level 2 and a
		// screen height of 1080, returns to Normal and hides the settings panel.
		Play.Find<UIPopupList>("QualityPopup").value = "High";
		Play.Find<UIPopupList>("ResolutionPopup").value = "1920x1080";
		Play.Click("ApplyButton");
		Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
		Assert.Equal(2, PlayerPrefs.GetInt("Resolution"));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(1080, Screen.height);
		Assert.Equal(NMenu.NMenuState.Normal, NMenu.Instance.State);
		Assert.Equal(0f, Play.Find<UIWidget>("SettingsPanel").alpha);

		Play.Click("SettingsButton");
		Play.Find<UIPopupList>("QualityPopup").value = "Low";
		Play.Find<UIPopupList>("ResolutionPopup").value = "800x600";
		// Back after editing the popups must return them to the last applied values instead of
		// keeping the edits.
		Play.Click("BackButton");
		Assert.Equal("High", Play.Find<UIPopupList>("QualityPopup").value);
		Assert.Equal("1920x1080", Play.Find<UIPopupList>("ResolutionPopup").value);
	}

	[Fact]
	public void PickingALanguageChangesTheStrings()
	{
		Play.Level(0);
		var popup = Play.Find<UIPopupList>("LanguagePopup");
		Assert.Equal(new[] { "English", "Russian" }, popup.items);
		Assert.Equal("Back", Localizator.GetString("Back"));
		// Switching the popup to Russian changes the strings Localizator returns for the same
		// keys.
		popup.value = "Russian";
		Assert.Equal("Назад", Localizator.GetString("Back"));
		Assert.Equal("Поднимите рычаг скорости, чтобы тронуться", Localizator.GetString("menu_text_1"));
	}

	[Fact]
	public void LoadingScreenShowsTheFirstStatusAndInTheEditorRunsThemAll()
	{
		Play.Level(0);
		var label = Play.Find<UILabel>("LoadingLabel");
		Assert.Equal("Checking for updates...", label.text);
		Assert.Equal(128f, Play.Find<LoadingRotate>("Spinner").speed);
		// After a plain load the status still shows the first text after three seconds.
		Host.Run(3f);
		Assert.Equal("Checking for updates...", label.text);

		// Inside the logged body the scene is reloaded with true; the status reaches the second
		// text after 1.1 seconds and the last one after about five, and the log gains the End Fake
		// Update. message.
		string log = Play.Log(() => {
			Play.Level(0, true);
			Host.Run(1.1f);
			Assert.Equal("Loading the metro map...", Play.Find<UILabel>("LoadingLabel").text);
			Host.Run(4f);
		});
		Assert.Equal("Preparing the depot...", Play.Find<UILabel>("LoadingLabel").text);
		Assert.Contains("End Fake Update.", log);
	}

	[Fact]
	public void ExitWindowQuitsAfterTheOfferAndReturnHidesIt()
	{
		Play.Level(0);
		Play.Click("ExitButton");
		// Return logs its event and hides the window without quitting; Quit sets Host.quit and
		// logs the exit event before the interstitial.
		string log = Play.Log(() => Play.Click("ReturnButton"));
		Assert.Contains("ExitWindow_Return", log);
		Assert.False(GameObject.Find("ExitWindow"));
		Assert.False(Host.quit);

		Play.Click("ExitButton");
		log = Play.Log(() => Play.Click("QuitButton"));
		Assert.True(Host.quit);
		Assert.Contains("ExitWindow_Exit", log);
		Assert.Contains("interstitial", log);
		Assert.True(log.IndexOf("ExitWindow_Exit") < log.IndexOf("interstitial"));

		// Clicking OfferToggle on a fresh load makes Quit skip the interstitial.
		Play.Level(0);
		Play.Click("ExitButton");
		Play.Click("OfferToggle");
		log = Play.Log(() => Play.Click("QuitButton"));
		Assert.True(Host.quit);
		Assert.DoesNotContain("interstitial", log);
	}

	[Fact]
	public void MenuMusicFadesInOnTheMenuAndOutInTheGame()
	{
		Play.Level(0);
		var theme = Play.Find<AudioSource>("MenuTheme");
		// After three seconds the menu theme has faded into the 0.4 to 0.8 range while MusicPlayer
		// is at 0.6; the theme object survives the load into the game and falls below half its
		// menu volume.
		Host.Run(3f);
		float menuVolume = theme.volume;
		Assert.InRange(menuVolume, 0.4f, 0.8f);
		Assert.Equal(0.6f, Play.Find<AudioSource>("MusicPlayer").volume);
		Play.Click("PlayButton");
		Host.Run(3f);
		Assert.True(theme);
		Assert.True(theme.volume < menuVolume / 2f);
	}
}
