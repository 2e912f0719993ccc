using UnityEngine;

/// <summary>
/// The sound and music switches and the sound volume, kept in PlayerPrefs; both switches start on.
/// </summary>
public static class UserSettings {
	public static bool SoundEnabled {
		get { return PlayerPrefs.GetInt("SoundEnabled", 1) == 1; }
		set {
			PlayerPrefs.SetInt("SoundEnabled", value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public static bool MusicEnabled {
		get { return PlayerPrefs.GetInt("MusicEnabled", 1) == 1; }
		set {
			PlayerPrefs.SetInt("MusicEnabled", value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public static float SoundVolume {
		get { return PlayerPrefs.GetFloat("SoundVolume", 1f); }
	}
}
