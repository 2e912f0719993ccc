using UnityEngine;

/// <summary>
/// When the OnClick event notification occurs, sets the target's active state.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// A missing target is ignored. Otherwise the target becomes active or inactive according
		// to state.
		if (target != null)
		{
			NGUITools.SetActive(target, state);
		}
	}
}
