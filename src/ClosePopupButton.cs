using UnityEngine;

/// <summary>
/// Closes any popup by returning to the main screen.
/// </summary>
public class ClosePopupButton : MonoBehaviour
{
	void OnClick ()
	{
		MenuManager.Instance.ShowMainScreen(true);
	} // end private void
} // end public class
