/*
 * Trigger volume that runs event delegates on collider enter and exit while activated. It accepts
 * only the player's train, only colliders under criteria, or anything. After a successful run it
 * destroys its object or deactivates itself, so it fires at most once until it is re-activated.
 */
using System.Collections.Generic;
using UnityEngine;
public class TTrigger : MonoBehaviour
{
	public bool isCriteriaPlayer;
	public Transform criteria;
	public bool autoDestroy;
	public bool activated;
	[HideInInspector]
	public List<EventDelegate> onTriggerEnter = new List<EventDelegate>();
	[HideInInspector]
	public List<EventDelegate> onTriggerExit = new List<EventDelegate>();
	[HideInInspector]
	public List<EventDelegate> onTriggerStay = new List<EventDelegate>();
	/// <summary>
	/// Virtual so that a subclass can gate entry events.
	/// </summary>
	protected virtual void OnTriggerEnter(Collider col)
	{
		Excecute(onTriggerEnter, col);
	}
	private void OnTriggerExit(Collider col)
	{
		Excecute(onTriggerExit, col);
	}
	private void Excecute(List<EventDelegate> events, Collider col)
	{
		bool executed = false;
		if (activated)
		{
			if (isCriteriaPlayer)
			{
				if (col.GetComponentInParent<Train>() == Train.player)
				{
					EventDelegate.Execute(events);
					executed = true;
				}
			}
			else if (criteria)
			{
				// GetComponentsInParent returns the collider's own transform and its ancestors, so
				// criteria matches that transform or any parent.
				List<Transform> list = new List<Transform>(col.GetComponentsInParent<Transform>());
				if (list.Contains(criteria))
				{
					EventDelegate.Execute(events);
					executed = true;
				}
			}
			else
			{
				EventDelegate.Execute(events);
				executed = true;
			}
		}
		// Enter and exit share activated, so a fired enter also stops the exit events.
		if (executed)
		{
			if (autoDestroy)
			{
				Destroy(gameObject);
			}
			else
			{
				activated = false;
			}
		}
	}
}
