using UnityEngine;

/// <summary>
/// A carriage; target is the car in front of it in the chain.
/// </summary>
public class TrainVagon : MonoBehaviour {
	public Train target;
}
