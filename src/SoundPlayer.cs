using UnityEngine;

/// <summary>
/// Plays one of its named clips on its AudioSource.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer Instance;
	public AudioClip[] clips;
	private AudioSource source;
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
		source = GetComponent<AudioSource>();
	}
	public void Play(string clipName, float volume)
	{
		foreach (AudioClip clip in clips)
		{
			if (clip.name == clipName)
			{
				source.clip = clip;
				source.volume = volume;
				source.Play();
			}
		}
	}
}
