/*
 * Runs the menu manager through its windows and checks which panels are active, the window
 * history, the title and the background scale. History is the static menuHistory list, whose first
 * entry is the main screen, so its count is the number of open levels. Title reads the title
 * label's localization key, not translated text, and Bg reads the base background's x scale.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static List<MenuWindow> History => GameManager.menuHistory;

	static bool On(string name) => Host.Find(name).activeInHierarchy;

	static string Title => Game.Get<UILocalize>("Title").key;

	static float Bg => Host.Find("BaseBg").transform.localScale.x;

	static MenuWindow Window(string panel) => Game.Get<MenuTree>(panel).window;

	[Fact]
	public void MainScreenShowsOnStart()
	{
		Game.Start();
		// At start, only the main screen is in the history and Back is hidden.
		Assert.Single(History);
		Assert.True(On("MainMenu") && On("MainHeader"));
		Assert.False(On("Back"));
	}

	[Fact]
	public void IntroShowsOverTheMainScreenBeforeTheFirstRace()
	{
		Game.Start();
		// Nothing calls it: as Start would, with the history of a new scene.
		History.Clear();
		MenuManager.Instance.ShowMainScreen(false);
		// With an empty history and no race yet, the intro opens over the main screen as a second
		// entry, with Back shown.
		Assert.True(On("Intro") && On("Back"));
		Assert.False(On("MainMenu"));
		Assert.Equal(2, History.Count);
		// The garage over the intro is a window of its own: back closes it to the intro.
		MenuManager.Instance.GoToGarage();
		Assert.True(On("Garage") && On("GarageObj"));
		Assert.Equal(3, History.Count);
		Game.Tap("Back");
		Assert.True(On("Intro"));
		Assert.False(On("Garage") || On("GarageObj"));
		Assert.Equal(2, History.Count);
		Game.Tap("Back");
		Assert.True(On("MainMenu"));
		Assert.False(On("Intro") || On("Back"));
		Assert.Single(History);

		// Once a race has been run, the same call goes straight to the main menu.
		GameManager.isRaced = true;
		MenuManager.Instance.ShowMainScreen(false);
		Assert.True(On("MainMenu"));
		Assert.False(On("Intro"));
	}

	[Fact]
	public void MenuButtonOpensItsWindowAndBackReturns()
	{
		Game.Start();
		Game.Tap("PlayButton");
		Assert.True(On("Modes") && On("Back"));
		Assert.False(On("MainMenu") || On("MainHeader"));
		// The tapped button pushes its window onto the history, sets the title key and disables
		// itself.
		Assert.Same(Window("Modes"), History[^1]);
		Assert.Equal("SELECT MODE", Title);
		Assert.False(Game.Get<UIButton>("PlayButton").isEnabled);
		Engine.Run(1.1f);
		// After 1.1 s the background has scaled to 1.15 with two entries, and later to 1.3 with
		// three.
		Assert.Equal(1.15f, Bg, 3);
		Game.Tap("AsphaltButton");
		Engine.Run(1.1f);
		Assert.Equal(1.3f, Bg, 3);
		Assert.Equal(3, History.Count);

		// Each Back pops one window and brings the scale back to 1.15. At the main screen, Back
		// hides and Play is enabled again.
		Game.Tap("Back");
		Engine.Run(0.5f);
		Assert.True(On("Modes"));
		Assert.False(On("Tracks"));
		Assert.Equal(2, History.Count);
		Assert.Equal(1.15f, Bg, 3);
		Game.Tap("Back");
		Assert.True(On("MainMenu"));
		Assert.False(On("Back") || On("Modes"));
		Assert.Single(History);
		Assert.True(Game.Get<UIButton>("PlayButton").isEnabled);
	}

	[Fact]
	public void ButtonWithNothingToOpenOnlyWaitsAndUnlocks()
	{
		Game.Start();
		// A button with no window still locks itself for about a second and leaves the history
		// alone.
		Game.Tap("NothingButton");
		Assert.False(Game.Get<UIButton>("NothingButton").isEnabled);
		Assert.True(On("MainMenu"));
		Assert.Single(History);
		Engine.Run(1.1f);
		Assert.True(Game.Get<UIButton>("NothingButton").isEnabled);
	}

	[Fact]
	public void PopupClosesToTheMainScreen()
	{
		Game.Start();
		Game.Tap("OptionsButton");
		Assert.True(On("Options"));
		// A popup adds no history entry and shows no Back. GoBack(true) closes it to the main
		// screen and restores that screen's title.
		Assert.False(On("Back"));
		Assert.Equal("OPTIONS", Title);
		MenuManager.Instance.GoBack(true);
		Assert.True(On("MainMenu"));
		Assert.False(On("Options"));
		Assert.Single(History);
		Assert.Equal("Main Menu", Title);

		// The Options button is still locked from its first tap, so the second opening waits 1.1
		// s; the popup's close button returns to the main screen the same way.
		Engine.Run(1.1f);
		Game.Tap("OptionsButton");
		Game.Tap("ClosePopup");
		Assert.True(On("MainMenu"));
		Assert.False(On("Options"));
	}

	[Fact]
	public void GarageOpensItsObjectsAndBackRestoresThem()
	{
		Game.Start();
		foreach (string button in new[] { "PlayButton", "AsphaltButton", "TracksGarageButton" })
			Game.Tap(button);
		Assert.True(On("Garage") && On("GarageObj") && On("Back"));
		// The garage hides the base background and the tracks window under it, and Back turns both
		// on again.
		Assert.False(On("BaseBg") || On("Tracks"));
		Assert.Equal("GARAGE", History[^1].titleLocalizeKey);
		Game.Tap("Back");
		Assert.True(On("BaseBg") && On("Tracks"));
		Assert.False(On("Garage") || On("GarageObj"));
	}

	[Fact]
	public void ChallengesOpenThroughTheChallengeModeButton()
	{
		Game.Start();
		Game.Tap("ChallengesButton");
		Assert.True(On("Challenges"));
		Assert.Same(Window("Challenges"), History[^1]);
		// The challenges window opens with no mode core set.
		Assert.Null(GameManager.Instance.currentModeCore);
	}

	[Fact]
	public void SyncWindowShowsTheRemoteProgress()
	{
		Game.Start();
		Assert.False(On("Sync"));
		SyncDisplayData data = new SyncDisplayData();
		MenuManager.Instance.ShowSyncProgressWindow(data);
		Assert.True(On("Sync"));
		// The window keeps the very data object it was handed.
		Assert.Same(data, MenuManager.Instance.syncRemoteProgress);
	}

	[Fact]
	public void TopMessageShowsItsKeysUntilHidden()
	{
		Game.Start();
		TopMsgUI.Instance.Message(TopMsgType.Info, "title_key", "msg_key", "5");
		Assert.True(On("TopMsgPanel"));
		Assert.Equal("title_key", Game.Get<UILabel>("TopTitle").text);
		// The message key and its argument are joined with a space; a call with no argument shows
		// the key alone.
		Assert.Equal("msg_key 5", Game.Get<UILabel>("TopText").text);
		TopMsgUI.Instance.Message(TopMsgType.Error, "t", "m");
		Assert.Equal("m", Game.Get<UILabel>("TopText").text);
		TopMsgUI.Instance.Hide();
		Assert.False(On("TopMsgPanel"));
		TopMsgUI.Instance.Message(TopMsgType.Info, "t", "m");
		// A tap on a menu button hides any top message.
		Game.Tap("PlayButton");
		Assert.False(On("TopMsgPanel"));
	}
}
