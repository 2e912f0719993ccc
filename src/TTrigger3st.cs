/*
 * Passes entry events to the base trigger only while the TrainSpawner criteria is set and active;
 * this field hides the base Transform criteria.
 */
using UnityEngine;
public class TTrigger3st : TTrigger
{
	public TrainSpawner criteria;
	private void Start()
	{
	}
	private void Update()
	{
	}
	protected override void OnTriggerEnter(Collider col)
	{
		if (criteria && criteria.active)
		{
			base.OnTriggerEnter(col);
		}
	}
}
