/*
 * Runs a fake loading screen: when NMenu reports init complete, it reads status strings from
 * Localizator keys fake_0, fake_1 and so on, and shows them on FakeUpdateInterface. In the editor,
 * Update steps through them every TestTime seconds; in a build, AMEvents sends them back through
 * its ChangeStatus and EndShowStatus events. Both paths finish in End, which only logs after one
 * second.
 */
using UnityEngine;
using System.Collections;
using AMEvents;

public class FakeUpdateLogics : MonoBehaviour {
	public FakeUpdateInterface Interface;
	
	public float TestTime;
	public bool SkipStatuses = true;

	bool test;
	int testStatus = 0;
	float testTimer = 0;

	string[] Statuses;

	// Use this for initialization
	void Awake () {
		// The interface stays blank and disabled until the init event arrives and this component
		// is enabled.
		Interface.Status = string.Empty;
		Interface.enabled = false;
		NMenu.Instance.OnInitComplete += HandleOnInitComplete;
		
	}

	void HandleOnInitComplete()
	{
		LoadStatuses();
		if (enabled)
		{
			Interface.enabled = true;
			// Needs at least the fake_0 string, because an empty list leaves no first element to
			// index.
			Interface.Status = Statuses[0];
			Interface.SetRotateSpeed(0.5f);
			// The editor runs the statuses on TestTime; a build hands them to the ad kit.
			if (Application.isEditor)
			{
				Start_Test();
			}else{
				Start_Normal();
			}
		}
	}

	void LoadStatuses()
	{
		LoadViaExtFile();
	}

	void LoadViaExtFile()
	{
		var list = new System.Collections.Generic.List<string>();

		var StringsEnded = false;
		var currentString = 0;
		// Keys are read in order and the first missing index ends the scan, so fake_0 and fake_2
		// without fake_1 yield only fake_0's text.
		while (!StringsEnded)
		{
			var key = "fake_"+currentString;
			if (Localizator.HasString(key))
			{
				list.Add(Localizator.GetString(key));
				currentString++;
			}else{
				StringsEnded = true;
			}
		}
		Statuses = list.ToArray();
	}
	
	void Start_Normal () {
		if (!AMEvents.AMEvents.isShowStartPopup())
		{
			//skip this 
			return;
		}
		AMEvents.AMEvents.ChangeStatus += HandleChangeStatus;
		AMEvents.AMEvents.EndShowStatus += HandleEndShowStatus;
		AMEvents.AMEvents.SetStatus(Statuses, !SkipStatuses);
	}

	void Start_Test()
	{
		test = true;
		Test_Next();
	}
	
	void Test_Next()
	{
		if (testStatus < Statuses.Length)
		{
			HandleChangeStatus(Statuses[testStatus], 0.5f);
			testTimer = 0;
			// With three statuses, each is shown for just over TestTime; once testStatus reaches
			// 3, one more interval passes before the end handler runs.
			testStatus++;
		}else{
			test = false;
			HandleEndShowStatus();
		}
	}
	
	void HandleEndShowStatus()
	{
		// The coroutine is started by its name, which must stay equal to End.
		StartCoroutine("End");
		
	}
	
	void HandleChangeStatus (string status, float rotateSpeed)
	{
		Debug.Log("Change status to "+status);
		Interface.Status = status;
		Interface.SetRotateSpeed(rotateSpeed);
	}

	// Update is called once per frame
	void Update () {
		if (Statuses != null && test)
		{
			if (testTimer > TestTime)
			{
				Test_Next();
			}else{
				testTimer += Time.deltaTime;
			}
		}
	}

	IEnumerator End()
	{
		yield return new WaitForSeconds(1);
		Debug.Log("End Fake Update.");
	}
}
