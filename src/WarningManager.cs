/*
 * Keeps one shared warning window that shows a localised message, styled as help or as a warning,
 * and hides it after a timeout.
 */
using UnityEngine;

public class WarningManager : MonoBehaviour {
	public static WarningManager Instance;

	public float defaultLifeTime;

	public GameObject warningWindow;
	public UILabel warningLabel;
	public GameObject help;
	public GameObject warning;

	// Use this for initialization
	void Awake () {
		// A second instance destroys only its own component, and the first stays as Instance.
		if (Instance) {
			Destroy(this);
		} else {
			Instance = this;
		}
	}
	
	public void  ShowWarning(string header, bool isHelp = false,float lifeTime = -1)
	{
		if (lifeTime < 0) {lifeTime = defaultLifeTime;}

		// Cancelling pending invokes stops an earlier scheduled hide from closing this new message
		// early.
		CancelInvoke ();
		HideWarning ();

		warningWindow.SetActive (true);
		if (!Localizator.isInited) {
			Localizator.Init();
		}
		warningLabel.text = Localizator.GetString (header);
		help.SetActive (isHelp);
		warning.SetActive (!isHelp);
		
		Invoke ("HideWarning",lifeTime);
	}

	void HideWarning()
	{
		warningWindow.SetActive (false);
	}
	
}
