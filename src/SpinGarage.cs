using UnityEngine;

/// <summary>
/// The garage's turntable: a drag turns the shown car, and after the drag the spin eases to
/// rest over the next frames.
/// </summary>
public class SpinGarage : MonoBehaviour
{
	public static SpinGarage Instance;

	// Degrees turned per pixel dragged.
	[SerializeField] private float speed = 0.5f;
	// How fast the spin left after a drag dies out.
	[SerializeField] private float damping = 4f;

	private float spinSpeed; // degrees per second
	private bool dragging;
	private bool loading;

	void Awake ()
	{
		Instance = this;
	} // end private void

	public void ManualRotate (Vector2 delta)
	{
		if (loading)
			return;
		dragging = true;
		float angle = -delta.x * speed;
		Turn (angle);
		if (Time.deltaTime > 0f)
			spinSpeed = angle / Time.deltaTime;
	} // end public void

	public void OnDragEnd ()
	{
		dragging = false;
	} // end public void

	/// <summary>
	/// Stops the spin and ignores drags while the level loads.
	/// </summary>
	public void OnLevelLoading ()
	{
		loading = true;
		spinSpeed = 0f;
	} // end public void

	void Update ()
	{
		if (dragging || spinSpeed == 0f)
			return;
		spinSpeed = Mathf.Lerp (spinSpeed, 0f, Time.deltaTime * damping);
		if (Mathf.Abs (spinSpeed) < 1f)
			spinSpeed = 0f;
		Turn (spinSpeed * Time.deltaTime);
	} // end private void

	void Turn (float angle)
	{
		transform.localRotation = transform.localRotation * Quaternion.Euler (0f, angle, 0f);
	} // end private void
} // end public class
