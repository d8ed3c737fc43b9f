/*
 * On click, opens a localized invite pop-up that shows GameManager's coin reward per invite and
 * uses the invite manager's SendInvite as the positive action. Any exception is swallowed.
 */
using UnityEngine;

public class InviteFriendsButton : MonoBehaviour {
	private void OnClick() {
		try {
			System.Action action = FirebaseInviteManager.Instance.SendInvite;

			PopUpMsg.Instance.Message ("invite_friend_popup_title", 
			                           "invite_friend_popup_msg",
			                           Custom.ToCurrency(GameManager.Instance.coinsPerInvite), 
			                           action, 
			                           null, 
			                           true);
		} catch {
		}
	}
}
