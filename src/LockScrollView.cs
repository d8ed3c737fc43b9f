/*
 * Switches off the ancestor scroll view while a drag moves more across its scrolling axis than
 * along it, and switches it back on otherwise.
 */
using UnityEngine;

public class LockScrollView : UIDragScrollView
{
	[SerializeField] private bool getParentScrollView = true;

	void OnEnable ()
	{
		FindScrollView ();
	} // end private void

	void OnDrag (Vector2 delta)
	{
		// scrollView stays null when getParentScrollView is false or no UIParentScrollView
		// ancestor exists. In that case drags are ignored.
		if (scrollView == null)
			FindScrollView ();

		if (scrollView == null)
			return;
		// Horizontal + Move Vertical
		if (scrollView.movement == UIScrollView.Movement.Horizontal && NGUITools.GetActive(this))
        {
            // Example: a delta of (2, 5) on a horizontal view gives 2 < 5, so the view is
            // disabled. Equal magnitudes keep it enabled.
            if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y))
                scrollView.enabled = false;
            else
                scrollView.enabled = true;
        }

        // Vertical + Move Horizontal
        if (scrollView.movement == UIScrollView.Movement.Vertical && NGUITools.GetActive(this))
		{
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                scrollView.enabled = false;
            else
                scrollView.enabled = true;
        }
	} // end void

	private void FindScrollView ()
	{
		if (getParentScrollView)
		{
			// Takes the UIScrollView found on the UIParentScrollView's own object.
			UIParentScrollView sView = GetComponentInParent<UIParentScrollView>();
			if (sView != null)
				scrollView = sView.GetComponent<UIScrollView>();
		} // end if
	} // end private void
} // end public class
