/*
 * Forwards drags on this area to SpinGarage to turn the garage by hand, and tells it when the
 * press ends.
 */
using UnityEngine;

public class SpinGarageArea : MonoBehaviour {
	public void OnDrag (Vector2 delta) {
		// Cancels the click notification for this touch, so the drag does not also count as a
		// click on release.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		// ReSharper disable once PossibleNullReferenceException
		SpinGarage.Instance.ManualRotate (delta);
	}

	private void OnPress (bool pressed) {
		if (!pressed) {
			// ReSharper disable once PossibleNullReferenceException
			SpinGarage.Instance.OnDragEnd ();
		}
	}
}
