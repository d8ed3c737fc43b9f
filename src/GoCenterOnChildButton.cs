/*
 * Scrolls a target window into view when the button is clicked, and changes the button's own tint
 * depending on which child is centered. A click goes through UICenterOnChild when one is assigned;
 * otherwise it springs the clipped panel directly. OnEnable and OnDisable subscribe to and
 * unsubscribe from the centerer's onCenter event, so the tint follows whatever gets centered.
 */
using UnityEngine;

public class GoCenterOnChildButton : MonoBehaviour
{
	[SerializeField] private Transform window;
	[SerializeField] private UICenterOnChild center;
	[SerializeField] private UIPanel scrollViewPanel;
	
	private UIButton button;

	private Color normalColor;
	private Color hoverColor;

    private void Awake ()
    {
	    button = GetComponent<UIButton>();
        normalColor = Color.white;
        // Saves the hover color set in the inspector before Selected overwrites it, so it can be
        // restored later.
        hoverColor = button.hover;
    } // end private void

    private void OnEnable ()
	{
		if (center != null)
			center.onCenter += OnCenter;
	} // end private void
	
	private void OnDisable () 
	{
		if (center != null)
			center.onCenter -= OnCenter;
	} // end private void

	private void OnCenter (GameObject go)
	{
        // The flag is inverted: when another object is centered the normal colors apply, and when
        // this window itself is centered the button takes the disabled color.
        Selected(go != window.gameObject);
	} // end private void
	
	private void OnClick ()
	{
		CenterOn (window);
	} // end private void
	
	private void CenterOn (Transform target)
	{
         // An assigned centerer takes priority. If it is assigned but disabled, nothing happens
         // and the panel fallback is not tried.
         if (center != null)
		{
		    if (center.enabled)
                center.CenterOn(window);
		}
		else if (scrollViewPanel != null && scrollViewPanel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView draggablePanel = scrollViewPanel.GetComponent<UIScrollView>();
			// Negating the window's position in panel space gives the panel offset that moves the
			// window to the panel origin. Axes the scroll view cannot move keep their current
			// value, and the spring uses strength 6.
			Vector3 pos = -scrollViewPanel.cachedTransform.InverseTransformPoint(window.position);
			
			if (!draggablePanel.canMoveHorizontally)
				pos.x = scrollViewPanel.cachedTransform.localPosition.x;
			if (!draggablePanel.canMoveVertically)
				pos.y = scrollViewPanel.cachedTransform.localPosition.y;
			
			SpringPanel.Begin(scrollViewPanel.cachedGameObject, pos, 6);
		}
	} // end private void

    private void Selected (bool isSelected)
    {
        if(isSelected)
        {
            button.defaultColor = normalColor;
            button.hover = hoverColor;
            button.ResetDefaultColor();
        }
        else
        {
            button.defaultColor = button.disabledColor;
            button.hover = button.disabledColor;
        }
    } // end public void
} // end public class
