using System;
using UnityEngine;

/// <summary>
/// Data of the remote progress shown in the sync window.
/// </summary>
[Serializable]
public class SyncDisplayData
{
} // end public class

/// <summary>
/// Base of the menu manager: holds the menu's panels and headers as set in the scene, the title,
/// the back button and the sync window.
/// </summary>
public class MenuUIManager : MonoBehaviour
{
	[SerializeField] protected GameObject mainMenuPanel;
	[SerializeField] protected GameObject mainHeader;
	[SerializeField] protected GameObject header;
	[SerializeField] protected GameObject intro;
	[SerializeField] protected GameObject storePanel;
	[SerializeField] protected GameObject garagePanel;
	[SerializeField] protected GameObject garageObj;
	[SerializeField] protected GameObject baseBg;
	[SerializeField] protected GameObject backButton;
	[SerializeField] protected GameObject syncWindow;

	public Cubemap cubemap;

	// Every menu tree of the scene, closed ones too.
	private MenuTree[] menuTrees = new MenuTree[0];

	/// <summary>
	/// Collects the scene's menu trees and starts with no back button and no sync window.
	/// </summary>
	protected void InitUI ()
	{
		menuTrees = GetComponentsInChildren<MenuTree> (true);
		ShowBackButton (false);
		syncWindow.SetActive (false);
	} // end protected void

	public void SetMenuTitle (string key)
	{
		if (Delegates.OnMenuTitleChanged != null)
			Delegates.OnMenuTitleChanged (key);
	} // end public void

	public void ShowBackButton (bool show)
	{
		backButton.SetActive (show);
	} // end public void

	public void ShowSyncWindow ()
	{
		syncWindow.SetActive (true);
	} // end public void

	/// <summary>
	/// After a scene reload the history still points at the old scene's trees. Each window whose
	/// tree is gone is replaced by the window of this scene's tree with the same title key.
	/// </summary>
	protected void FindHistoryMenuTree ()
	{
		for (int i = 0; i < GameManager.menuHistory.Count; i++)
		{
			MenuWindow window = GameManager.menuHistory[i];
			if (window.menuTree != null || ReferenceEquals (window.menuTree, null))
				continue;
			foreach (MenuTree tree in menuTrees)
			{
				if (tree.window != null && tree.window.titleLocalizeKey == window.titleLocalizeKey)
				{
					GameManager.menuHistory[i] = tree.window;
					break;
				} // end if
			} // end foreach
		} // end for
	} // end protected void
} // end public class
