using UnityEngine;
public class TTriggerManager : MonoBehaviour
{
	public static TTriggerManager Instance;
	public System.Collections.Generic.List<TTrigger> allTriggers;
	private void Awake()
	{
		Instance = this;
		allTriggers = new System.Collections.Generic.List<TTrigger>((System.Collections.Generic.IEnumerable<TTrigger>)UnityEngine.Object.FindObjectsOfType<TTrigger>());
	}
	/// <summary>
	/// Activates only the listed triggers and turns off all the others; a null or empty list
	/// changes nothing.
	/// </summary>
	public void EnableTriggersOnly(System.Collections.Generic.List<TTrigger> triggers)
	{
		if (triggers != null && triggers.Count > 0)
		{
			{
				foreach (TTrigger allTrigger in allTriggers)
				{
					allTrigger.activated = false;
					if (triggers.Contains(allTrigger))
					{
						allTrigger.activated = true;
					}
				}
				return;
			}
		}
	}
}
