/*
 * Drives the store screen. On enable it subscribes to purchase and free-product events, hides the
 * preset free-product nodes, destroys earlier product entries, waits for StoreManager to finish
 * fetching, and then fills the grid. Each product gets a prefab instance bound through
 * StoreProductNode.SetCoin, and free offers are matched to preset nodes by FreeOperation. Purchase
 * results close the loading overlay and post a top message. coinProducts is static, so entries
 * created by one instance are destroyed on the next enable of any instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine.SocialPlatforms;

public class StoreUIManager : MonoBehaviour
{
	[SerializeField] private GameObject productPrefab;

	/// <summary>
	/// Preset nodes, each keyed by its type in freeProductsDictionary. When two nodes share a type,
	/// only the first is kept.
	/// </summary>
	[SerializeField] private FreeProductNode[] freeProducts = new FreeProductNode[4];

	private ResetScrollView scrollView;
	private UIGrid grid;
	private UIScrollView scroll;
	/// <summary>
	/// Set by GoToFrees and consumed by the next successful refresh, which scrolls to the free
	/// section after 0.5 s.
	/// </summary>
	private bool redirectToFrees;

	private List<UIButton> buttons = new List<UIButton>();

	private Dictionary<FreeOperation, FreeProductNode> freeProductsDictionary = new Dictionary<FreeOperation, FreeProductNode>();

	// For Auto-check
	private static List<GameObject> coinProducts = new List<GameObject>();

	public void GoToFrees ()
	{
		redirectToFrees = true;
	} // end public void

	private void Awake ()
	{
		scrollView = GetComponentInChildren<ResetScrollView> ();
		scroll = scrollView.gameObject.GetComponent<UIScrollView> ();
		grid = GetComponentInChildren<UIGrid> ();
		freeProductsDictionary = new Dictionary<FreeOperation, FreeProductNode> ();
	} // end public void

	void OnEnable ()
	{
		Delegates.OnFreeProductsRefreshed += RefreshFreeProducts;
		Delegates.OnPurchaseFinished += OnPurchaseFinished;
		// Runs before the fetch, so stale entries are not visible while products load.
		DisableFreeProducts ();
		DestroyCoins ();
		StartCoroutine (GetProducts ());
	} // end public void
	IEnumerator GetProducts () {

        // urun cekilecek.
        if ( Delegates.OnSomethingLoading != null )
		Delegates.OnSomethingLoading (true, "Please wait", string.Empty, 1, true, 4);
        StoreManager.Instance.GetProducts();
        // The flag is checked every frame. Success is judged only by whether the products list
        // ends up non-empty.
        yield return new WaitWhile(() => StoreManager.Instance.urunCekiyorum);
     

        RefreshStore(StoreManager.Instance.products != null && StoreManager.Instance.products.Count != 0);
    }
private void OnDisable()
	{
		Delegates.OnPurchaseFinished -= OnPurchaseFinished;
		Delegates.OnFreeProductsRefreshed -= RefreshFreeProducts;

		if ( Delegates.OnSomethingLoading != null )
			Delegates.OnSomethingLoading (false, string.Empty, string.Empty, 1, true, 5);
	} // end private void

	// Void for callback in event "Delegates.OnPurchaseFinished"
	// Needs to take action when this event has called.
	private void OnPurchaseFinished (PurchaseState state)
	{
		SetInteractible (true);
		Delegates.OnSomethingLoading (false, string.Empty, string.Empty, 1, true, 5);
		// Each state is checked separately. A state that matches none of these four posts no
		// message.
		if(state == PurchaseState.Failed)
			TopMsgUI.Instance.Message (TopMsgType.Error, "operation_failed", "iab_purchase_failed");
		
		if(state == PurchaseState.Cancelled)
			TopMsgUI.Instance.Message (TopMsgType.Error, "operation_cancelled", "iab_purchase_cancelled");

		if(state == PurchaseState.Queued)
			TopMsgUI.Instance.Message (TopMsgType.Error, "operation_failed", "iab_queued");

		if(state == PurchaseState.Purchased)
			TopMsgUI.Instance.Message (TopMsgType.Info , "operation_succeed", "iab_purchase_succeed");
	} // end private void

	public void AddButton (UIButton button)
	{
		buttons.Add (button);
	} // end public void

	private void SetInteractible (bool isInteractible)
	{
        isInteractible = true;
        foreach (UIButton button in buttons)
			button.isEnabled = isInteractible;
	} // end private void

	public void Purchase (string productId)
    {
        // Clears any earlier message and opens the loading overlay. OnPurchaseFinished closes the
        // overlay when the store reports back.
        TopMsgUI.Instance.Hide();
        SetInteractible(false);
		Delegates.OnSomethingLoading (true, "Connecting to store", string.Empty, .95f, true, 8);
		StoreManager.Instance.PurchaseProduct (productId);
	} // end public void

    public void RefreshStore (bool success)
	{
		if ( Delegates.OnSomethingLoading != null )
			Delegates.OnSomethingLoading (false, string.Empty, string.Empty, 1, true, 5);

		if (success)
        {
			// Creates one prefab instance per product, named with its index prefix, for example "0
			// Product".
			for (int i = 0; i < StoreManager.Instance.products.Count; i++)
            {
				GameObject productObj = Custom.CreateObject (productPrefab, grid.transform);
				// Each created entry is recorded in the static coinProducts list, so DestroyCoins
				// removes it on the next enable.
				if(!coinProducts.Contains(productObj))
					coinProducts.Add(productObj);
				productObj.transform.localRotation = productPrefab.transform.localRotation;
				productObj.name = i + " " + productPrefab.name;

				StoreProductNode node = productObj.GetComponent<StoreProductNode> ();
				node.SetCoin (i, StoreManager.Instance.products [i]);
			} // end for each

			EnableFreeProducts ();
			// Falls back to a ResetScrollView among the parents when none was found in the
			// children.
			if (scrollView == null)
				scrollView = GetComponentInParent<ResetScrollView> ();
			if (scrollView != null)
				scrollView.Reset ();
			// Frees is called by name after 0.5 s. The flag is cleared whether or not the call was
			// scheduled.
			if (redirectToFrees)
			Invoke ("Frees", .5f);
			
			redirectToFrees = false;
		}
        else
        {
            // On failure, the screen goes back one menu and shows the no-connection message.
            MenuManager.Instance.GoBack(true);
			TopMsgUI.Instance.Message (TopMsgType.Error, "no_connection_title", "no_connection_msg");
		} // end else
	} // end public void

	private void DestroyCoins ()
	{
		if (coinProducts.Count == 0)
			return;

		// Destroy takes effect at the end of the frame.
		for (int i = 0; i < coinProducts.Count; i++)
			Destroy (coinProducts[i]);
	} // end private void

	private void DisableFreeProducts ()
	{
		// The dictionary is rebuilt on every call, keyed by each preset node's type.
		freeProductsDictionary = new Dictionary<FreeOperation, FreeProductNode> ();
		foreach (FreeProductNode node in freeProducts)
		{
			node.gameObject.SetActive (false);

			if (!freeProductsDictionary.ContainsKey (node.type))
				freeProductsDictionary.Add (node.type, node);
		} // end foreach
	} // end private void

	private void EnableFreeProducts ()
	{
		if (StoreManager.Instance.freeProducts == null)
		{
			if (grid != null)
				grid.repositionNow = true;

			return;
		} // end if

		for (int i = 0; i < StoreManager.Instance.freeProducts.Count; i++)
		{
			// Skips offers that GameManager does not allow, then maps the server type string to a
			// FreeOperation.
			if(!GameManager.Instance.CanUseFreeProduct(StoreManager.Instance.freeProducts[i]))
				continue;
			MarketBedava marketBedava = StoreManager.Instance.freeProducts[i];
			// A server type string with no matching FreeOperation member is passed over.
			FreeOperation fOperation;
			if (!System.Enum.TryParse(marketBedava.enumTip, out fOperation))
				continue;
			
			// Only offers whose type has a preset node are shown. A type that parses but has no
			// matching node stays hidden.
			if (freeProductsDictionary.ContainsKey (fOperation))
			{
				freeProductsDictionary[fOperation].Set (StoreManager.Instance.freeProducts[i]);
				freeProductsDictionary[fOperation].gameObject.SetActive (true);
			} // end if
		} // end for

		// Asks the grid to reflow after nodes were shown or hidden.
		if (grid != null)
			grid.repositionNow = true;
	} // end private void

	public void RefreshFreeProducts ()
	{
		// Hides every preset node and then shows again only those that still qualify.
		DisableFreeProducts ();
		EnableFreeProducts ();
	} // end public void

	void Frees () {
		// Springs the grid with strength 8 so that the first free node moves to its origin.
		// freeProducts must have at least one element.
		SpringPosition.Begin(grid.gameObject, -freeProducts[0].transform.localPosition,8);
	}
} // end public class
