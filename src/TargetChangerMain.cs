/*
 * Door trigger on a train. While the train is stopped and the doors are open, it redirects a
 * boarding passenger aimed at it to whichever of the left or right targets is closer.
 */
using System.Collections.Generic;
using UnityEngine;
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
		// The collider is toggled each frame, so redirects happen only while the train is stopped.
		GetComponent<Collider>().enabled = GameController.Instance.IsTrainStopped;
	}
	private void OnTriggerEnter(Collider col)
	{
		ChangeTarget(col);
	}
	private void ChangeTarget(Collider col)
	{
		PassangerController passanger = col.GetComponentInParent<PassangerController>();
		if (passanger && passanger.target && passanger.target.parent == transform && passanger.state == PassangerController.PState.goingInside && DoorsController.Instance.isOpenDoors())
		{
			// Sorting the two targets by distance picks the nearer one; on a tie, the order is not
			// guaranteed.
			Utils.TransformDistanceCompararer c = new Utils.TransformDistanceCompararer(passanger.transform.position);
			List<Transform> list = new List<Transform>();
			list.Add(nextTargetLeft);
			list.Add(nextTargetRight);
			list.Sort(c);
			passanger.SetTarget(list[0]);
		}
	}
}
