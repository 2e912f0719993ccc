/*
 * Holds the menu style on a GameObject that survives scene loads and is renamed GlobalSettings.
 * Awake sets isInited; Start publishes Instance and copies the theme colour, font size, shadow
 * flag and font style from MacMainMenu.Instance, mapping its style enum onto this one.
 */
using UnityEngine;

public class GlobalMenuSetting : MonoBehaviour {
	public bool load;
	public bool NeedThemeColor;
	public Color32 ThemeColor;
	public int FontSize;
	public bool HasShadowLine;
	
	public enum enDifficulty{
		easy,
		medium,
		hard
	}
	
	public enDifficulty DifficultyState;
	
	public enum enStyle{
		bold,
		italic,
		boldAndItalic,
		normal,
	}
	
	public enStyle FontStyle = enStyle.normal;
	public static GlobalMenuSetting Instance;	
	public static bool isInited;
	
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
		gameObject.name = "GlobalSettings";
		load = false;
		// isInited turns true in Awake but Instance is assigned only in Start, so a check of
		// isInited between the two still sees a null Instance.
		isInited = true;
	}
	
	void Start () {
		Instance = GetComponent<GlobalMenuSetting>();
		
		if(!load){
			NeedThemeColor = MacMainMenu.Instance.NeedThemeColor;
			ThemeColor = MacMainMenu.Instance.ThemeColor;
			FontSize = MacMainMenu.Instance.FontSize;
			HasShadowLine = MacMainMenu.Instance.HasShadowLine;
			if(MacMainMenu.Instance.MenuFontStyle == MacMainMenu.enStyle.normal){
				FontStyle = enStyle.normal;
			}else if(MacMainMenu.Instance.MenuFontStyle == MacMainMenu.enStyle.bold){
				FontStyle = enStyle.bold;
			}else if(MacMainMenu.Instance.MenuFontStyle == MacMainMenu.enStyle.italic){
				FontStyle = enStyle.italic;
			}else{
				// Any MacMainMenu style other than normal, bold or italic maps to boldAndItalic.
				FontStyle = enStyle.boldAndItalic;
			}
			load = true;
		}
	}
	
	void Update () {
		
	}
	
	public void DestroySettings(){
		Destroy(this.gameObject);
	}
}
