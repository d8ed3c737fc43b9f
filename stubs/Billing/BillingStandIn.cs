// Stand-in for the app store's in-app billing: a purchase answers unpaid (cancelled, or failed for a product without id) unless a test called SetNextPurchased() first.
public enum BillingResult
{
	Purchased,
	Cancelled,
	Failed,
}

public static class BillingStandIn
{
	private static bool nextPurchased;

	// For tests only: the next purchase answers Purchased.
	public static void SetNextPurchased()
	{
		nextPurchased = true;
	}

	public static BillingResult Purchase(string productId)
	{
		if (string.IsNullOrEmpty(productId))
			return BillingResult.Failed;
		if (nextPurchased)
		{
			nextPurchased = false;
			return BillingResult.Purchased;
		}
		// The buyer closed the store's dialog without paying.
		return BillingResult.Cancelled;
	}
}
