using UnityEngine;

/// <summary>
/// The banner of one of the studio's other games.
/// </summary>
public class OyunlarimizListe : MonoBehaviour
{
	[SerializeField] private UITexture bannerTexture;

	public void Ayarla (VOOyun oyun)
	{
		bannerTexture.mainTexture = oyun.banner_img;
	} // end public void
} // end public class
