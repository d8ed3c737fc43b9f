/*
 * Drives a message button with a count badge. Each enable loads the saved ids of seen messages and
 * starts a coroutine. Once per session, that coroutine posts a signed form to a message server and
 * caches the returned list in a static field. It then copies the cache, appends at most one local
 * prompt (rate the game or free coins), drops seen messages and shows the count. Each click shows
 * the front message in a PopUpMsg dialog, records its id as seen and removes it. The dialog's
 * buttons go through PositiveAction and NegativeAction, which act on the clicked message.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine.Networking;
public class MesajButon : MonoBehaviour
{
	[Serializable]
	class Mesaj
	{
		public string id;
		public string title;
		public string msg;
		public string url;
		public string positiveButtonTitle;
		public string negativeButtonTitle;
		public int odul;
		/// <summary>
		/// Only the local prompts set these callbacks; a message without them leaves them null, and
		/// PositiveAction and NegativeAction check for that.
		/// </summary>
		public Action positiveAction;
		public Action negativeAction;
		/// <summary>
		/// Defaults to true; when false, OnClick shows the message with no buttons.
		/// </summary>
		public bool hasAction = true;
	}


	private Action positiveAction;
	private Action negativeAction;

	[SerializeField] private GameObject mesajSayisi;
	[SerializeField] private UILabel mesajSayiLabel;
	private Mesaj tiklananMesaj;
	[SerializeField] private List<Mesaj> mesajlar = new List<Mesaj>();
	private List<string> gorulduMesajlar = new List<string>();
	/// <summary>
	/// Static, so it is shared by instances and survives re-enables; it is cleared only after a
	/// successful fetch, so a failed fetch is retried on the next enable.
	/// </summary>
	private static bool sunucuyaBakalimMi = true;
	// The server's messages of this session: fetched once, listed again on each enable.
	private static List<Mesaj> sunucuMesajlari = new List<Mesaj>();


	IEnumerator CheckMessages ()
	{

		if (sunucuyaBakalimMi) {
			ServerForm form = new ServerForm ();
			form.AddField ("client_id", GameManager.Instance.profile.client_id);
			form.AddField ("device_id", GameManager.Instance.profile.device_id);
			form.AddField ("v", GameManager.Instance.appVersion);
			form.AddField ("bundle", GameManager.Instance.bundle);

			WWWForm wwwForm = new WWWForm ();
			wwwForm.AddField ("data", form.GetForm ());
			// The request carries two fields: the form's data and a token built from the form with
			// GameManager's server signature.
			wwwForm.AddField ("token", form.GetToken (GameManager.Instance.serverSignature));

			UnityWebRequest request = UnityWebRequest.Post ("http://messages.example/Message/server_msg.php", wwwForm);

			yield return request.Send ();

			if (GameManager.Instance.CheckWWError (request)) {
				// On a request error, an empty reply or a failed handshake, the coroutine stops
				// before the flag is cleared and before the badge is set, so the badge OnEnable
				// hid stays hidden.
				yield break;
			}

			ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj (request.downloadHandler.text);

			if (serverResponse == null) {
				Custom.DebugLog ("SUNUCUDAN CEVAP GELMEDi");
				yield break;
			}

			Dictionary<string, object> response = serverResponse.data;

			if (!GameManager.Instance.CheckServerHandshake (ref serverResponse)) {
				yield break;
			}

			object server_msgs = null;

			if (response.TryGetValue ("msgs", out server_msgs)) {
				// A reply without msgs keeps the cached list, which is still empty on the first
				// fetch.
				sunucuMesajlari = Json.decodeObject<List<Mesaj>>(server_msgs);
			}

			sunucuyaBakalimMi = false;
		}

		// Copied so that clicks do not shrink the static cache. The local prompt is added before
		// the seen filter runs, but it has no id, so the filter never drops it.
		mesajlar = new List<Mesaj> (sunucuMesajlari);
		Diger ();
		GorulduEle ();

		mesajSayisi.SetActive(mesajVar);
		mesajSayiLabel.text = Custom.ToString (mesajlar.Count);
	}

	void GorulduEle ()
	{
		// Iterates a copy, because removing from mesajlar while enumerating it would throw.
		var liste = new List<Mesaj> (mesajlar);

		foreach (var mesaj in liste) {
			if (!string.IsNullOrEmpty (mesaj.id) && gorulduMesajlar.Contains (mesaj.id)) {
				mesajlar.Remove (mesaj);
			}
		}
	}

	void Diger ()
	{
		// The rate prompt takes priority; the free-coin prompt is offered only when the rate
		// prompt is not due.
		if (askRate) {
			Mesaj rateMesaj = new Mesaj {
				title = Custom.GetLocalizeStr("rate_us_title", string.Empty),
				msg = Custom.GetLocalizeStr("rate_us_msg", Custom.ToCurrency(GameManager.Instance.rateMoney)),
				url = "market://details?id=com.example.racinggame",
				odul = GameManager.Instance.rateMoney,
				positiveAction = RatePositiveAction,
				negativeAction = RateNegativeAction,
				positiveButtonTitle = "Rate Us",
				negativeButtonTitle = "Not Now",
				hasAction = true
			};

			mesajlar.Add (rateMesaj);
		} else if (bedavaKazansinMi) {
			Mesaj bedavaKazanMesaj = new Mesaj {
				title = Custom.GetLocalizeStr("need_coins_popup_title", string.Empty),
				msg = Custom.GetLocalizeStr("need_coins_popup_msg", string.Empty),
				url = null,
				odul = 0,
				positiveAction = FreeCoinPositiveAction,
				negativeAction = FreeCoinNegativeAction,
				positiveButtonTitle = "Yes",
				negativeButtonTitle = "No",
				hasAction = true
			};

			mesajlar.Add (bedavaKazanMesaj);
		}
	}

	private bool mesajVar {
		get { return mesajlar.Count != 0; }
	}

	private bool askRate {
		get {
			// Due after at least three plays, when either no rate time is stored or
			// Custom.IsPassTime accepts the stored one with 86400; the rate callbacks below write
			// that time.
			return GameManager.Instance.statics.totalPlayed >= 3 && (!ES2.Exists (Db.rateTime) || Custom.IsPassTime (ES2.Load<long> (Db.rateTime), 86400));
		}
	}

	private bool bedavaKazansinMi {
		get {
			// Requires fewer than two invites, money below 15000, and the same stored-time check
			// on Db.bedava, which both free-coin callbacks write.
			return GameManager.Instance.invites.Count < 2 && GameManager.Instance.finance.money < 15000 && (!ES2.Exists (Db.bedava) || Custom.IsPassTime (ES2.Load<long> (Db.bedava), 3600));
		}
	}

	void OnEnable ()
	{
		
		mesajSayisi.SetActive (false);
		mesajlar = new List<Mesaj>();
		// The dialog gets these wrappers rather than the message's own callbacks, so a message's
		// URL and reward are handled before its callback runs.
		positiveAction = PositiveAction;
		negativeAction = NegativeAction;
		
		if (ES2.Exists (Db.mesajlar)) {
			gorulduMesajlar = ES2.LoadList<string> (Db.mesajlar);
		}
		
		StartCoroutine(CheckMessages());
	}

	private void PositiveAction ()
	{
		if (!string.IsNullOrEmpty (tiklananMesaj.url)) {
			GoToUrl ();
		}
		
		// The reward is added by a coroutine after a one-second wait.
		if (tiklananMesaj.odul > 0) {
			StartCoroutine (Odullendir (tiklananMesaj.odul));
		}
		
		if (tiklananMesaj.positiveAction != null) {
			tiklananMesaj.positiveAction ();
		}
	}

	void GoToUrl ()
	{
		// Decodes the stored URL in place, so the message keeps the decoded form afterwards.
		tiklananMesaj.url = Custom.UrlDecode (tiklananMesaj.url);
		Application.OpenURL (tiklananMesaj.url);
	}

	void NegativeAction ()
	{
		if (tiklananMesaj.negativeAction != null) {
			tiklananMesaj.negativeAction ();
		}
	}

	IEnumerator Odullendir (int odul)
	{
		yield return new WaitForSeconds (1f);
		GameManager.Instance.UpdateMoney (odul, PriceType.Money, Operation.Add);
	}

	void OnClick ()
	{
		if (!mesajVar) {
			tiklananMesaj = null;
			return;
		}

		// Each click shows and removes the front message, so messages appear in list order.
		tiklananMesaj = mesajlar [0];

		if (tiklananMesaj.hasAction) {
			PopUpMsg.Instance.Message (tiklananMesaj.title, tiklananMesaj.msg, string.Empty, positiveAction, negativeAction, false, tiklananMesaj.positiveButtonTitle, tiklananMesaj.negativeButtonTitle);
		} else {
			PopUpMsg.Instance.MessageNoButton (tiklananMesaj.title, tiklananMesaj.msg, string.Empty);
		}

		// Only messages with an id are remembered, and the whole seen list is saved each time a
		// new id is added.
		if (!string.IsNullOrEmpty (tiklananMesaj.id) && !gorulduMesajlar.Contains (tiklananMesaj.id)) {
			gorulduMesajlar.Add (tiklananMesaj.id);
			ES2.Save (gorulduMesajlar, Db.mesajlar);
		}

		mesajlar.RemoveAt(0);
		mesajSayiLabel.text = Custom.ToString (mesajlar.Count);

		if (!mesajVar) {
			mesajSayisi.SetActive (false);
		}
	}

	#region Actions

	private void RatePositiveAction ()
	{
		// Agreeing stores now plus 2592000 while declining stores now; askRate checks whichever
		// value was stored.
		ES2.Save (Custom.UtcTimestampNow () + 2592000, Db.rateTime);
	}

	private void RateNegativeAction ()
	{
		ES2.Save (Custom.UtcTimestampNow (), Db.rateTime);
	}

	private void FreeCoinPositiveAction ()
	{
		ES2.Save (Custom.UtcTimestampNow (), Db.bedava);
		MenuManager.Instance.GoToStoreFree ();
	}

	private void FreeCoinNegativeAction ()
	{
		ES2.Save (Custom.UtcTimestampNow (), Db.bedava);
	}

	#endregion
}
