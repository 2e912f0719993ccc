/*
 * Sets this object's AudioSource volume once at start: the user sound volume, or zero when sound
 * is disabled.
 */
using UnityEngine;
public class AudioSourceCustil : MonoBehaviour
{
	private AudioSource thisAudio;
	private void Start()
	{
		thisAudio = gameObject.GetComponent<AudioSource>();
		if (UserSettings.SoundEnabled)
		{
			thisAudio.volume = UserSettings.SoundVolume;
		}
		else
		{
			thisAudio.volume = 0f;
		}
	}
}
