using UnityEngine;
/// <summary>
/// Persistent menu music that fades in on the menu level and fades out on other levels.
/// </summary>
public class MenuMusic : MonoBehaviour
{
	public static MenuMusic Instance;
	public float musicMaxVolume;
	private AudioSource[] sources;
	private float[] defaultVolumes;
	private int menuLevel;
	private void Awake()
	{
		if ((bool)Instance)
		{
			// A duplicate's object is destroyed, yet DontDestroyOnLoad below still runs on it.
			UnityEngine.Object.Destroy((UnityEngine.Object)((Component)this).gameObject);
		}
		else
		{
			Instance = this;
		}
		UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object)((Component)this).gameObject);
	}
	private void Start()
	{
		sources = ((Component)this).GetComponentsInChildren<AudioSource>();
		defaultVolumes = new float[sources.Length];
		for (int i = 0; i < sources.Length; i++)
		{
			defaultVolumes[i] = sources[i].volume;
		}
	}
	private void Update()
	{
		for (int i = 0; i < defaultVolumes.Length; i++)
		{
			// Target volumes come from the current settings each frame, not from the volumes saved
			// in Start.
			defaultVolumes[i] = UserSettings.SoundVolume * musicMaxVolume;
		}
		if (Application.loadedLevel != menuLevel)
		{
			AudioSource[] array = sources;
			foreach (AudioSource obj in array)
			{
				// RealTime keeps the fade going while Time.timeScale is zero.
				obj.volume = Mathf.Lerp(obj.volume, 0f, RealTime.deltaTime * 0.5f);
			}
			return;
		}
		for (int k = 0; k < sources.Length; k++)
		{
			sources[k].volume = Mathf.Lerp(sources[k].volume, defaultVolumes[k], RealTime.deltaTime * 0.5f);
		}
	}
}
