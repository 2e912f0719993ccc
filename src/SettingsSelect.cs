/*
 * Applies, saves and reverts the quality and resolution choices made in two NGUI popup lists.
 * ApplySettings maps each popup value to its item index, applies those indices through
 * QualitySettings and Screen, stores them in PlayerPrefs and closes the panel. Back resets both
 * popups to the applied state.
 */
using UnityEngine;

public class SettingsSelect : MonoBehaviour {

	public int[] WidthResolution = new int[10];
	public int[] HeightResolution = new int[10];

	public UILabel SettingsTitle;
	public UILabel VolumeTitle;
	public UILabel MusicLabel;
	public UILabel SoundLabel;
	public UILabel GraphicsTitle;
	public UILabel ResolutionLabel;
	public UILabel QualityLabel;
	public UIPopupList Qualitys;
	public UIPopupList Resolutions;
	int curResolutions;
	int curQuality;
	bool hasResolution;
	// For Apply
	int saveRes;
	void Start () 
	{
		hasResolution = false;
		
	}
	void Update()
	{
	}
	public void ApplySettings()
	{
		// Runs only while NMenu is in its settings state.
		if(NMenu.Instance.State == NMenu.NMenuState.Settings)
		{
			for(int i = 0; i < Resolutions.items.Count; i++)
			{
				// If the value matches no item, the previous index is kept.
				if(Resolutions.value == Resolutions.items[i])
				{
					curResolutions = i;
					saveRes = i;
				}
			}

			for(int i = 0; i < Qualitys.items.Count; i++)
			{
				if(Qualitys.value == Qualitys.items[i])
				{
					curQuality = i;
				}
			}
			QualitySettings.SetQualityLevel(curQuality);
			// The item index selects a matching pair from the width and height arrays, so each
			// resolution item needs an entry in both arrays. The current fullscreen mode is kept.
			Screen.SetResolution(WidthResolution[curResolutions], HeightResolution[curResolutions], Screen.fullScreen);
			PlayerPrefs.SetInt("Quality", curQuality );
			PlayerPrefs.SetInt("Resolution", curResolutions);
			PlayerPrefs.Save();
			MacMainMenu.Instance.OnBackButton();
		}
	}
	public void Back()
	{
		Resolutions.value = Resolutions.items[saveRes];
		// Assumes quality items follow the order of QualitySettings levels.
		Qualitys.value = Qualitys.items[QualitySettings.GetQualityLevel()];
	}
}
