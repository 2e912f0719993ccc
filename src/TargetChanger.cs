/*
 * Sends a boarding passenger whose target is parented under this trigger on to nextTarget. When
 * isChild is set, nextTarget is taken from this object's first child.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class TargetChanger : MonoBehaviour
{
	public bool isChild;
	public Transform nextTarget;
	private void Awake()
	{
		if (isChild && transform.childCount > 0)
		{
			nextTarget = transform.GetChild(0);
		}
	}
	private void OnTriggerEnter(Collider col)
	{
		PassangerController passanger = col.GetComponentInParent<PassangerController>();
		// The parent check means only passengers heading for this waypoint are advanced.
		if (passanger && passanger.target.parent == transform && passanger.state == PassangerController.PState.goingInside)
		{
			passanger.SetTarget(nextTarget);
		}
	}
}
