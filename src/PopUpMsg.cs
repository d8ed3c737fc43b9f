using System;
using UnityEngine;

/// <summary>
/// The popup with a title, a message and yes/no buttons. A button runs its action and closes the
/// popup; each button object carries a PopUpMsgButton that forwards its tap here.
/// </summary>
public class PopUpMsg : MonoBehaviour
{
	public static PopUpMsg Instance;

	[SerializeField] private GameObject panel;
	[SerializeField] private UILabel titleLabel;
	[SerializeField] private UILabel msgLabel;
	[SerializeField] private GameObject yesButton;
	[SerializeField] private GameObject noButton;

	private Action yesAction;
	private Action noAction;

	private void Awake ()
	{
		Instance = this;
	} // end private void

	/// <summary>
	/// With localize the title and message are localization keys and param goes into the
	/// message; without, they are shown as given. Each button's label gets its title.
	/// </summary>
	public void Message (string title, string msg, string param, Action yes, Action no, bool localize, string yesTitle = "Yes", string noTitle = "No")
	{
		yesAction = yes;
		noAction = no;
		yesButton.GetComponentInChildren<UILabel> (true).text = yesTitle;
		noButton.GetComponentInChildren<UILabel> (true).text = noTitle;
		Show (localize ? Custom.GetLocalizeStr (title, string.Empty) : title, localize ? Custom.GetLocalizeStr (msg, param) : msg, true);
	} // end public void

	public void MessageNoButton (string title, string msg, string param)
	{
		Show (title, Custom.GetLocalizeStr (msg, param), false);
	} // end public void

	private void Show (string title, string msg, bool buttons)
	{
		titleLabel.text = title;
		msgLabel.text = msg;
		yesButton.SetActive (buttons);
		noButton.SetActive (buttons);
		panel.SetActive (true);
	} // end private void

	/// <summary>
	/// Closes first, so an action may open the popup again.
	/// </summary>
	public void Answer (bool yes)
	{
		Action action = yes ? yesAction : noAction;
		yesAction = null;
		noAction = null;
		panel.SetActive (false);
		if (action != null)
			action ();
	} // end public void
} // end public class
