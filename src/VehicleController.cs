using UnityEngine;

/// <summary>
/// The driving values others read from a car. The host moves the car (no physics), so speed,
/// reversing and drifting follow from how its transform moved since the last frame; steering
/// comes from the "Horizontal" axis.
/// </summary>
public class VehicleController : MonoBehaviour
{
	[SerializeField] private float maxSteerAngle = 45f;
	// Sideways speed above this share of the forward speed counts as a drift.
	[SerializeField] private float driftSlip = 0.3f;

	public Vector3 lowPassValue;
	public float currentSpeedKMH;
	public float steerAngle;
	public float steering;
	public bool isDrifting;
	public bool isReversing;

	private Vector3 lastPos;

	void Awake ()
	{
		lastPos = transform.position;
	} // end private void

	void Update ()
	{
		if (Time.deltaTime <= 0f)
			return;

		Vector3 velocity = (transform.position - lastPos) / Time.deltaTime;
		lastPos = transform.position;
		Vector3 local = transform.InverseTransformDirection (velocity);

		// metres per second * 3.6 => km/h
		currentSpeedKMH = velocity.magnitude * 3.6f;
		isReversing = local.z < -0.1f;
		isDrifting = currentSpeedKMH > 20f && Mathf.Abs (local.x) > Mathf.Abs (local.z) * driftSlip;

		steering = Mathf.Clamp (Input.GetAxis ("Horizontal"), -1f, 1f);
		steerAngle = steering * maxSteerAngle;
		// The filtered tilt read by tilt control; the steering axis stands for the device tilt.
		lowPassValue = Vector3.Lerp (lowPassValue, new Vector3 (steering, 0f, 0f), Time.deltaTime * 5f);
	} // end private void
} // end public class
