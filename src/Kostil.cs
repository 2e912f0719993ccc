using UnityEngine;

public class Kostil : MonoBehaviour {

	public UIWidget doorbutton;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Hides the door button while a "Govno"-tagged collider is inside the trigger and shows it
	/// again on exit.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Govno") {
			doorbutton.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Govno") {
			doorbutton.gameObject.SetActive(true);
		}
	}
}
