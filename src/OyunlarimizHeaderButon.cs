/*
 * Header button for the Oyunlarimiz list: on enable it triggers that list's automatic show, and on
 * click it shows the list, swallowing any exception. Ayarla keeps the given game and sets the icon
 * only when the game has both a market URL and an icon.
 */
using UnityEngine;

public class OyunlarimizHeaderButon : MonoBehaviour
{
	[SerializeField]
	private UITexture butonTexture;
	private VOOyun oyun;

	void OnEnable ()
	{
		OtomatikGoster ();
	}

	public void Ayarla (VOOyun bizimOyun)
	{
		oyun = bizimOyun;
		if (string.IsNullOrEmpty (bizimOyun.market_url) || bizimOyun.icon == null) {
			return;
		}
		butonTexture.mainTexture = bizimOyun.icon;
	}
	
	void OtomatikGoster ()
	{
		try {
			Oyunlarimiz.Instance.OtomatikGoster ();
		} catch {
		}
	}

	void OnClick ()
	{
		try {
			Oyunlarimiz.Instance.ListeyiGoster ();
		} catch {
		}
	}

}
