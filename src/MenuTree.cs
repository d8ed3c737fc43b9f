using System;
using UnityEngine;

/// <summary>
/// What opening a menu window does: the tree to open, objects to show and hide, its header and
/// title, and whether it is a popup (popupClose: closing it returns to the main screen).
/// </summary>
[Serializable]
public class MenuWindow
{
	public MenuTree menuTree;
	public GameObject[] objsToActive;
	public GameObject[] objsToDeactive;
	public bool isPopup;
	public bool popupClose;
	public GameObject header;
	public string titleLocalizeKey;
} // end public class

/// <summary>
/// A menu panel. Its window describes the panel itself, with menuTree pointing back at it.
/// </summary>
public class MenuTree : MonoBehaviour
{
	public MenuWindow window = new MenuWindow();

	/// <summary>
	/// Shows the panel and puts its title up.
	/// </summary>
	public void Open (bool fromHistory, MenuNode lastNode)
	{
		gameObject.SetActive (true);
		MenuManager.Instance.SetMenuTitle (window.titleLocalizeKey);
	} // end public void

	public void Close (bool removeFromHistory, MenuNode lastNode)
	{
		gameObject.SetActive (false);
	} // end public void
} // end public class
