/*
 * Debug helpers. When the build config's unlock flag is set, Start adds 99999 money. In the
 * Editor, keys toggle autobot mode, clear the tutorial flag and add money, and holding W drives
 * the player's train at speed 100, dropping to 20 on release.
 */
using UnityEngine;


public class Cheat : MonoBehaviour {

	void Start () {
        if (AMConfigsParser.AMBuildParamsInside.unlock) // if t cheat module rnable
        {
            Stats.Money += 99999;
        }
		
	}


	
	void Update () {
        if (Application.isEditor) {
			if(Input.GetKeyDown (KeyCode.S)){
                UISpeedLeveler.autobotMode = !UISpeedLeveler.autobotMode; 
                }
				     
			if(Input.GetKeyDown (KeyCode.T))
                Tutorial.isFirstTime = false;

			if(Input.GetKeyDown (KeyCode.R)){
				Stats.Money += 99999;
			}

			if(Input.GetKey (KeyCode.W))
                Train.player.trainController.speed = 100f;
			if(Input.GetKeyUp (KeyCode.W))
                Train.player.trainController.speed = 20f;
        
		}
	}
}
