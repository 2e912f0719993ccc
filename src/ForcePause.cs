/*
 * Opens the NGameMenu pause menu whenever the app is paused or loses focus while the game is in
 * its Normal state.
 */
using UnityEngine;

public class ForcePause : MonoBehaviour {
	public bool paused = false;
	
	void OnApplicationPause(bool pauseState)
	{
		paused = pauseState;
		if(paused && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal){
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}
	
	void OnApplicationFocus(bool focusStatus)
	{
		paused = !focusStatus;
		if(paused && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal){
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}
}
