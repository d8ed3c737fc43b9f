using UnityEngine;

/// <summary>
/// Changes its localization key whenever the menu title event fires.
/// </summary>
public class MenuTitle : MonoBehaviour
{
	private UILocalize localize;

	#region Unity Functions

	private void Awake ()
	{
		localize = GetComponent<UILocalize>();
	} // end private void

	private void OnEnable ()
	{
		// Subscribed only while enabled, so a hidden title does not change.
		Delegates.OnMenuTitleChanged += SetMenuTitle;
	} // end private void

	private void OnDisable ()
	{
		Delegates.OnMenuTitleChanged -= SetMenuTitle;
	} // end private void

	#endregion

	private void SetMenuTitle (string localize_key)
	{
		localize.key = localize_key;
	} // end private void
} // end public class
