/*
 * Provides a keyboard overlay for NGameMenu's non-Normal states with four labels chosen through
 * the static CurSelectState, which GlobalSelect labels also read and write. Start hides everything
 * and, only when standaloneSetup is set, localizes labels, hides NGameMenu's button sprites and
 * applies the GlobalMenuSetting theme. In that mode Update moves the selection with arrow keys,
 * runs it on Return and shows the labels matching NGameMenu's state.
 */
using UnityEngine;

public class MacGameMenu : MonoBehaviour {

	[Header("Settings")]
	public bool HasNextLevel;

	[Header("Other")]
	public UILabel BackButton, RestartButton, ExitButton, NextLevel;
	public GameObject BlackScreen;

	/// <summary>
	/// Inclusive bounds on CurSelectState: 0 Back, 1 Restart, 2 Exit, 3 Next Level, matching the
	/// Return handling in Update.
	/// </summary>
	int maxSelecetStates;
	int minSelectStates;
	public static int CurSelectState;
	GameObject globalWidget;
	bool standaloneSetup;
	UILabel[] allLabels;

	public static MacGameMenu Instance;

	void Start () {
		Instance = gameObject.GetComponent<MacGameMenu>();
		allLabels = new UILabel[] { BackButton, RestartButton, ExitButton, NextLevel };
		standaloneSetup = false;
		globalWidget = transform.GetChild(0).gameObject;
		BlackScreen.SetActive(false);
		BackButton.gameObject.SetActive(false);
		RestartButton.gameObject.SetActive(false);
		ExitButton.gameObject.SetActive(false);
		NextLevel.gameObject.SetActive(false);
		
		if(standaloneSetup){
			if(GlobalMenuSetting.isInited){
				if(Localizator.isInited){
					BackButton.text = Localizator.GetString("Back");
					RestartButton.text = Localizator.GetString("Restart");
					ExitButton.text = Localizator.GetString("Exit");
				}else{
					// The code below still runs after this reload call, with the labels left
					// unlocalized.
					CustomLevelLoader.LoadLevel(Application.loadedLevel);
				}
				
				if(HasNextLevel){
					NextLevel.text = Localizator.GetString("NextLevel");
					NextLevel.gameObject.SetActive(true);
					maxSelecetStates = 3;
				}else{
					NextLevel.gameObject.SetActive(false);
					maxSelecetStates = 2;
				}
				
				globalWidget.SetActive(true);
				
				NGameMenu.Instance.restartButton.GetComponent<UISprite>().enabled = false;
				NGameMenu.Instance.menuButton.GetComponent<UISprite>().enabled = false;
				NGameMenu.Instance.playBackButton.GetComponent<UISprite>().enabled = false;
				NGameMenu.Instance.pauseButton.GetComponent<UISprite>().enabled = false;
				NGameMenu.Instance.nextLevelButton.GetComponent<UISprite>().enabled = false;

				if(GlobalMenuSetting.Instance.NeedThemeColor){
					SetMenuStyle();
				}
			}
		}else{
			globalWidget.SetActive(false);
		}

	}
	
	void Update () {
		if(standaloneSetup){
			// Keys use the bounds left from the previous frame; the state block below then updates
			// the bounds and clamps the index.
			if(NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal){
				if(Input.GetKeyDown(KeyCode.DownArrow)){
					// Selection wraps: with bounds 1 to 3, Down from 3 gives 1 and Up from 1 gives
					// 3.
					if(CurSelectState < maxSelecetStates){
						CurSelectState++;
					}else{
						CurSelectState = minSelectStates;
					}
				}
				
				if(Input.GetKeyDown(KeyCode.UpArrow)){
					if(CurSelectState > minSelectStates){
						CurSelectState--;
					}else{
						CurSelectState = maxSelecetStates;
					}
				}
				
				if(Input.GetKeyDown(KeyCode.Return)){
					if(CurSelectState == 0){
						Resume();
					}else if(CurSelectState == 1){
						RestartGame();
					}else if(CurSelectState == 2){
						ExitExecute();
					}else{
						// Any index other than 0, 1 or 2 runs the next-level trigger.
						OnNextLevelExecute();
					}
				}
			}
	
			if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal){
				NGameMenu.Instance.pauseButton.SetActive(false);
				BlackScreen.SetActive(false);
				
				if(BackButton.gameObject.activeSelf){
					BackButton.gameObject.SetActive(false);
				}
				if(RestartButton.gameObject.activeSelf){
					RestartButton.gameObject.SetActive(false);
				}
				if(ExitButton.gameObject.activeSelf){
					ExitButton.gameObject.SetActive(false);
				}
				if(NextLevel.gameObject.activeSelf){
					NextLevel.gameObject.SetActive(false);
				}
			}else{
				// Pause offers indices 0 to 2; Win offers 1 to 2, or 1 to 3 with HasNextLevel;
				// other states offer 1 to 2.
				if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause){
					maxSelecetStates = 2;
					minSelectStates = 0;
					if(!BackButton.gameObject.activeSelf){
						BackButton.gameObject.SetActive(true);
					}
					if(!RestartButton.gameObject.activeSelf){
						RestartButton.gameObject.SetActive(true);
					}
					if(!ExitButton.gameObject.activeSelf){
						ExitButton.gameObject.SetActive(true);
					}
				}else{
					if(!RestartButton.gameObject.activeSelf){
						RestartButton.gameObject.SetActive(true);
					}
						
					if(!ExitButton.gameObject.activeSelf){
						ExitButton.gameObject.SetActive(true);
					}
					
					if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win){
						minSelectStates = 1;
						if(HasNextLevel){
							NextLevel.gameObject.SetActive(true);
							maxSelecetStates = 3;
						}else{
							NextLevel.gameObject.SetActive(false);
							maxSelecetStates = 2;
						}
					}else{
						maxSelecetStates = 2;
						minSelectStates = 1;
						NextLevel.gameObject.SetActive(false);
					}
				}
				// A state change can leave the selection outside the new range.
				if(CurSelectState < minSelectStates || CurSelectState > maxSelecetStates){
					// For example, index 0 from Pause becomes 1 when the state turns to Win.
					CurSelectState = minSelectStates;
				}
				BlackScreen.SetActive(true);
				NGameMenu.Instance.restartButton.SetActive(false);
				NGameMenu.Instance.menuButton.SetActive(false);
				NGameMenu.Instance.playBackButton.SetActive(false);
			}
		}else{
			
		}
	}
	
	public void RestartGame(){
		NGameMenu.Instance.OnRestartButton_Click();
	}
	
	public void Resume(){
		NGameMenu.Instance.OnPlayBackButton_Click();
	}
	
	public void Exit(){		
		if(GlobalMenuSetting.isInited){
			GlobalMenuSetting.Instance.DestroySettings();
		}
		NGameMenu.Instance.OnMenuButton_Click();
	}
	
	public void ExitExecute () {
        // Runs every onClick delegate on the Exit label's trigger, so choosing it by keyboard acts
        // like clicking it.
        UIEventTrigger EventTrigger = ExitButton.gameObject.GetComponent<UIEventTrigger>();
        for (int i = 0; i < EventTrigger.onClick.Count; i++){
			EventTrigger.onClick[i].Execute();
		}
    }
	
	public void OnNextLevel(){
		NGameMenu.Instance.OnNextLevelButton_Click();
	}
	
	public void OnNextLevelExecute () {
        UIEventTrigger EventTrigger = NextLevel.gameObject.GetComponent<UIEventTrigger>();
        for (int i = 0; i < EventTrigger.onClick.Count; i++){
			EventTrigger.onClick[i].Execute();
		}
    }
	
	public void SetMenuStyle(){
		// GlobalMenuSetting's style maps onto Unity FontStyle, and the shadow flag picks Outline
		// or None.
		for(int i = 0 ; i < allLabels.Length ; i++){
			//SetFontStyles
			if(GlobalMenuSetting.Instance.FontStyle == GlobalMenuSetting.enStyle.normal){
				allLabels[i].fontStyle = FontStyle.Normal;
			}else if(GlobalMenuSetting.Instance.FontStyle == GlobalMenuSetting.enStyle.bold){
				allLabels[i].fontStyle = FontStyle.Bold;
			}else if(GlobalMenuSetting.Instance.FontStyle == GlobalMenuSetting.enStyle.italic){
				allLabels[i].fontStyle = FontStyle.Italic;
			}else{
				allLabels[i].fontStyle = FontStyle.BoldAndItalic;
			}
			//SetShadowLines
			if(GlobalMenuSetting.Instance.HasShadowLine){
				allLabels[i].effectStyle = UILabel.Effect.Outline;
			}else{
				allLabels[i].effectStyle = UILabel.Effect.None;
			}
			allLabels[i].color = GlobalMenuSetting.Instance.ThemeColor;
			allLabels[i].fontSize = GlobalMenuSetting.Instance.FontSize;
		}
	}
	
}
