// Stand-in for the analytics service's helper plug-in. It sends nothing: each event is written to
// the game's log instead.
public static class GoogleAnalyticsHelper {
	static string account, domain;

	public static void Settings(string accountId, string domainName) {
		account = accountId;
		domain = domainName;
	}

	public static void LogEvent(string title, string game, string category, string action, int value) =>
		UnityEngine.Debug.Log("Analytics (" + account + " " + domain + "): " + title + "," + game + "," + category + "," + action + "," + value);
}
