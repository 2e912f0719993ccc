/*
 * On trigger exit, a coroutine lowers the NGameMenu audio volume by 0.1 × UserSettings.SoundVolume
 * every 0.1 seconds until it reaches zero or below.
 */
using UnityEngine;
using System.Collections;

public class ExitAudio : MonoBehaviour {

	void OnTriggerExit(Collider col){
		StartCoroutine(SoundOff());
	}
	
	IEnumerator SoundOff () {
		while(NGameMenu.Instance.gameObject.GetComponent<AudioSource>().volume>0){
	 		yield return new WaitForSeconds(0.1f);
	 		
	 		NGameMenu.Instance.gameObject.GetComponent<AudioSource>().volume -= 0.1f * UserSettings.SoundVolume;
	 	}
	}
}
