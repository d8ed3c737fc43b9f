using UnityEngine;

/// <summary>
/// Shakes its own local position a little, more with the player's speed, while enabled.
/// </summary>
public class PivotVibration : MonoBehaviour
{
	[SerializeField] private float amount = 0.01f;

	private bool vibrate;

	public void Enable ()
	{
		vibrate = true;
	} // end public void

	public void Disable ()
	{
		vibrate = false;
		transform.localPosition = Vector3.zero;
	} // end public void

	void Update ()
	{
		if (!vibrate)
			return;
		// Full shake from 200 km/h on.
		float a = amount * Mathf.Clamp01 (CachedComponents.Instance.vehicleController.currentSpeedKMH / 200f);
		transform.localPosition = new Vector3 (Mathf.Sin (Time.time * 37f) * a, Mathf.Sin (Time.time * 53f) * a, 0f);
	} // end private void
} // end public class
