/*
 * Hands a level index straight to Application.LoadLevel.
 */
using UnityEngine;

public static class CustomLevelLoader {
	public static void LoadLevel(int index)
	{
		Application.LoadLevel(index);
	}
}
