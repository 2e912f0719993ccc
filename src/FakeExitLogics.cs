/*
 * Handles the exit window's buttons, reporting each click to SafeAnalytics; CloseApp asks AMEvents
 * for exit interstitials unless the offer toggle has turned showOffer off, then quits, while
 * Return only logs and waits a second.
 */
using UnityEngine;
using System.Collections;
using AMEvents;

public class FakeExitLogics : MonoBehaviour {
	public bool DebugMode;
	bool showOffer = true;

	// Use this for initialization
	void Start () {
	}
	
	public void CloseApp()
	{
		SafeAnalytics.ButtonClick("ExitWindow_Exit");
		if (showOffer)
		{
            AMEvents.AMEvents.ShowExitInterstitials(true);
		}
		Application.Quit();
	}

	public void Return()
	{
		SafeAnalytics.ButtonClick("ExitWindow_Return");
		this.StartCoroutine(BackToMenu());
	}

	IEnumerator BackToMenu()
	{
		if (DebugMode) Debug.Log("FakeExit: Back To Menu");
		
		yield return new WaitForSeconds(1);
		// don't play standart action
	}
	
	public void OfferValueChanged()
	{
		if (DebugMode) Debug.Log("FakeExit: Change offer value to "+(!showOffer));
		showOffer = !showOffer;
	}
}
