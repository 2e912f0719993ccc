using UnityEngine;

public class FakeUpdateInterface : MonoBehaviour{
	public LoadingBackgroundColor back;
	public UILabel LoadingLabel;
	public LoadingRotate Rotator;

	public bool colorize;
	public float MaxRotateSpeed = 256f;
	/// <summary>
	/// Shown on LoadingLabel every frame from Update, so callers only need to set this field.
	/// </summary>
	public string Status = "TEST";

	// Use this for initialization
	void Start () {
		back.enabled = colorize;
	}
	
	// Update is called once per frame
	void Update () {
		LoadingLabel.text = Status;
	}

	public void SetRotateSpeed(float value)
	{
		// value is a fraction of MaxRotateSpeed: 0.5 with the default 256 gives 128 degrees per
		// second.
		Rotator.speed = value * MaxRotateSpeed;
	}
}
