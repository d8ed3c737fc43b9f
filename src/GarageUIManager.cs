using UnityEngine;

/// <summary>
/// The garage window's UI: each time it opens the shown car's specs fill in; once a level starts
/// loading its controls hide and the loading screen shows.
/// </summary>
public class GarageUIManager : MonoBehaviour
{
	public static GarageUIManager Instance;

	[SerializeField] private GameObject controls;
	[SerializeField] private GameObject loadingScreen;
	[SerializeField] private GarageVehicleSpecs specs;

	void Awake ()
	{
		Instance = this;
	} // end private void

	void OnEnable ()
	{
		specs.Show (false);
	} // end private void

	public void OnLevelLoading ()
	{
		controls.SetActive (false);
		loadingScreen.SetActive (true);
	} // end public void
} // end public class
