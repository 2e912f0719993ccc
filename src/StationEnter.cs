using UnityEngine;
/// <summary>
/// Trigger at a station edge; one whose enter flag matches the train's direction counts as arrival,
/// otherwise as departure.
/// </summary>
public class StationEnter : MonoBehaviour
{
	public bool enter;
	public Station station;
	public bool isParent;
	private void Start()
	{
		if (isParent)
		{
			station = GetComponentInParent<Station>();
		}
	}
	private void Update()
	{
	}
	private void OnTriggerEnter(Collider col)
	{
		Train componentInParent = ((Component)col).GetComponentInParent<Train>();
		TargetChangerMain component = ((Component)col).GetComponent<TargetChangerMain>();
		// Hits from a TargetChangerMain collider are skipped, and only the player's train counts.
		if (!component && (bool)componentInParent && componentInParent.isPlayer)
		{
			if (enter == componentInParent.trainController.follower.forward)
			{
				station.OnStationEnter(componentInParent);
			}
			else
			{
				station.OnStationExit(componentInParent);
			}
		}
	}
}
