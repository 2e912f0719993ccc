using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the doors of every car of the train. The door button opens the sides the
/// current station names, and only while the train stands there.
/// </summary>
public class DoorsController : MonoBehaviour {
	public static DoorsController Instance;

	List<Doors> leftDoors = new List<Doors>();
	List<Doors> rightDoors = new List<Doors>();

	void Awake () {
		if (Instance) {
			Destroy(this);
		} else {
			Instance = this;
		}
	}

	/// <summary>
	/// Gathers the doors of the cars in GameController.trains.
	/// </summary>
	public void UpdateDoors()
	{
		leftDoors.Clear();
		rightDoors.Clear();
		foreach (Train t in GameController.Instance.trains) {
			leftDoors.AddRange(t.leftDoors);
			rightDoors.AddRange(t.rightDoors);
		}
	}

	public bool isOpenDoors()
	{
		return isLeftDoorsOpen() || isRightDoorsOpen();
	}

	public bool isLeftDoorsOpen()
	{
		return IsOpen(leftDoors);
	}

	public bool isRightDoorsOpen()
	{
		return IsOpen(rightDoors);
	}

	bool IsOpen(List<Doors> doors)
	{
		foreach (Doors d in doors) {
			if (d.isOpen) {
				return true;
			}
		}
		return false;
	}

	void SetOpen(List<Doors> doors, bool open)
	{
		foreach (Doors d in doors) {
			d.isOpen = open;
		}
	}

	public void OnDoorsButton_Click()
	{
		if (isOpenDoors()) {
			SetOpen(leftDoors, false);
			SetOpen(rightDoors, false);
			DoorsSound.Instance.PlayClose();
		} else if (Train.player.currentStation && GameController.Instance.IsTrainStopped) {
			SetOpen(leftDoors, Train.player.currentStation.leftDoors);
			SetOpen(rightDoors, Train.player.currentStation.rightDoors);
			DoorsSound.Instance.PlayOpen();
		}
	}
}
