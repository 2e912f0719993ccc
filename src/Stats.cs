using UnityEngine;

/// <summary>
/// The player's money, kept in PlayerPrefs.
/// </summary>
public static class Stats {
	public static int Money {
		get { return PlayerPrefs.GetInt("Money", 0); }
		set {
			PlayerPrefs.SetInt("Money", value);
			PlayerPrefs.Save();
		}
	}
}
