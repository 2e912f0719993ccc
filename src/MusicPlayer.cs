using UnityEngine;

/// <summary>
/// Carries the music AudioSource; it is muted while music is switched off.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
	public static MusicPlayer Instance;
	private void Awake()
	{
		if (Instance)
		{
			Destroy(this);
		}
		else
		{
			Instance = this;
		}
		GetComponent<AudioSource>().mute = !UserSettings.MusicEnabled;
	}
}
