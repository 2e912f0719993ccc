/*
 * While vol is positive, sets the MusicPlayer's AudioSource volume to vol every frame; a second
 * copy removes only its own component.
 */
using UnityEngine;
public class MusicPlayerFix : MonoBehaviour
{
	public float vol;
	private static MusicPlayerFix fixxer;
	private void Start()
	{
		if (fixxer)
		{
			Destroy(this);
		}
		else
		{
			fixxer = this;
		}
	}
	private void Update()
	{
		if (vol > 0f)
		{
			MusicPlayer.Instance.GetComponent<AudioSource>().volume = vol;
		}
	}
}
