// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture), its popup list, event
// trigger and NGUITools: plain data, nothing is drawn. Not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public FontStyle fontStyle;
	public Effect effectStyle;
	public int fontSize = 16;
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget { }

/// <summary>Runs its onClick delegates when the object is clicked.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string selected;

	/// <summary>Setting a new value runs onChange with current pointing at this list.</summary>
	public string value
	{
		get { return selected; }
		set
		{
			if (selected == value)
				return;
			selected = value;
			UIPopupList old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}

	public void Clear() { items.Clear(); }
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public static class RealTime
{
	/// <summary>Unscaled frame time, so NGUI animates while the game is paused.</summary>
	public static float deltaTime { get { return Host.Step; } }
}
