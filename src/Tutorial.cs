/*
 * Runs the first-play tutorial. It shows the opening warning, shows speed-lever hints until the
 * player's train reaches speed 1, and on EndTutorial saves the first-time flag and loads scene 1.
 */
using UnityEngine;


public class Tutorial : MonoBehaviour {

	public static bool isFirstTime {
		get{ return false;}
		set{
			// Stores 0 for true and 1 for false, and saves to disk at once.
			PlayerPrefs.SetInt ("isFirstTime", value ? 0 : 1);
			PlayerPrefs.Save ();
		}
	}

	public GameObject speedLeverUIAnimation;
	public GameObject speedLeverGOAnimation;

	public bool waitingForUserToMove = false;

	void Start () {
		WarningManager.Instance.ShowWarning ("menu_text_1", false, -1);
		waitingForUserToMove = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (waitingForUserToMove) {
			if(Train.player.trainController.speed < 1f)
			{
				speedLeverUIAnimation.SetActive (true);
				speedLeverGOAnimation.SetActive (true);
			}
			else 
			{
				waitingForUserToMove = false;
			}
		} else {
			speedLeverUIAnimation.SetActive (false);
			speedLeverGOAnimation.SetActive (false);
		}
    }

    public void EndTutorial()
    {
        isFirstTime = false;
        Application.LoadLevel(1);
    }
}
