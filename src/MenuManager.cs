/*
 * Drives main-scene menu navigation on top of MenuUIManager. Buttons call OnMenuButtonClicked,
 * which closes the current window through GoBack and then opens the next one through
 * OpenMenuWindow. Both methods treat GameManager.menuHistory as a stack whose last entry is the
 * visible window. GoBack with removeFromHistory pops that entry and reopens the one below it.
 * Window changes also scale the background through AnimateBg or ResetBg, and lastBgScale carries
 * the current scale from one call to the next.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// main menu UI manager in main scene, menu hiearchy is inited via MenuUIManager
/// </summary>
internal class MenuManager : MenuUIManager
{
	public static MenuManager Instance = null;

	/// <summary>
	/// Node last pressed; it is passed to the tree's Open and Close, and it is cleared when the
	/// history empties.
	/// </summary>
	private MenuNode lastClickedNode;
	public bool syncProfileButtonClicked;
	public bool recoverProfileButtonClicked;
	public SyncDisplayData syncRemoteProgress = new SyncDisplayData();

	private Vector3 lastBgScale = Vector3.one;
	private Vector3 toBgScale = Vector3.one;

	/// <summary>
	/// Static, so the screen resolution is set only on the first Awake in the process, not on each
	/// later scene load.
	/// </summary>
	static bool resolutionSetted;
	/// <summary>
	/// Set when a window without a tree opens, so the next AnimateBg keeps the current scale
	/// instead of stepping it.
	/// </summary>
	bool forceBgAnimateFwd;


    void Awake()
    {
		InitUI();
        Time.timeScale = 1;
        Instance = this;
        if (!resolutionSetted)
        {
            GameManager.Instance.SetScreenResolution();
            resolutionSetted = true;
		}

		GameManager.Instance.Reset();
    }

    void Start()
    {
		ShowMainScreen();



	}


	void ShowLatestScreen()
	{
		// A null or empty history leaves nothing to restore, so the main screen is built fresh.
		if (GameManager.menuHistory == null || GameManager.menuHistory.Count == 0)
		{
			ShowMainScreen();
		}
		else
		{
			FindHistoryMenuTree();
			OpenMenuWindow(GameManager.menuHistory[GameManager.menuHistory.Count - 1], true);
		}
	}


	#region CUSTOM MENU FUNCTIONS

	void ShowHideMenuObjs(GameObject[] objs, bool show)
	{
		if (objs != null && objs.Length > 0)
		{
			for (int i = 0; i < objs.Length; i++)
			{
				if (objs[i] != null)
					objs[i].SetActive(show);
			}
		}
	}



	void OpenMenuWindow(MenuWindow _window, bool fromHistory = false)
	{
		// A window with neither a menu tree nor objects to show has nothing to display, so the
		// main screen opens instead.
		if (_window.menuTree == null)
		{
			if (_window.objsToActive == null || _window.objsToActive.Length == 0)
			{
				ShowMainScreen();
				return;
			}
		}

		if (_window.isPopup)
			SetMenuTitle(_window.titleLocalizeKey);

		if (_window.menuTree != null)
		{
			_window.menuTree.Open(fromHistory, lastClickedNode);
			AnimateBg(fromHistory); //animate bg
			if (_window.header != null)
			{
				header.SetActive(true);
				_window.header.SetActive(true);
			}
		}
		else
		{
			forceBgAnimateFwd = true;
			ResetBg();
		}


		// With an empty history the comparison runs against a new empty window, so any window that
		// has a tree gets recorded.
		MenuWindow lastWindow = new MenuWindow();
		if (GameManager.menuHistory.Count > 0)
			lastWindow = GameManager.menuHistory[GameManager.menuHistory.Count - 1];

		// Windows are compared by menu tree, so reopening the current tree adds no history entry;
		// a window without a tree is the same one only as the same window.
		if (lastWindow.menuTree != _window.menuTree || (_window.menuTree == null && lastWindow != _window))
			GameManager.menuHistory.Add(_window);

		// Back is offered only for non-popup windows that have at least one earlier entry below
		// them.
		ShowBackButton(!_window.isPopup && GameManager.menuHistory.Count > 1);


		ShowHideMenuObjs(_window.objsToDeactive, false);
		ShowHideMenuObjs(_window.objsToActive, true);

	}


	public void OnMenuButtonClicked(MenuWindow _window, MenuNode _node)
	{
		// Any exception from analytics logging is swallowed, so navigation still goes ahead.
		try
		{
		FirebaseManager.Instance.LogScreen(_window.titleLocalizeKey);

	}
		catch
		{
}

		lastClickedNode = _node;
		// Closes the current window without popping it, so the new window stacks on top of it in
		// the history.
		GoBack();
		OpenMenuWindow(_window);
	}


	public void GoBack(bool removeFromHistory = false)
	{
		TopMsgUI.Instance.Hide();
		if (GameManager.menuHistory == null || GameManager.menuHistory.Count == 0)
			return;

		MenuWindow lastHistoryWindow = GameManager.menuHistory[GameManager.menuHistory.Count - 1];

		// A tree-less entry with a non-null but empty activation list is left as it is, and
		// nothing is closed.
		if (lastHistoryWindow.menuTree == null && lastHistoryWindow.objsToActive != null && lastHistoryWindow.objsToActive.Length == 0)
			return;

		if (lastHistoryWindow.menuTree != null && lastHistoryWindow.menuTree.gameObject.activeSelf)
			lastHistoryWindow.menuTree.Close(removeFromHistory, lastClickedNode);
		if (lastHistoryWindow.header != null)
		{
			lastHistoryWindow.header.SetActive(false);
			header.SetActive(false);
		}

		// Reverses the toggling done in OpenMenuWindow: hidden objects reappear and shown ones are
		// hidden.
		ShowHideMenuObjs(lastHistoryWindow.objsToDeactive, true);
		ShowHideMenuObjs(lastHistoryWindow.objsToActive, false);

		if (removeFromHistory)
		{
			GameManager.menuHistory.RemoveAt(GameManager.menuHistory.Count - 1);
			// A closing popup flagged popupClose wipes the whole history and returns to the main
			// screen rather than to the previous window.
			if (lastHistoryWindow.isPopup && lastHistoryWindow.popupClose)
			{
				GameManager.menuHistory = new List<MenuWindow>();
				ShowMainScreen();
			}
			else
			{
				if (GameManager.menuHistory.Count > 0)
				{
					MenuWindow _window = GameManager.menuHistory[GameManager.menuHistory.Count - 1];
					OpenMenuWindow(_window, true);
				}
				else
				{
					lastClickedNode = null;
					ShowBackButton(false);
				}
			}
		}
	}


	public void ShowMainScreen(bool direct = true)
	{
		MenuWindow _window = new MenuWindow();
		_window.menuTree = mainMenuPanel.GetComponent<MenuTree>();
		_window.isPopup = false;
		_window.header = mainHeader;
		_window.titleLocalizeKey = "Main Menu";
		if (!direct)
		{
			// Before a race, the main window is pushed first, so backing out of the intro lands on
			// the main menu.
			if (!GameManager.isRaced)
			{
				GameManager.menuHistory.Add(_window);

				MenuWindow introWindow = new MenuWindow();
				introWindow.objsToActive = new GameObject[] { intro };
				introWindow.objsToDeactive = new GameObject[] { mainMenuPanel };
				introWindow.isPopup = false;
				introWindow.titleLocalizeKey = "intro";
				OnMenuButtonClicked(introWindow, null);
				ResetBg();
				lastBgScale = Vector3.one;

				return;
			}
		}

		OnMenuButtonClicked(_window, null);
		ResetBg();
		lastBgScale = Vector3.one;
	}
	#endregion


	#region SPECIFIC MENU FUNCTIONS

	public void GoToStoreFree()
	{
		OnMenuButtonClicked(storePanel.GetComponent<MenuTree>().window, null);
		storePanel.GetComponent<StoreUIManager>().GoToFrees();
	}


	public void GoToGarage()
	{
		MenuWindow window = new MenuWindow();
		window.objsToActive = new GameObject[] { garagePanel, garageObj };
		window.objsToDeactive = new GameObject[] { baseBg };
		window.isPopup = false;
		window.titleLocalizeKey = "GARAGE";
		OnMenuButtonClicked(window, null);
	}


	public void GoToChallenges()
	{
		SelectGameModeButton[] gameModeButtons = FindObjectsOfType<SelectGameModeButton>();
		if (gameModeButtons != null && gameModeButtons.Length > 0)
		{
			foreach (SelectGameModeButton btn in gameModeButtons)
			{
				if (btn.mode == "Challenge")
				{
					btn.OnClick();
				}
			}
		}
	}


	public void ShowSyncProgressWindow(SyncDisplayData remoteData)
	{
		syncRemoteProgress = remoteData;
		ShowSyncWindow();
	}

	void AnimateBg(bool removeFromHistory)
	{
		// Opening from history steps the scale back; a fresh open steps it forward.
		bool fwd = !removeFromHistory;

		if (forceBgAnimateFwd)
		{
			forceBgAnimateFwd = false;
			toBgScale = lastBgScale;
		}
		else if (fwd)
		{
			toBgScale = new Vector3(lastBgScale.x + 0.15f, lastBgScale.y + 0.15f, lastBgScale.z + 0.15f);

		}
		else
		{
			toBgScale = new Vector3(lastBgScale.x - 0.15f, lastBgScale.y - 0.15f, lastBgScale.z - 0.15f);
		}

		// All three axes take the clamped x component, which keeps the scale uniform within 1 to
		// 1.3. Example: starting from 1, two forward steps give 1.15 and then 1.3. A third step
		// gives 1.45, which is clamped to 1.3, and one back step then gives 1.15.
		toBgScale = new Vector3(Mathf.Clamp(toBgScale.x, 1f, 1.3f), Mathf.Clamp(toBgScale.x, 1f, 1.3f), Mathf.Clamp(toBgScale.x, 1f, 1.3f));


		lastBgScale = toBgScale;


		TweenScale.Begin(baseBg, 0.4f, toBgScale);
	}


	/// <summary>
	/// Tweens to scale 1 but leaves lastBgScale unchanged; callers that need the scale chain
	/// restarted set it to one themselves.
	/// </summary>
	void ResetBg()
	{
		toBgScale = Vector3.one;
		TweenScale.Begin(baseBg, 0.4f, toBgScale);
	}
}
#endregion
