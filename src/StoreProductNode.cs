/*
 * Fills one store list entry from a product: an empty or incomplete product hides the entry and
 * repacks its grid, otherwise the product goes to a child purchase button and the entry shows
 * price, discount, coin icon and game-money amount.
 */
using UnityEngine;


public class StoreProductNode : MonoBehaviour {
    [SerializeField]
    private UILabel gameMoney;

    [SerializeField]
    private UILabel storePrice;

    [SerializeField]
    private UISprite moneyIcon;

    [SerializeField]
    private GameObject discountObj;

    public MarketUrun urun;



    public void SetCoin(int ind, MarketUrun product) {
        urun = product;        
        if (product == null) {
            // Hiding the node alone leaves a gap in the NGUI grid; Reposition closes it. The grid
            // is found while the node is still active. This assumes a UIGrid parent, otherwise
            // the call throws.
            UIGrid grid = GetComponentInParent<UIGrid>();
            gameObject.SetActive(false);
            grid.Reposition();
            return;
        }

        // A product without an id or a price is hidden the same way as a null one.
        if (string.IsNullOrEmpty(product.urunId) || string.IsNullOrEmpty(product.marketFiyat)) {
            UIGrid grid = GetComponentInParent<UIGrid>();
            gameObject.SetActive(false);
            grid.Reposition();
            return;
        }

        StoreProductButton purchaseButton = GetComponentInChildren<StoreProductButton>();
        purchaseButton.SetPurchaseButton(urun);


		storePrice.text = product.marketFiyat;

        // The discount label shows only for a positive percentage.
        discountObj.SetActive(product.iskontoYuzdesi > 0);
        if(discountObj.activeSelf) {
            discountObj.GetComponent<UILabel>().text = "%" + Custom.ToString(product.iskontoYuzdesi, false, false);
        }

        if (moneyIcon != null) {
            // The index is zero-based while sprite names start at 1, so ind 0 gives "Coin1"; if no
            // atlas holds that sprite, the icon keeps its current sprite.
            string spriteName = string.Format("Coin{0}", ind + 1);
            UIAtlas atlas = GameManager.Instance.FindAtlasOfSprite(spriteName);
            if (atlas != null) {
                moneyIcon.atlas = atlas;
                moneyIcon.spriteName = spriteName;
            }
        }

        // Each game-money asset overwrites the label, so the last one wins; with none, the label
        // keeps its old text.
        foreach (MarketVarlik varlik in product.varliklar) {
            if (varlik.enumTip == Enums.VarlikGrup.OyunParasi) {
                gameMoney.text = Custom.ToCurrency(varlik.oyunPara);
            }            
        }
    }
}
