using UnityEngine;

/// <summary>
/// The yes or no button of the popup: a tap answers the popup it belongs to.
/// </summary>
public class PopUpMsgButton : MonoBehaviour
{
	[SerializeField] private bool yes;

	private void OnClick ()
	{
		PopUpMsg.Instance.Answer (yes);
	} // end private void
} // end public class
