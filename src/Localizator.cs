/// <summary>
/// The game's strings over NGUI's Localization, in the language chosen there. The first question
/// initialises it.
/// </summary>
public static class Localizator {
	public static bool isInited;

	public static void Init()
	{
		// Asking for the known languages loads NGUI's table.
		isInited = Localization.knownLanguages.Length > 0;
	}

	public static string GetString(string key)
	{
		if (!isInited) {
			Init();
		}
		return Localization.Get(key);
	}

	public static bool HasString(string key)
	{
		if (!isInited) {
			Init();
		}
		return Localization.Exists(key);
	}
}
