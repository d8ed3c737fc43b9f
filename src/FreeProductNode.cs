using UnityEngine;

/// <summary>
/// The free ways to earn game money offered in the store.
/// </summary>
public enum FreeOperation
{
	WatchVideo,
	InviteFriends,
	RateUs,
	FollowUs,
}

/// <summary>
/// The store slot of one kind of free offer; Set shows the server's offer of that kind.
/// </summary>
public class FreeProductNode : MonoBehaviour
{
	public FreeOperation type;

	[SerializeField] private UILabel odulLabel;

	public void Set (MarketBedava bedava)
	{
		odulLabel.text = Custom.ToCurrency (bedava.odul);
	} // end public void
} // end public class
