using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static StoreUIManager Open(string button = "StoreButton", bool servers = true)
	{
		Game.Start(servers: servers);
		Game.Tap(button);
		Engine.Run(1f);
		return Game.Get<StoreUIManager>("Store");
	}

	static string Text(string name)
	{
		return Game.Get<UILabel>(name).text;
	}

	[Fact]
	public void StoreListsEachPackWithPriceDiscountCoinIconAndMoney()
	{
		Open();
		Assert.Equal("$0.99", Text("0 Product/Price"));
		Assert.Equal("$10,000", Text("0 Product/GameMoney"));
		Assert.False(Host.Find("0 Product/Discount").activeSelf);
		Assert.Equal("%20", Text("1 Product/Discount"));
		UISprite icon = Game.Get<UISprite>("1 Product/Icon");
		Assert.Equal("Coin2", icon.spriteName);
		Assert.Equal("StoreAtlas", icon.atlas.name);
		Assert.False(Host.Find("LoadingPanel").activeSelf);
	}

	[Fact]
	public void PackWithoutIdOrPriceIsHiddenAndTheGridClosesUp()
	{
		Open();
		Vector3 first = Host.Find("0 Product").transform.localPosition;
		Vector3 second = Host.Find("1 Product").transform.localPosition;
		Host.Find("1 Product").GetComponent<StoreProductNode>().SetCoin(1, new MarketUrun { urunId = "coins_2" });
		Assert.False(Host.Find("1 Product").activeSelf);
		Assert.Equal(second, Host.Find("2 Product").transform.localPosition);
		Host.Find("0 Product").GetComponent<StoreProductNode>().SetCoin(0, null);
		Assert.False(Host.Find("0 Product").activeSelf);
		Assert.Equal(first, Host.Find("2 Product").transform.localPosition);
	}

	[Fact]
	public void FreeOffersShowOnlyForUsableOfferedTypes()
	{
		Game.Start();
		ES2.Save(new List<string> { "free_video" }, Db.frees);
		Game.Tap("StoreButton");
		Engine.Run(1f);
		Assert.False(Host.Find("FreeWatchVideo").activeSelf);
		Assert.True(Host.Find("FreeInviteFriends").activeSelf);
		Assert.Equal("$1,000", Text("FreeInviteFriendsLabel"));
		Assert.False(Host.Find("FreeRateUs").activeSelf);
	}

	[Fact]
	public void NoPacksGoesBackWithTheNoConnectionMessage()
	{
		Open(servers: false);
		Assert.False(Host.Find("Store").activeSelf);
		Assert.True(Host.Find("MainMenu").activeSelf);
		Assert.Equal("no_connection_msg", Text("TopText"));
		Assert.Empty(StoreManager.Instance.products);
	}

	[Fact]
	public void PurchaseEndsInItsMessageAndOnlyAPaidOneAddsTheMoney()
	{
		StoreUIManager store = Open();
		PlayerFinance finance = GameManager.Instance.finance;
		int money = finance.money;
		Assert.Contains(Game.Get<UIButton>("1 Product/Buy"), Game.Field<List<UIButton>>(store, "buttons"));

		Game.Tap("1 Product/Buy");
		Assert.Equal("iab_purchase_cancelled", Text("TopText"));
		Assert.Equal(money, finance.money);

		store.Purchase(string.Empty);
		Assert.Equal("iab_purchase_failed", Text("TopText"));

		BillingStandIn.SetNextPurchased();
		Game.Tap("1 Product/Buy");
		Assert.Equal("operation_succeed", Text("TopTitle"));
		Assert.Equal("iab_purchase_succeed", Text("TopText"));
		Assert.Equal(money + 60000, finance.money);
		Assert.Equal(money + 60000, ES2.Load<PlayerFinance>(Db.playerFinance).money);
		Assert.False(Host.Find("LoadingPanel").activeSelf);
		Assert.True(Game.Get<UIButton>("0 Product/Buy").isEnabled);
	}

	[Fact]
	public void GoToStoreFreeOpensTheStoreAndScrollsToTheFreeOffers()
	{
		Open("StoreFreeButton");
		Engine.Run(2f);
		Assert.True(Host.Find("Store").activeSelf);
		Vector3 free = Host.Find("FreeWatchVideo").transform.localPosition;
		Assert.NotEqual(Vector3.zero, free);
		Assert.True((free + Host.Find("StoreGrid").transform.localPosition).magnitude < 1f);
	}
}
