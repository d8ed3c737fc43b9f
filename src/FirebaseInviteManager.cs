using UnityEngine;
using Firebase.Invites;

/// <summary>
/// Sends app invites and keeps the ids of the sent invites in the player's data.
/// </summary>
public class FirebaseInviteManager : MonoBehaviour
{
	public static FirebaseInviteManager Instance;

	void Awake ()
	{
		Instance = this;
	} // end private void

	/// <summary>
	/// Does nothing once disabled, as while a level loads.
	/// </summary>
	public void SendInvite ()
	{
		if (!enabled)
			return;

		Invite invite = new Invite ();
		invite.TitleText = Custom.GetLocalizeStr ("invite_friend_popup_title", string.Empty);
		invite.MessageText = "market://details?id=" + GameManager.Instance.bundle;
		SendInviteResult result = FirebaseInvites.SendInvite (invite);

		foreach (string id in result.InvitationIds)
			GameManager.Instance.invites.Add (id);
		ES2.Save (GameManager.Instance.invites, Db.davetler);
	} // end public void

	public void Disable ()
	{
		enabled = false;
	} // end public void
} // end public class
