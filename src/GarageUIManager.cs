using UnityEngine;

/// <summary>
/// The garage window's UI; once a level starts loading its controls hide and the loading screen
/// shows.
/// </summary>
public class GarageUIManager : MonoBehaviour
{
	public static GarageUIManager Instance;

	[SerializeField] private GameObject controls;
	[SerializeField] private GameObject loadingScreen;

	void Awake ()
	{
		Instance = this;
	} // end private void

	public void OnLevelLoading ()
	{
		controls.SetActive (false);
		loadingScreen.SetActive (true);
	} // end public void
} // end public class
