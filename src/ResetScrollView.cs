using UnityEngine;

/// <summary>
/// Sits on a scroll view; Reset springs the view back to where it started.
/// </summary>
public class ResetScrollView : MonoBehaviour
{
	private Vector3 startPos;

	void Awake ()
	{
		startPos = transform.localPosition;
	} // end private void

	public void Reset ()
	{
		SpringPanel.Begin (gameObject, startPos, 8f);
	} // end public void
} // end public class
