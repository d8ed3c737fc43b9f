using UnityEngine;

/// <summary>
/// Goes back one menu level.
/// </summary>
public class MenuGoBackButton : MonoBehaviour
{
	private void OnClick ()
	{
		MenuManager.Instance.GoBack (true);
	} // end private void
} // end public class
