using UnityEngine;
/// <summary>
/// Splits boarding passengers inside the train to whichever of the left or right targets is nearer.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TargetChangerMain : MonoBehaviour
{
	public Transform nextTargetLeft;
	public Transform nextTargetRight;
	private Train train;
	private void Awake()
	{
		train = GetComponentInParent<Train>();
	}
	private void Update()
	{
		((Component)this).GetComponent<Collider>().enabled = GameController.Instance.IsTrainStopped;
	}
	private void OnTriggerEnter(Collider col)
	{
		ChangeTarget(col);
	}
	private void ChangeTarget(Collider col)
	{
		PassangerController componentInParent = ((Component)col).GetComponentInParent<PassangerController>();
		// Open doors are also required before the passenger is sent on.
		if ((bool)componentInParent && (bool)componentInParent.target && componentInParent.target.parent == base.transform && componentInParent.state == PassangerController.PState.goingInside && DoorsController.Instance.isOpenDoors())
		{
			Utils.TransformDistanceCompararer c = new Utils.TransformDistanceCompararer(((Component)componentInParent).transform.position);
			System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
			list.Add(nextTargetLeft);
			list.Add(nextTargetRight);
			list.Sort((System.Collections.Generic.IComparer<Transform>)c);
			componentInParent.SetTarget(list[0]);
		}
	}
}
