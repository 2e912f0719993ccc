/*
 * Each frame keeps the win and loss audio objects active only while the menu is in the matching
 * state.
 */
using UnityEngine;

public class WinLooseSounds : MonoBehaviour {
	public AudioSource win;
	public AudioSource loose;

	void Start () {
		
	}
	
	void Update () {
		win.gameObject.SetActive(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win);
		loose.gameObject.SetActive(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss);
	}
}
