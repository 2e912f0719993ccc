/*
 * Trigger that reports the player's train to its station, as an entry when the enter flag matches
 * the train's direction and as an exit otherwise.
 */
using UnityEngine;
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
		Train train = col.GetComponentInParent<Train>();
		TargetChangerMain targetChanger = col.GetComponent<TargetChangerMain>();
		// Colliders that carry TargetChangerMain are skipped, so the train's door triggers don't
		// count.
		if (!targetChanger && train && train.isPlayer)
		{
			// Example: an enter trigger passed moving forward is an entry; the same trigger passed
			// moving backward is an exit.
			if (enter == train.trainController.follower.forward)
			{
				station.OnStationEnter(train);
			}
			else
			{
				station.OnStationExit(train);
			}
		}
	}
}
