using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class TargetChanger : MonoBehaviour
{
	public bool isChild;
	public Transform nextTarget;
	private void Awake()
	{
		if (isChild && base.transform.childCount > 0)
		{
			nextTarget = base.transform.GetChild(0);
		}
	}
	/// <summary>
	/// Moves a boarding passenger to the next waypoint once it reaches the current one.
	/// </summary>
	private void OnTriggerEnter(Collider col)
	{
		PassangerController componentInParent = ((Component)col).GetComponentInParent<PassangerController>();
		// Only passengers whose target is a child of this changer are moved on.
		if ((bool)componentInParent && componentInParent.target.parent == base.transform && componentInParent.state == PassangerController.PState.goingInside)
		{
			componentInParent.SetTarget(nextTarget);
		}
	}
}
