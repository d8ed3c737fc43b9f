/*
 * Checks the menu's message button and the popups it opens: server messages, rating, free coins,
 * the promoted game and invites. MesajButon fetches server messages once per session and keeps
 * that state in a private static flag, which the first test sets back by reflection to start a new
 * session. Seen message ids are saved to Db.mesajlar and are not counted again. Reenable hides and
 * shows an object, then runs a frame, so its enable handler runs again as when the menu returns to
 * it. Every popup works through the shared PopUpTitle, PopUpText and Yes objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MessageTests
{
	static bool Shown(string name)
	{
		return Host.Find(name).activeInHierarchy;
	}

	static string Text(string name)
	{
		return Game.Get<UILabel>(name).text;
	}

	/// <summary>
	/// The object is hidden and shown again, as when the menu comes back to it.
	/// </summary>
	static void Reenable(string name)
	{
		Host.Find(name).SetActive(false);
		Host.Find(name).SetActive(true);
		Engine.Frame();
	}

	/// <summary>
	/// The menu once the message fetch has come back.
	/// </summary>
	static GameManager Start()
	{
		Game.Start();
		Engine.Frame();
		return GameManager.Instance;
	}

	static int MessageRequests()
	{
		lock (GameServers.requests)
			return GameServers.requests.Count(r => r.Contains("server_msg"));
	}

	[Fact]
	public void MessagesAreFetchedOnceShownOneATapAndYesPays()
	{
		int requests = MessageRequests();
		Start();
		// Start makes one fetch, and two unseen messages come back.
		Assert.Equal(requests + 1, MessageRequests());
		Assert.Equal("2", Text("MessageCountLabel"));

		Game.Tap("MesajButon");
		Assert.Equal("New cars", Text("PopUpTitle"));
		Assert.Equal("Open", Text("YesLabel"));
		// Opening a message counts it down and saves its id as seen.
		Assert.Equal("1", Text("MessageCountLabel"));
		Assert.Equal(new List<string> { "msg1" }, ES2.LoadList<string>(Db.mesajlar));
		int money = GameManager.Instance.finance.money;
		Game.Tap("Yes");
		Assert.Equal(new[] { "http://games.example/news" }, Application.openedUrls);
		// The reward is not paid on the tap; 1.1 s later the money has risen by 500.
		Assert.Equal(money, GameManager.Instance.finance.money);
		Engine.Run(1.1f);
		Assert.Equal(money + 500, GameManager.Instance.finance.money);

		// Later in the session no new fetch: the server's messages stay, less the one seen.
		Reenable("MesajButon");
		// Re-enabled in the same session, the button makes no request and still counts the one
		// unseen message.
		Assert.Equal(requests + 1, MessageRequests());
		Assert.Equal("1", Text("MessageCountLabel"));
		Assert.True(Shown("MessageCount"));

		// A new session fetches again and drops the message already seen.
		typeof(MesajButon).GetField("sunucuyaBakalimMi", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
		Reenable("MesajButon");
		// After the new fetch, the seen message is dropped, so the last one opens with no Yes
		// button and the count hides.
		Assert.Equal("1", Text("MessageCountLabel"));
		Game.Tap("MesajButon");
		Assert.Equal("Thanks for playing.", Text("PopUpText"));
		Assert.True(Shown("PopUpPanel"));
		Assert.False(Shown("Yes"));
		Assert.False(Shown("MessageCount"));
	}

	[Fact]
	public void RateUsAfterThreeRacesOnceADay()
	{
		GameManager gm = Start();
		// Both messages are saved as seen, so only the rate prompt is left to count.
		ES2.Save(new List<string> { "msg1", "msg2" }, Db.mesajlar);
		gm.statics.totalPlayed = 3;
		ES2.Save(gm.statics, Db.playerStatistics);
		Reenable("MesajButon");
		Assert.Equal("1", Text("MessageCountLabel"));
		Game.Tap("MesajButon");
		Assert.Equal("rate_us_title", Text("PopUpTitle"));
		Assert.Equal("Rate Us", Text("YesLabel"));
		int money = gm.finance.money;
		Game.Tap("Yes");
		Engine.Run(1.1f);
		Assert.Equal(money + gm.rateMoney, gm.finance.money);
		Assert.Equal(new[] { "market://details?id=com.example.racinggame" }, Application.openedUrls);
		// Yes pays rateMoney after 1.1 s, opens the store page and pushes the next prompt more
		// than 29 days ahead.
		Assert.True(ES2.Load<long>(Db.rateTime) > Custom.UtcTimestampNow() + 29 * 86400);
		Reenable("MesajButon");
		Assert.False(Shown("MessageCount"));

		// Asked again a day after "not now".
		ES2.Save(Custom.UtcTimestampNow() - 86400, Db.rateTime);
		Reenable("MesajButon");
		Game.Tap("MesajButon");
		Game.Tap("No");
		// No stores the current time, so the prompt waits again and the count hides.
		Assert.True(ES2.Load<long>(Db.rateTime) > Custom.UtcTimestampNow() - 10);
		Reenable("MesajButon");
		Assert.False(Shown("MessageCount"));
	}

	[Fact]
	public void FreeCoinsOfferForFewCoinsAndInvitesOnceAnHour()
	{
		GameManager gm = Start();
		ES2.Save(new List<string> { "msg1", "msg2" }, Db.mesajlar);
		Reenable("MesajButon");
		// With the messages seen and no other offer due, the count hides.
		Assert.False(Shown("MessageCount"));

		// At 1000 coins the need-coins popup comes up; Yes opens the store and saves the time of
		// the offer in Db.bedava.
		gm.finance.money = 1000;
		Reenable("MesajButon");
		Game.Tap("MesajButon");
		Assert.Equal("need_coins_popup_title", Text("PopUpTitle"));
		Game.Tap("Yes");
		Assert.True(Shown("Store"));
		Assert.True(ES2.Exists(Db.bedava));
		Game.Tap("Back");
		Assert.True(Shown("MesajButon"));
		Assert.False(Shown("MessageCount"));

		// An hour after the offer, the prompt stays away while invites have been sent and counts
		// one again once there are none.
		ES2.Save(Custom.UtcTimestampNow() - 3600, Db.bedava);
		gm.invites.AddRange(new[] { "a", "b" });
		Reenable("MesajButon");
		Assert.False(Shown("MessageCount"));
		gm.invites.Clear();
		Reenable("MesajButon");
		Assert.Equal("1", Text("MessageCountLabel"));
	}

	[Fact]
	public void OurGameShowsItsIconAndItsBannerWithinTheLimits()
	{
		Game.Start();
		Engine.Run(2.5f);
		Assert.False(Shown("MesajButon"));
		Assert.True(Shown("OyunlarimizButon"));
		// A failed download would give the 8x8 "?" image.
		Assert.Equal(4, Game.Get<UITexture>("OyunlarimizButon").mainTexture.width);
		Assert.True(Shown("Banner"));
		Assert.Equal(8, Game.Get<UITexture>("Banner").mainTexture.width);
		// A banner shown by itself counts one show.
		Assert.Equal(1, ES2.Load<int>(Db.oyunlarimizGosterim));

		// Within the interval only a tap opens it.
		Host.Find("Banner").SetActive(false);
		// Re-enabled within the interval, the banner stays hidden; a tap shows it and counts a
		// second show.
		Reenable("OyunlarimizButon");
		Assert.False(Shown("Banner"));
		Game.Tap("OyunlarimizButon");
		Assert.True(Shown("Banner"));
		Assert.Equal(2, ES2.Load<int>(Db.oyunlarimizGosterim));

		// Past the interval it shows by itself until max_gosterim.
		ES2.Save(Custom.UtcTimestampNow() - 120, Db.oyunlarimiz);
		ES2.Save(3, Db.oyunlarimizGosterim);
		Host.Find("Banner").SetActive(false);
		// With 3 shows saved the banner stays hidden; with 2 it shows again.
		Reenable("OyunlarimizButon");
		Assert.False(Shown("Banner"));
		ES2.Save(2, Db.oyunlarimizGosterim);
		Reenable("OyunlarimizButon");
		Assert.True(Shown("Banner"));
	}

	/// <summary>
	/// The menu once our games have come back, as the server answers them here.
	/// </summary>
	static void StartWithGames(string answer)
	{
		// The answer is removed in finally, so later tests get the default answer even when the
		// start throws.
		GameServers.answers["oyunlarimiz"] = answer;
		try
		{
			Game.Start();
			Engine.Run(2.5f);
		}
		finally
		{
			GameServers.answers.Remove("oyunlarimiz");
		}
	}

	[Fact]
	public void WithNoGameTheMessageButtonStays()
	{
		// An empty game list leaves the message button in place and shows neither the game button
		// nor the banner.
		StartWithGames("{\"oyunlar\": []}");
		Assert.True(Shown("MesajButon"));
		Assert.False(Shown("OyunlarimizButon"));
		Assert.False(Shown("Banner"));
	}

	[Fact]
	public void OnTheNextMenuLoadTheGameButtonShowsWithNoShowCountSaved()
	{
		// Not shown by itself, so no show is counted.
		StartWithGames("{\"oyunlar\": [{\"market_url\": \"market://details?id=com.example.driftline\", \"icon_url\": \"http://games.example/img/icon.png\"}], \"otomatik_goster\": false}");
		Assert.True(Shown("OyunlarimizButon"));
		Assert.False(ES2.Exists(Db.oyunlarimizGosterim));
		// After the menu scene is reloaded, the game button still shows and the message button is
		// still hidden.
		UnityEngine.SceneManagement.SceneManager.LoadScene(Host.menuScene);
		Engine.Frame();
		Assert.True(Shown("OyunlarimizButon"));
		Assert.False(Shown("MesajButon"));
	}

	[Fact]
	public void InviteAsksWithTheRewardAndYesSendsAndRecords()
	{
		Game.Start();
		Game.Tap("InviteButton");
		// The popup text is the key followed by the reward formatted by Custom.ToCurrency.
		Assert.Equal("invite_friend_popup_msg " + Custom.ToCurrency(GameManager.Instance.coinsPerInvite), Text("PopUpText"));
		Game.Tap("Yes");
		// Yes sends one invite and records it both in the live list and in Db.davetler.
		Assert.Single(Firebase.Invites.FirebaseInvites.sent);
		Assert.Single(GameManager.Instance.invites);
		Assert.Equal(GameManager.Instance.invites, ES2.LoadList<string>(Db.davetler));
	}
}
