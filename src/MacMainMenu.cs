/*
 * Drives a main menu built from NGUI labels, handling keyboard and click input and forwarding
 * play, settings, back, exit, sound and music actions to NMenu.Instance. Start localizes the
 * labels, deactivates this object and, depending on StandaloneSetup, shows either its first child
 * widget or TemplateWidget. In standalone mode, Update moves a highlight index kept in the static
 * CurSelectState with the arrow keys. On Enter it runs the matching entry by firing that label's
 * UIEventTrigger onClick delegates, so keys and clicks take the same path. MacMenuState and
 * NMenu.Instance.State together decide which entries exist and what Enter and Escape do, and
 * OnBackButton returns both to the main list.
 */
using UnityEngine;

public class MacMainMenu : MonoBehaviour {

	[Header("Settings")]
	public Color32 ThemeColor;
	public bool NeedThemeColor;
	public bool HasScore;
	public int FontSize;
	public bool HasShadowLine;
	public bool HasSelectMenu;
	public bool HasDifficulty;

	[Header("Other")]
	public GameObject TemplateWidget;
	public GameObject UserWidgetIfNeed;

	public UILabel StartGame;
	public UILabel Options;
	public UILabel ExitGame;
	public UILabel Score;
	public UILabel BackButtton;
	public GameObject SettingsPanel;
	public GameObject ScorePanel;

	public GameObject SoundEnabled;
	public GameObject SoundDisabled;
	public GameObject MusicEnabled;
	public GameObject MusicDisabled;

	public GameObject SelectMenu;

	public GameObject Logo;

	public UILabel BackSettings;
	public UILabel Apply;

	public UILabel StartGameSelect;
	public UILabel Medium;
	public UILabel Hard;
	public UILabel Easy;
	public GameObject GlobalSettingsPrefab;

	public enum enMenuState
	{
		normal,
		selectMenu,
		score
	}
	/// <summary>
	/// normal is the main list, selectMenu is the play or difficulty sub-menu opened by OnPlayTap,
	/// and score is the scores panel opened by OnScoresTap.
	/// </summary>
	public enMenuState MacMenuState = enMenuState.normal;
	public enum enStyle
	{
		bold,
		italic,
		boldAndItalic,
		normal
	}
	public enStyle MenuFontStyle = enStyle.normal;
	public bool StandaloneSetup;
	GameObject globalWidget;
	GameObject globalSettings;
	/// <summary>
	/// Highest index CurSelectState may reach. Indices run 0 to this value inclusive, so 3 gives
	/// four entries.
	/// </summary>
	int maxSelecetStates;
	/// <summary>
	/// Static so other components can read the highlighted entry; Start resets it to 0.
	/// </summary>
	public static int CurSelectState;
	public static MacMainMenu Instance;
	UILabel[] allLabels;

	void Start()
	{
		Instance = this.gameObject.GetComponent<MacMainMenu>();
		// SetMenuStyle styles exactly these eleven labels, so a label missing here keeps its
		// default look.
		allLabels = new UILabel[] { StartGame, Options, ExitGame, Score, BackButtton, BackSettings, Apply, StartGameSelect, Easy, Medium, Hard };
		StandaloneSetup = false;
		// Deactivating the object also stops Update until something reactivates it.
		gameObject.SetActive(false);
		// The first child is the menu's own widget, the alternative to TemplateWidget.
		globalWidget = transform.GetChild(0).gameObject;
		// ================== SELECT MENU
		if(TemplateWidget == null)
		{
			TemplateWidget = GameObject.Find("TemplateWidget");
		}

		CurSelectState = 0;
		MacMenuState = enMenuState.normal;
			Options.text = Localizator.GetString("Settings"); 
			StartGame.text = Localizator.GetString("Start Game"); 
			ExitGame.text = Localizator.GetString("Exit"); 
			Score.text = Localizator.GetString("Scores"); 
			BackButtton.text = Localizator.GetString("Back");

			StartGameSelect.text = Localizator.GetString("Start Game");
			Medium.text = Localizator.GetString("Medium");
			Easy.text = Localizator.GetString("Easy");
			Hard.text = Localizator.GetString("Hard");
			BackSettings.text = Localizator.GetString("Back");
			Apply.text = Localizator.GetString("Apply");
		// With StandaloneSetup cleared a few lines above, Start continues in the else branch
		// below.
		if(StandaloneSetup == true)
		{
			
			// Turns off NMenu's own keyboard handling, since Update here reads the keys instead.
			NMenu.Instance.UseKeyboardEvents = false;
			if(NeedThemeColor == true)
			{
				SetMenuStyle();
			}
			
			globalWidget.SetActive(true);
			TemplateWidget.SetActive(false);

			if(UserWidgetIfNeed != null) UserWidgetIfNeed.SetActive(false);
			// The back button only appears inside sub-panels; DisableEnableAll keeps it the
			// opposite of the main buttons.
			BackButtton.gameObject.SetActive(false);
			// == Задизаблим панели ==
			SettingsPanel.GetComponent<UIWidget>().alpha = 0;
			ScorePanel.SetActive(false);
			SelectMenu.SetActive(false);

			Instantiate(GlobalSettingsPrefab);

			// Hands the sound and music toggles to NMenu so it can show the on or off pair for the
			// current setting.
			NMenu.Instance.soundDisabledButton = SoundDisabled;
			NMenu.Instance.soundEnabledButton = SoundEnabled;
			NMenu.Instance.musicDisabledButton = MusicDisabled;
			NMenu.Instance.musicEnabledButton = MusicEnabled;
		
			if(HasScore == true)
			{
				Score.gameObject.SetActive(true);
				// Main-list indices are 0 Play, 1 Settings, 2 Exit and 3 Score, so dropping the
				// score entry caps the index at 2.
				maxSelecetStates = 3;
			}
			else
			{
				Score.gameObject.SetActive(false);
				maxSelecetStates = 2;
			}
				
		}
		else
		{
			globalWidget.SetActive(false);
			TemplateWidget.SetActive(true);
			if(UserWidgetIfNeed != null) UserWidgetIfNeed.SetActive(true);
		}
	}

	void Update()
	{
		if(StandaloneSetup == true)
		{
		// The logo shows only on the plain main list and hides in the select menu, the scores
		// panel and settings.
		if(MacMenuState == enMenuState.selectMenu || MacMenuState == enMenuState.score ||
			NMenu.Instance.State == NMenu.NMenuState.Settings)
		{
			if(Logo.activeSelf == true) Logo.SetActive(false);
		}else
		{
			Logo.SetActive(true);
		}
		if(NMenu.Instance.State != NMenu.NMenuState.Settings)
		{
			BackSettings.gameObject.SetActive(false);
			Apply.gameObject.SetActive(false);
		}
		if(NMenu.Instance.State == NMenu.NMenuState.Settings)
		{
			// Settings offers two keyboard entries: 0 Apply and 1 Back.
			maxSelecetStates = 1;
			BackSettings.gameObject.SetActive(true);
			Apply.gameObject.SetActive(true);
			BackButtton.gameObject.SetActive(false);
		}
		else
		{
			if(HasScore == true)
			{
				maxSelecetStates = 3;
			}
			else
			{
				maxSelecetStates = 2;
			}
		}
		// ESCAPE BUTTON
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
            // Escape backs out of any sub-panel; on the main list it exits instead.
            if(BackButtton.gameObject.activeSelf == true || NMenu.Instance.State == NMenu.NMenuState.Settings) 
				OnBackButton();
            else if(MacMenuState == enMenuState.normal && NMenu.Instance.State != NMenu.NMenuState.Settings)
            {
            	OnExitTap();
            }
        }
		// --- НАЖАТИЕ НА DOWN ---


        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // Wraps around. With a cap of 3, Down from 3 goes to 0, and Up from 0 below goes to 3.
            if (CurSelectState < maxSelecetStates) CurSelectState += 1;
            else CurSelectState = 0;
        }
		// --- НАЖАТИЕ НА UP ---


        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (CurSelectState > 0) CurSelectState -= 1;
            else CurSelectState = maxSelecetStates;
        }
		// --- НАЖАТИЕ НА ENTER ---
        if (Input.GetKeyDown(KeyCode.Return))
        {
        	// Enter on the scores panel can only go back.
        	if(MacMenuState == enMenuState.score)
        	{
        		OnBackButton();
        	}else if(MacMenuState == enMenuState.selectMenu)
        	{

        		if(HasDifficulty == true)
	        	{
	        		// With difficulties this call does nothing. Indices 0 to 2 pick Easy, Medium
	        		// and Hard, and any higher index goes back, matching the back button's
	        		// CurStateSelect of 3 set in OnPlayTap.
	        		OnDifficultyExecute();
					if(CurSelectState == 0)
					{
						OnEasyExucute();
					}else if(CurSelectState == 1)
					{
						OnMediumExucute();
					}
					else if(CurSelectState == 2)
					{
						OnHardExucute();
					}
					else OnBackButton();
	        	}
	        	else
	        	{
					// Without difficulties, 0 is the single Start entry and 1 is Back. Other
					// indices do nothing.
					if(CurSelectState == 0)
					{
						OnDifficultyExecute();
					}else if(CurSelectState == 1)
					{
						OnBackButton();
					}
	        	}

        		
        	}else if(NMenu.Instance.State == NMenu.NMenuState.Settings)
        	{
        		// Fires Apply's click handlers the same way a mouse click would.
        		if(CurSelectState == 0)
				{
					UIEventTrigger trigger = Apply.gameObject.GetComponent<UIEventTrigger>();
					for(int i = 0; i < trigger.onClick.Count; i++)
					{
						trigger.onClick[i].Execute();
					}
				}
				else
					OnBackButton();
        	}else
        	{
	            if(CurSelectState == 0)
	            {
	            	OnPlayExecute();
	            }else if(CurSelectState == 1)
				{
					OnSettingsTap();
				}else if(CurSelectState == 2)
				{
					OnExitTap();
				}else
				{
					// Index 3 is reached only when HasScore allows a cap of 3.
					OnScoreExecute();
				}
        	}
        }
        }
	}
	private void SetMenuStyle()
	{
		// HasShadowLine only adds a shadow; labels that already have an effect keep it when the
		// flag is off.
		for(int i = 0; i < allLabels.Length; i++)
		{
			if(MenuFontStyle == enStyle.italic)
			{
				allLabels[i].fontStyle = FontStyle.Italic;
			} else if(MenuFontStyle == enStyle.bold)
			{
				allLabels[i].fontStyle = FontStyle.Bold;
			} else if(MenuFontStyle == enStyle.boldAndItalic)
			{
				allLabels[i].fontStyle = FontStyle.BoldAndItalic;
			} else
			{
				allLabels[i].fontStyle = FontStyle.Normal;
			}
			
			if(HasShadowLine == true)
			{
				allLabels[i].effectStyle = UILabel.Effect.Shadow;
			}
			allLabels[i].color = ThemeColor;
			allLabels[i].fontSize = FontSize;
		}
	}
	public void OnSettingsTap()
	{
		DisableEnableAll(false);
		// The settings panel is shown and hidden through its alpha, so it stays active while
		// invisible.
		SettingsPanel.GetComponent<UIWidget>().alpha = 1;
		NMenu.Instance.OnSettingsButton_Click();
	}
	public void OnScoresTap()
	{
		// Hides the main buttons and shows the back button before opening the scores panel.
		DisableEnableAll(false);
		ScorePanel.SetActive(true);
		MacMenuState = enMenuState.score;
	}
	public void OnScoreExecute()
	{
	    // Runs the Score label's onClick handlers, which is what Enter uses for index 3.
	    UIEventTrigger trigger = Score.gameObject.GetComponent<UIEventTrigger>();
        for(int i = 0; i < trigger.onClick.Count; i++)
        {
            trigger.onClick[i].Execute();
        }
	}
	public void OnExitTap()
	{
		NMenu.Instance.OnExitButton_Click();
	}
	public void OnPlayExecute()
	{
		UIEventTrigger trigger = StartGame.gameObject.GetComponent<UIEventTrigger>();
        for(int i = 0; i < trigger.onClick.Count; i++)
        {
            trigger.onClick[i].Execute();
        }
	}
	public void OnPlayTap()
	{
		// With a select menu, the first tap opens it and a tap from inside it starts the game
		// through NMenu.
		if(HasSelectMenu == true)
		{
			if(MacMenuState == enMenuState.selectMenu)
			{
				NMenu.Instance.OnPlayButton_Click();
			}
			else
			{
				MacMenuState = enMenuState.selectMenu;
				SelectMenu.SetActive(true);
				DisableEnableAll(false);
				// Gives the back button the index it holds in the Enter handling: 3 after three
				// difficulties, or 1 after the single Start entry.
				if(HasDifficulty == true) BackButtton.gameObject.GetComponent<GlobalSelect>().CurStateSelect = 3;
				else BackButtton.gameObject.GetComponent<GlobalSelect>().CurStateSelect = 1;

				// Shows either the three difficulty labels or the single Start label, never both.
				Easy.gameObject.SetActive(HasDifficulty);
				Medium.gameObject.SetActive(HasDifficulty);
				Hard.gameObject.SetActive(HasDifficulty);
				StartGameSelect.gameObject.SetActive(!HasDifficulty);
			}
		}else{
			NMenu.Instance.OnPlayButton_Click();
		}
	}
	public void OnBackButton()
	{
		// Restores the main buttons and hides the back button before NMenu handles the back
		// action.
		DisableEnableAll(true);
		NMenu.Instance.OnBackButton_Click();
		if(SettingsPanel.GetComponent<UIWidget>().alpha > 0) SettingsPanel.GetComponent<UIWidget>().alpha = 0;
		if (ScorePanel.activeSelf == true)
		{
			ScorePanel.SetActive(false);
		}
		// Hides every select-menu entry so the next OnPlayTap can choose which ones to show.
		Easy.gameObject.SetActive(false);
		Medium.gameObject.SetActive(false);
		Hard.gameObject.SetActive(false);
		StartGameSelect.gameObject.SetActive(false);
		if(MacMenuState != enMenuState.normal) MacMenuState = enMenuState.normal;
	}

	public void OnSoundDisable()
	{
		NMenu.Instance.OnSoundDisabledButton_Click();
	}

	public void OnSoundEnable()
	{
		NMenu.Instance.OnSoundEnabledButton_Click();
	}

	public void OnMusicDisable()
	{
		NMenu.Instance.OnMusicDisabledButton_Click();
	}

	public void OnMusicEnable()
	{
		NMenu.Instance.OnMusicEnabledButton_Click();
	}
	/// <summary>
	/// Disables or enables all. 
	/// </summary>
	void DisableEnableAll(bool state)
	{
		// The back button is always set to the opposite of the main buttons.
		Options.gameObject.SetActive(state);
		StartGame.gameObject.SetActive(state);
		ExitGame.gameObject.SetActive(state);
		// Score is only touched when enabled, so a disabled score entry stays hidden when the
		// buttons are restored.
		if(HasScore == true)
		{
			Score.gameObject.SetActive(state);
		}
		BackButtton.gameObject.SetActive(!state);

	}
	public void OnDifficultyExecute()
     {
     	// Acts only when there are no difficulties, by clicking the single Start label; otherwise
     	// the per-difficulty Execute methods do the work.
     	if(HasDifficulty == false)
     	{
     		UIEventTrigger trigger = StartGameSelect.gameObject.GetComponent<UIEventTrigger>();
            for(int i = 0; i < trigger.onClick.Count; i++)
            {
                trigger.onClick[i].Execute();
            }
     	}else
     	{
     	}
     }

     public void OnEasyClick()
     {
     	// Stores the chosen difficulty in GlobalMenuSetting.Instance for use after the menu.
     	GlobalMenuSetting.Instance.DifficultyState = GlobalMenuSetting.enDifficulty.easy;
     }
     public void OnMediumClick()
     {
     	GlobalMenuSetting.Instance.DifficultyState = GlobalMenuSetting.enDifficulty.medium;
     }
     public void OnHardClick()
     {
     	GlobalMenuSetting.Instance.DifficultyState = GlobalMenuSetting.enDifficulty.hard;
     }
     public void OnEasyExucute()
     {
     	// Keyboard counterpart of clicking Easy: it fires the label's click handlers, which can
     	// include OnEasyClick. Medium and Hard below follow the same pattern.
     	UIEventTrigger trigger = Easy.gameObject.GetComponent<UIEventTrigger>();
        for(int i = 0; i < trigger.onClick.Count; i++)
        	{
            	 trigger.onClick[i].Execute();
        	}
     }
     public void OnMediumExucute()
     {
     		UIEventTrigger trigger = Medium.gameObject.GetComponent<UIEventTrigger>();
        for(int i = 0; i < trigger.onClick.Count; i++)
        	{
            	 trigger.onClick[i].Execute();
        	}
     }
     public void OnHardExucute()
     {
     		UIEventTrigger trigger = Hard.gameObject.GetComponent<UIEventTrigger>();
        for(int i = 0; i < trigger.onClick.Count; i++)
        	{
            	 trigger.onClick[i].Execute();
        	}
     }
}
