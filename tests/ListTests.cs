/*
 * Checks the menu's generated lists, each a list object whose first child is a grid that a
 * CreateNodeList fills from a prefab. Listed compares the grid with the data item by item: by node
 * name, by the object each node hands back and by its first child being shown. It also checks that
 * the object named after the list plus "Empty" is hidden, and Empty checks the reverse. Open taps
 * buttons in turn and waits 1.1 s after each, so that a menu button is usable again before the
 * next tap.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class ListTests
{
	static Transform Grid(string list) => Host.Find(list).transform.GetChild(0);

	/// <summary>
	/// One node per item, named "i prefab", giving its item back and showing its child.
	/// </summary>
	static void Listed(string list, IList items)
	{
		Transform grid = Grid(list);
		string prefab = Game.Field<GameObject>(Game.Get<CreateNodeList>(list), "prefab").name;
		Assert.Equal(items.Count, grid.childCount);
		for (int i = 0; i < items.Count; i++)
		{
			Transform node = grid.GetChild(i);
			// A node's name is its index, a space and the prefab's name, so the first node is "0 "
			// plus the prefab name.
			Assert.Equal(i + " " + prefab, node.name);
			Assert.Equal(items[i], node.GetComponent<CreatedListNode>().GetObject());
			Assert.True(node.GetChild(0).gameObject.activeSelf);
		}
		Assert.False(Host.Find(list + "Empty").activeSelf);
	}

	static void Empty(string list)
	{
		Assert.Equal(0, Grid(list).childCount);
		Assert.True(Host.Find(list + "Empty").activeSelf);
	}

	static void Open(params string[] buttons)
	{
		foreach (string button in buttons)
		{
			Game.Tap(button);
			Engine.Run(1.1f);
		}
	}

	[Fact]
	public void SettingsListsShowTheirItems()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		// The cached season id points the season's lists at the first season.
		GameManager.cachedSeasonId = gm.seasons[0].id;
		// With no mode selected, as a menu button of the tracks window would open it.
		MenuManager.Instance.OnMenuButtonClicked(Game.Get<MenuTree>("Tracks").window, null);
		Listed("TrackList", gm.tracks);
		Open("Back", "CareerButton");
		Listed("SeasonList", gm.seasons);
		Listed("EventList", gm.seasons[0].events);
		Open("Back", "LeaderboardsButton");
		Listed("LeaderboardTrackList", gm.tracks);
		Open("Back", "ProfileButton");
		Listed("CountryList", Strings.countryList);
		Listed("GenderList", Strings.genderList);
		Open("Back", "PlayButton");
		Listed("ModeList", gm.modes);
		Open("AsphaltButton");
		// Opened from a mode, the track list holds that mode's tracks in order, not the full track
		// list.
		Listed("TrackList", gm.modes.First(m => m.modeName == "Asphalt").trackInfos.Select(t => t.trackObj.m_track).ToArray());
	}

	[Fact]
	public void PlayerDataListsShowTheirItemsOrTheEmptyMessage()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		Open("CareerButton");
		// Opened before any player data is added, the event list is empty and shows its message.
		Empty("EventList");
		gm.friends.Add(new ServiceUserProfile { id = "f1", name = "Friend" });
		gm.achievements.Add(new Achievement { title = "First Race" });
		// Challenges are kept by id, and the list follows the dictionary's values.
		gm.challengerGames.Add("c1", new ChallengerGame());
		Open("Back", "FriendsButton");
		Listed("FriendList", gm.friends);
		Open("Back", "AchievementsButton");
		Listed("AchievementList", gm.achievements);
		Open("Back", "ChallengesButton");
		Listed("MyChallengeList", gm.challengerGames.Values.ToArray());
		Empty("ReceivedChallengeList");
	}

	[Fact]
	public void LeaderboardUsersAreListedWhenTheyArriveWithinEightSeconds()
	{
		Game.Start();
		Open("LeaderboardsButton");
		Engine.Run(6f);
		// Six seconds in, no users have arrived and the grid is empty; a user added now shows on
		// the next frame.
		Assert.Equal(0, Grid("LeaderboardUserList").childCount);
		GameManager.Instance.leaderboardUsers.Add(new ServiceUserProfile { id = "u1" });
		Engine.Frame();
		Listed("LeaderboardUserList", GameManager.Instance.leaderboardUsers);

		Game.Start();
		Open("LeaderboardsButton");
		// After eight seconds the list no longer picks up users, so one added now is still not
		// shown a second later.
		Engine.Run(8f);
		GameManager.Instance.leaderboardUsers.Add(new ServiceUserProfile { id = "u1" });
		Engine.Run(1f);
		Assert.Equal(0, Grid("LeaderboardUserList").childCount);
	}

	[Fact]
	public void StoreListsShowTheFetchedProductsAndGames_ReCreateRebuildsOnEachOpenOtherListsAreRebound()
	{
		Game.Start();
		Open("StoreButton", "Back", "FriendsButton");
		Assert.NotEmpty(StoreManager.Instance.products);
		Listed("ProductList", StoreManager.Instance.products);
		Listed("NewGameList", StoreManager.Instance.newGames);
		Transform product = Grid("ProductList").GetChild(0);
		Transform game = Grid("NewGameList").GetChild(0);
		// Leaving the window clears the product grid.
		Open("Back");
		Assert.Equal(0, Grid("ProductList").childCount);
		Open("FriendsButton");
		// Reopening builds new product nodes but keeps the same game nodes, bound again to their
		// data.
		Assert.NotSame(product, Grid("ProductList").GetChild(0));
		Assert.Same(game, Grid("NewGameList").GetChild(0));
		Listed("ProductList", StoreManager.Instance.products);
		Listed("NewGameList", StoreManager.Instance.newGames);

		// Built again with no disable between, each item has one node.
		CreateNodeList games = Game.Get<CreateNodeList>("NewGameList");
		games.CreateNodes();
		Assert.Equal(StoreManager.Instance.newGames.Count, games.createdNodes.Count);
	}
}
