using UnityEngine;

/// <summary>
/// The coin counter of the HUD: the money the player has.
/// </summary>
public class UICoinCounter : MonoBehaviour {
	public int goldCountValue {
		get { return Stats.Money; }
	}
}
