using UnityEngine;

/// <summary>
/// The loading overlay that Delegates.OnSomethingLoading shows and hides. It shows its title key;
/// the last number is read as the longest time in seconds it stays up, and the message, fraction
/// and flag are not used.
/// </summary>
public class LoadingOverlay : MonoBehaviour
{
	[SerializeField] private GameObject panel;
	[SerializeField] private UILabel titleLabel;

	void OnEnable ()
	{
		Delegates.OnSomethingLoading += OnSomethingLoading;
	} // end private void

	void OnDisable ()
	{
		Delegates.OnSomethingLoading -= OnSomethingLoading;
	} // end private void

	private void OnSomethingLoading (bool show, string titleKey, string msg, float fraction, bool flag, float seconds)
	{
		CancelInvoke ("Hide");
		panel.SetActive (show);
		if (show)
		{
			titleLabel.text = Custom.GetLocalizeStr (titleKey, string.Empty);
			Invoke ("Hide", seconds);
		} // end if
	} // end private void

	void Hide ()
	{
		panel.SetActive (false);
	} // end private void
} // end public class
