// Stand-in for the maker's ad and analytics kit: it shows no ads, keeps the build's unlock flag
// off, and writes analytics events to the log.
using System;
using UnityEngine;

namespace AMEvents
{
	public static class AMEvents
	{
		public static event Action<string, float> ChangeStatus;
		public static event Action EndShowStatus;

		/// <summary>No start popup is shown here.</summary>
		public static bool isShowStartPopup() { return false; }

		public static void SetStatus(string[] statuses, bool show) { }

		public static void ShowExitInterstitials(bool show)
		{
			Debug.Log("AMEvents: exit interstitial asked for (none shown)");
		}
	}
}

public static class AMConfigsParser
{
	public static class AMBuildParamsInside
	{
		/// <summary>The build's cheat flag: locked here; only a test's own code may set it.</summary>
		public static bool unlock;
	}
}

public static class SafeAnalytics
{
	public static void ButtonClick(string name)
	{
		Debug.Log("Analytics: " + name);
	}
}
