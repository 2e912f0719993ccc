/*
 * Scales a label up while the shared selection index, taken from MacGameMenu or MacMainMenu
 * according to SceneType, equals CurStateSelect, and down otherwise. Calling OnLabel also moves
 * that index to this label. Update leaves levelselect labels alone.
 */
using UnityEngine;

public class GlobalSelect : MonoBehaviour {
	public enum enScene{
		game,
		menu,
		levelselect
	}
	
	public enScene SceneType;
	public int CurStateSelect;
	UILabel thisLabel;
	TweenScale thisTwin;
	
	void Start () {
		thisLabel = GetComponent<UILabel>();
		thisTwin = GetComponent<TweenScale>();
		thisTwin.Play(false);
	}
	
	void Update () {
		if(SceneType == enScene.game){
			if(MacGameMenu.CurSelectState == CurStateSelect){
				OnLabel();
			}else{
				ExitLabel();
			}
		}else if(SceneType == enScene.menu){
			if(MacMainMenu.CurSelectState == CurStateSelect){
				OnLabel();
			}else{
				ExitLabel();
			}
		}else{
			
		}
	}
	
	public void OnLabel () {
        thisTwin.Play(true);
		if(SceneType == enScene.game){
			MacGameMenu.CurSelectState = CurStateSelect;
		}else if(SceneType == enScene.menu){
			MacMainMenu.CurSelectState = CurStateSelect;
		}else{
			
		}
    }
	
	public void ExitLabel () {
        thisTwin.Play(false);
    }
}
