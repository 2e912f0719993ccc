/*
 * Plays the horn when sound is enabled and shows the pressed widget for half a second; Start calls
 * UnPress so the widget begins hidden.
 */
using UnityEngine;
public class Horn : MonoBehaviour
{
	public AudioSource hornSource;
	public AudioClip[] clip;
	public UIWidget pressed;
	private float firstTapTime;
	private bool isTaping;
	private float longTapTime = 0.5f;
	private void Start()
	{
		UnPress();
	}
	public void PlayClip()
	{
		if (UserSettings.SoundEnabled)
		{
			hornSource.Play();
		}
		pressed.alpha = 1f;
		// UnPress sets alpha back to 0 after 0.5 s, whether or not the horn played.
		Invoke("UnPress", 0.5f);
	}
	private void Update()
	{
	}
	private void UnPress()
	{
		pressed.alpha = 0f;
	}
}
