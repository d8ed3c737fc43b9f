using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Opens its window through the menu manager and locks itself while the transition runs.
/// </summary>
[RequireComponent (typeof (UIButton))]
public class MenuButton : MonoBehaviour, IMenuButton
{
    public WindowUI windowUI;
	[HideInInspector]
	public MenuNode node;

	private UIButton nguiButton; // UIButton - NGUI
	[HideInInspector]
	public MenuWindow window = new MenuWindow();

	public virtual void Awake ()
	{
		if (windowUI != null)
		  window = windowUI.window;

		nguiButton = GetComponent<UIButton>();
		if (nguiButton == null)
			nguiButton = GetComponentInChildren<UIButton>();
		
		// The node is searched for on itself, then children, then parents.
		node = GetComponent<MenuNode> ();
		if (node == null)
			node = GetComponentInChildren<MenuNode>();
		if (node == null)
			node = GetComponentInParent<MenuNode>();
	} // end public virtual void

	public virtual void OnEnable ()
	{
		SetInteractible (true);
	} // end public virtual void

	public virtual void OnClick ()
	{
		StartCoroutine (Clicked ());
	} // end public virtual void

	protected void SetInteractible (bool interactible)
	{
        nguiButton.isEnabled = interactible;
	} // end protected void

	protected IEnumerator Clicked ()
	{
		// Disabled at once so repeated taps cannot start a second transition.
		SetInteractible (false);
        if (node != null)
		{
			TweenScale.Begin (gameObject, 0.2f, new Vector3 (0.95f, 0.95f, 0.95f));
			yield return Yielders.Get (0.3f);
		} // end if

		// With nothing to open the button only waits, then unlocks.
		if (window.menuTree == null && window.objsToActive == null)
        {
            yield return Yielders.Get (1f);
			SetInteractible (true);
			yield break;
		} // end if
        
        MenuManager.Instance.OnMenuButtonClicked (window, node);
        // Unlocks one second after the click so a new click cannot overlap the menu change.
        yield return Yielders.Get(1f);
        SetInteractible(true);
    } // end protected IEnumerator

    // Set method for properties of "MenuWindow window" and "MenuNode node"
    public void SetProperties (MenuWindow _window, MenuNode _node)
	{
		window = _window;
		node = _node;
	} // end public void
} // end public class
