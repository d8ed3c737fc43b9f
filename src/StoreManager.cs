using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Prime31;

public class Enums
{
	public enum VarlikGrup
	{
		OyunParasi,
	}
} // end public class

public enum PurchaseState
{
	Purchased,
	Failed,
	Cancelled,
	Queued,
}

/// <summary>
/// One holding a pack gives: its kind and, for game money, the amount.
/// </summary>
[Serializable]
public class MarketVarlik
{
	public Enums.VarlikGrup enumTip;
	public int oyunPara;
} // end public class

/// <summary>
/// A coin pack on sale: the app store's product id, its price text from the store, the discount
/// shown, and what it gives.
/// </summary>
[Serializable]
public class MarketUrun
{
	public string urunId;
	public string marketFiyat;
	public int iskontoYuzdesi;
	public List<MarketVarlik> varliklar = new List<MarketVarlik>();
} // end public class

/// <summary>
/// A free offer: enumTip names its FreeOperation, odul is the game money it gives.
/// </summary>
[Serializable]
public class MarketBedava
{
	public string id;
	public string enumTip;
	public int odul;
} // end public class

/// <summary>
/// Fetches the coin packs, free offers and new games from the game server, and buys packs
/// through the app store's billing.
/// </summary>
public class StoreManager : MonoBehaviour
{
	public static StoreManager Instance;

	public List<MarketUrun> products = new List<MarketUrun>();
	public List<MarketBedava> freeProducts = new List<MarketBedava>();
	public List<VOOyun> newGames = new List<VOOyun>();

	// True while the lists are being fetched.
	public bool urunCekiyorum;

	void Awake ()
	{
		Instance = this;
	} // end private void

	public void GetProducts ()
	{
		urunCekiyorum = true;
		StartCoroutine (GetProductsFromServer ());
	} // end public void

	/// <summary>
	/// The lists are emptied first, so they stay empty when the request or its answer fails.
	/// </summary>
	IEnumerator GetProductsFromServer ()
	{
		products = new List<MarketUrun>();
		freeProducts = new List<MarketBedava>();
		newGames = new List<VOOyun>();

		ServerForm form = new ServerForm ();
		form.AddField ("bundle", GameManager.Instance.bundle);
		form.AddField ("v", GameManager.Instance.appVersion);

		WWWForm wwwForm = new WWWForm ();
		wwwForm.AddField ("data", form.GetForm ());
		wwwForm.AddField ("token", form.GetToken (GameManager.Instance.serverSignature));

		UnityWebRequest request = UnityWebRequest.Post ("http://game-server.example/Store/products.php", wwwForm);
		yield return request.Send ();

		if (!GameManager.Instance.CheckWWError (request, Custom.DebugType.ServerSync, false, true))
		{
			ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj (request.downloadHandler.text);
			if (serverResponse != null && GameManager.Instance.CheckServerHandshake (ref serverResponse, Custom.DebugType.ServerSync))
			{
				object value = null;
				if (serverResponse.data.TryGetValue ("products", out value))
					products = Json.decodeObject<List<MarketUrun>> (value);
				if (serverResponse.data.TryGetValue ("freeProducts", out value))
					freeProducts = Json.decodeObject<List<MarketBedava>> (value);
				if (serverResponse.data.TryGetValue ("newGames", out value))
					newGames = Json.decodeObject<List<VOOyun>> (value);
			} // end if
		} // end if

		urunCekiyorum = false;
	} // end IEnumerator

	/// <summary>
	/// Asks the billing for the pack; a purchase adds the pack's game money and saves it. The
	/// answer goes to Delegates.OnPurchaseFinished.
	/// </summary>
	public void PurchaseProduct (string productId)
	{
		PurchaseState state = PurchaseState.Failed;
		BillingResult result = BillingStandIn.Purchase (productId);
		if (result == BillingResult.Cancelled)
			state = PurchaseState.Cancelled;
		else if (result == BillingResult.Purchased)
		{
			state = PurchaseState.Purchased;
			foreach (MarketVarlik varlik in products.Find (p => p.urunId == productId).varliklar)
				GameManager.Instance.UpdateMoney (varlik.oyunPara, PriceType.Money, Operation.Add);
		} // end else if

		if (Delegates.OnPurchaseFinished != null)
			Delegates.OnPurchaseFinished (state);
	} // end public void
} // end public class
