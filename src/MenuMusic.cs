/*
 * Keeps one menu-music object across scene loads and fades its child audio sources each frame.
 * While the menu level is loaded, each fades toward the user volume times musicMaxVolume;
 * otherwise each fades toward silence.
 */
using UnityEngine;
public class MenuMusic : MonoBehaviour
{
	public static MenuMusic Instance;
	public float musicMaxVolume;
	private AudioSource[] sources;
	private float[] defaultVolumes;
	private int menuLevel;
	private void Awake()
	{
		if (Instance)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
		}
		DontDestroyOnLoad(gameObject);
	}
	private void Start()
	{
		sources = GetComponentsInChildren<AudioSource>();
		defaultVolumes = new float[sources.Length];
		for (int i = 0; i < sources.Length; i++)
		{
			defaultVolumes[i] = sources[i].volume;
		}
	}
	private void Update()
	{
		// Targets are recomputed every frame, so a changed volume setting takes effect while the
		// menu plays.
		for (int i = 0; i < defaultVolumes.Length; i++)
		{
			defaultVolumes[i] = UserSettings.SoundVolume * musicMaxVolume;
		}
		// menuLevel is never assigned, so it stays 0 and the first scene in the build counts as
		// the menu.
		if (Application.loadedLevel != menuLevel)
		{
			foreach (AudioSource source in sources)
			{
				// Lerp by half the frame time gives a gradual fade; at 60 fps each frame closes
				// about 0.8% of the remaining gap.
				source.volume = Mathf.Lerp(source.volume, 0f, RealTime.deltaTime * 0.5f);
			}
			return;
		}
		for (int i = 0; i < sources.Length; i++)
		{
			sources[i].volume = Mathf.Lerp(sources[i].volume, defaultVolumes[i], RealTime.deltaTime * 0.5f);
		}
	}
}
