using UnityEngine;

public enum TopMsgType
{
	Error,
	Info,
}

/// <summary>
/// The message bar at the top of the screen: a title and a message, shown until Hide or, with
/// autoHide, for three seconds.
/// </summary>
public class TopMsgUI : MonoBehaviour
{
	public static TopMsgUI Instance;

	[SerializeField] private GameObject panel;
	[SerializeField] private UILabel titleLabel;
	[SerializeField] private UILabel msgLabel;

	// The kind of the message on show.
	public TopMsgType type;

	private void Awake ()
	{
		Instance = this;
	} // end private void

	/// <summary>
	/// The keys are shown as they are, since there are no localization tables; param follows the
	/// message.
	/// </summary>
	public void Message (TopMsgType _type, string titleKey, string msgKey, string param = "", bool autoHide = false)
	{
		CancelInvoke ("Hide");
		type = _type;
		titleLabel.text = Custom.GetLocalizeStr (titleKey, string.Empty);
		msgLabel.text = Custom.GetLocalizeStr (msgKey, param);
		panel.SetActive (true);
		if (autoHide)
			Invoke ("Hide", 3f);
	} // end public void

	public void Hide ()
	{
		panel.SetActive (false);
	} // end public void
} // end public class
