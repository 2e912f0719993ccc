/*
 * Fills the NGUI popup list on this object with the known languages and switches
 * Localization.language to whatever entry the player picks.
 */
using UnityEngine;
 
[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;
	
	void Awake()
	{
		mList = GetComponent<UIPopupList>();
		// Filling the list in Awake means the items and current value exist before Start attaches
		// the change handler.
		Refresh();
	}
	
	void Start()
	{
		// UIPopupList.current is the list raising onChange.
		EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; });
	}
	
	/// <summary>
	/// Populate the list with a list of all known languages.
	/// </summary>
	
	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			// Selects the active language so the popup opens on it.
			mList.value = Localization.language;
		}
	}
}
