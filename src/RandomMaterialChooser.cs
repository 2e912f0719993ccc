using UnityEngine;

/// <summary>
/// Picks one material at random on start; mats must not be empty.
/// </summary>
public class RandomMaterialChooser : MonoBehaviour {

	public Material[] mats;
	Renderer rend;
	// Use this for initialization
	void Start () {
		 rend = GetComponent <Renderer>();
		rend.material = mats [Random.Range (0, mats.Length)];

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
