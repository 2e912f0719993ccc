/*
 * Collects the triggers present at Awake and can switch on a chosen subset, turning every other
 * collected trigger off.
 */
using System.Collections.Generic;
using UnityEngine;
public class TTriggerManager : MonoBehaviour
{
	public static TTriggerManager Instance;
	public List<TTrigger> allTriggers;
	private void Awake()
	{
		Instance = this;
		allTriggers = new List<TTrigger>(FindObjectsOfType<TTrigger>());
	}
	public void EnableTriggersOnly(List<TTrigger> triggers)
	{
		// A null or empty list changes nothing; it does not disable every trigger.
		if (triggers != null && triggers.Count > 0)
		{
			foreach (TTrigger trigger in allTriggers)
			{
				trigger.activated = false;
				if (triggers.Contains(trigger))
				{
					trigger.activated = true;
				}
			}
		}
	}
}
