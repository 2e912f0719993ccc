using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Runs the configured NGUI event delegates when the player, the criteria transform or anything
/// else enters or exits.
/// </summary>
public class TTrigger : MonoBehaviour
{
	public bool isCriteriaPlayer;
	public Transform criteria;
	public bool autoDestroy;
	public bool activated;
	[HideInInspector]
	public System.Collections.Generic.List<EventDelegate> onTriggerEnter = new System.Collections.Generic.List<EventDelegate>();
	[HideInInspector]
	public System.Collections.Generic.List<EventDelegate> onTriggerExit = new System.Collections.Generic.List<EventDelegate>();
	[HideInInspector]
	public System.Collections.Generic.List<EventDelegate> onTriggerStay = new System.Collections.Generic.List<EventDelegate>();
	protected virtual void OnTriggerEnter(Collider col)
	{
		Excecute(onTriggerEnter, col);
	}
	private void OnTriggerExit(Collider col)
	{
		Excecute(onTriggerExit, col);
	}
	private void Excecute(System.Collections.Generic.List<EventDelegate> events, Collider col)
	{
		bool flag = false;
		if (activated)
		{
			if (isCriteriaPlayer)
			{
				if ((UnityEngine.Object)((Component)col).GetComponentInParent<Train>() == (UnityEngine.Object)Train.player)
				{
					EventDelegate.Execute(events);
					flag = true;
				}
			}
			else if ((bool)criteria)
			{
				System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>((System.Collections.Generic.IEnumerable<Transform>)((Component)col).GetComponentsInParent<Transform>());
				if (list.Contains(criteria))
				{
					EventDelegate.Execute(events);
					flag = true;
				}
			}
			else
			{
				EventDelegate.Execute(events);
				flag = true;
			}
		}
		// A trigger fires once: it then destroys itself or turns itself off.
		if (flag)
		{
			if (autoDestroy)
			{
				UnityEngine.Object.Destroy((UnityEngine.Object)base.gameObject);
			}
			else
			{
				activated = false;
			}
		}
	}
}
