/*
 * Drives the game from standard input. Main registers the two levels, loads the menu, runs one
 * frame and prints a status line, then reads commands until input ends or quit is typed. Run
 * checks the words of each command and turns them into presses, clicks, popup picks, focus changes
 * or level loads, each followed by Host frames, and returns an error text or null. Status builds
 * one line from the menu singletons, the player train and GameController. PlayerPrefs are saved
 * once the loop ends.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: loads the menu, then reads one command a line and prints the game's status after each.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Application.isEditor = Array.IndexOf(args, "--editor") >= 0;
		Scenes.Register();
		Host.Load(0);
		Host.Frame();
		Console.WriteLine(Status());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// The split keeps at most three words, so whatever follows the second word stays in
			// the third as the pick value.
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			string error = Run(words);
			// Status is printed only when Run succeeds; an error text takes its place.
			Console.WriteLine(error ?? Status());
		}
		// The player writes the preferences when it quits.
		PlayerPrefs.Save();
		return 0;
	}

	static string Run(string[] w)
	{
		float seconds;
		KeyCode key;
		int level;
		// The switch matches the name and the word count together, so "key UpArrow 2" becomes
		// "key/3" and falls through to the unknown-command text.
		switch (w[0] + "/" + w.Length)
		{
			case "wait/2":
				if (!float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					return "not a number of seconds: " + w[1];
				Host.Run(seconds);
				return null;
			case "key/2":
			case "hold/3":
				// Key names are matched ignoring case, so "uparrow" works; KeyCode.None is
				// refused.
				if (!Enum.TryParse(w[1], true, out key) || key == KeyCode.None)
					return "unknown key: " + w[1] + " (keys: UpArrow DownArrow Return Escape K R S T W)";
				// A key lasts Host.Step seconds unless hold gives its own time. Times are parsed
				// with the invariant culture, so "0.5" works and "0,5" does not.
				seconds = Host.Step;
				if (w.Length == 3 && !float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					return "not a number of seconds: " + w[2];
				Host.Press(key);
				Host.Run(seconds);
				Host.Release(key);
				Host.Frame();
				return null;
			case "click/2":
				// GameObject.Find sees only active objects, so buttons under a hidden parent, such
				// as the exit window, can't be clicked until it is shown.
				GameObject target = GameObject.Find(w[1]);
				if (target == null)
					return "no active object named " + w[1];
				target.SendMessage("OnClick");
				Host.Frame();
				return null;
			case "pick/3":
				GameObject found = GameObject.Find(w[1]);
				UIPopupList popup = found == null ? null : found.GetComponent<UIPopupList>();
				if (popup == null)
					return "no active popup named " + w[1];
				if (!popup.items.Contains(w[2]))
					return "no item " + w[2] + " in " + w[1] + ": " + string.Join(", ", popup.items);
				popup.value = w[2];
				Host.Frame();
				return null;
			case "focus/2":
				if (w[1] != "true" && w[1] != "false")
					return "focus takes true or false";
				Host.Focus(w[1] == "true");
				Host.Frame();
				return null;
			case "load/2":
				if (!int.TryParse(w[1], out level) || level < 0 || level > 1)
					return "levels are 0 (menu) and 1 (game)";
				Application.LoadLevel(level);
				Host.Frame();
				return null;
		}
		return "unknown command: " + string.Join(" ", w) + " (wait S, key K, hold K S, click NAME, pick NAME VALUE, focus true|false, load N, quit)";
	}

	static string Status()
	{
		string state = NMenu.Instance ? "menu " + NMenu.Instance.State : NGameMenu.Instance ? "game " + NGameMenu.Instance.State : "-";
		string status = "level " + Application.loadedLevel + " | " + state;
		if (Train.player && GameController.Instance)
		{
			GameController game = GameController.Instance;
			status += " | speed " + Train.player.trainController.speedometer + " km/h"
				+ " | station " + (Train.player.currentStation ? Train.player.currentStation.name : "-")
				+ " | passengers " + game.passangersTransfered + "/" + game.currentpassangersTransferedToWin
				+ " | aboard " + game.passangersCountTotal
				+ " | tickets " + game.tickets + "/" + game.maxTickets
				+ " | doors " + (DoorsController.Instance.isOpenDoors() ? "open" : "closed");
		}
		return status + " | money " + Stats.Money;
	}
}
