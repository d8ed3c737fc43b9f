using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Reports screens and started games to analytics.
/// </summary>
public class FirebaseManager : MonoBehaviour
{
	public static FirebaseManager Instance;

	void Awake ()
	{
		Instance = this;
	} // end private void

	public void LogScreen (string screenName)
	{
		FirebaseAnalytics.SetCurrentScreen (screenName, null);
	} // end public void

	public void NewGameStarted (string mode, string track, string vehicleId, int level)
	{
		FirebaseAnalytics.LogEvent ("new_game", new Parameter ("mode", mode), new Parameter ("track", track), new Parameter ("vehicle", vehicleId), new Parameter ("level", level));
	} // end public void
} // end public class
