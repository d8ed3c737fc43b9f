using UnityEngine;

/// <summary>
/// The buy button of a coin pack node: a click asks the store to buy its pack.
/// </summary>
public class StoreProductButton : MonoBehaviour
{
	private MarketUrun urun;
	private StoreUIManager store;

	public void SetPurchaseButton (MarketUrun _urun)
	{
		urun = _urun;
		store = GetComponentInParent<StoreUIManager> ();
		store.AddButton (GetComponent<UIButton> ());
	} // end public void

	void OnClick ()
	{
		store.Purchase (urun.urunId);
	} // end private void
} // end public class
