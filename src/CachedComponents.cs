using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A car's place in the race: how far it has come along the track and, for the player, its
/// position and overtake score.
/// </summary>
public class TrackingInfo
{
	// Metres along the track from the start, laps included.
	public float progress;
	public int lap;
	public float lapProgress;

	public int position;
	public int overtakes;
	public float overtakeScore;

	// The cars that were ahead of this one last frame.
	public HashSet<TrackingInfo> ahead = new HashSet<TrackingInfo>();

	public float GetPosScore ()
	{
		return position;
	} // end public float

	public float GetOvertakeScore ()
	{
		return overtakeScore;
	} // end public float
} // end public class

/// <summary>
/// The race scene's shared objects: the player's car and the track's waypoints. Each frame it
/// measures every car's progress along the waypoints and ranks the player among them.
/// </summary>
public class CachedComponents : MonoBehaviour
{
	public static CachedComponents Instance;

	public VehicleController vehicleController;
	// The track's centre line in driving order; on a loop track the last joins the first.
	[SerializeField] private Transform[] waypoints;

	public TrackingInfo playerTrackingInfo = new TrackingInfo();
	[HideInInspector] public float trackLength;

	private Dictionary<VehicleController, TrackingInfo> infos = new Dictionary<VehicleController, TrackingInfo>();
	private bool loop;

	void Awake ()
	{
		Instance = this;
		infos[vehicleController] = playerTrackingInfo;
	} // end private void

	void Start ()
	{
		loop = GameManager.Instance.isLoopTrack;
		trackLength = 0f;
		for (int i = 0; i < SegmentCount (); i++)
			trackLength += (Waypoint (i + 1) - Waypoint (i)).magnitude;
	} // end private void

	void Update ()
	{
		foreach (VehicleController vc in FindObjectsOfType<VehicleController> ())
		{
			TrackingInfo info;
			if (!infos.TryGetValue (vc, out info))
				infos[vc] = info = new TrackingInfo ();
			Measure (info, vc.transform.position);
		} // end foreach

		TrackingInfo player = playerTrackingInfo;
		player.position = 1;
		bool playing = LevelManager.Instance.isPlayingState;
		foreach (KeyValuePair<VehicleController, TrackingInfo> pair in infos)
		{
			TrackingInfo other = pair.Value;
			if (other == player || pair.Key == null)
				continue;
			bool isAhead = other.progress > player.progress;
			if (isAhead)
				player.position++;
			// The n-th overtake (from 0) scores overtakeMinPts + n * overtakeIncPts.
			if (!isAhead && player.ahead.Contains (other) && playing)
			{
				GameSetter setter = GameManager.Instance.allSettings.gameSettings;
				player.overtakeScore += setter.overtakeMinPts + player.overtakes * setter.overtakeIncPts;
				player.overtakes++;
			} // end if
			if (isAhead)
				player.ahead.Add (other);
			else
				player.ahead.Remove (other);
		} // end foreach
	} // end private void

	int SegmentCount ()
	{
		return loop ? waypoints.Length : waypoints.Length - 1;
	} // end private int

	Vector3 Waypoint (int i)
	{
		return waypoints[i % waypoints.Length].position;
	} // end private Vector3

	/// <summary>
	/// Projects the position on the nearest stretch of the track. On a loop track a jump of over
	/// half a lap back or forth means the car crossed the start line.
	/// </summary>
	void Measure (TrackingInfo info, Vector3 pos)
	{
		float best = float.MaxValue, along = 0f, result = 0f;
		for (int i = 0; i < SegmentCount (); i++)
		{
			Vector3 a = Waypoint (i);
			Vector3 ab = Waypoint (i + 1) - a;
			float t = Mathf.Clamp01 (Vector3.Dot (pos - a, ab) / ab.sqrMagnitude);
			float d = (a + ab * t - pos).sqrMagnitude;
			if (d < best)
			{
				best = d;
				result = along + ab.magnitude * t;
			} // end if
			along += ab.magnitude;
		} // end for

		if (loop && result - info.lapProgress < -trackLength / 2f)
			info.lap++;
		else if (loop && result - info.lapProgress > trackLength / 2f)
			info.lap--;
		info.lapProgress = result;
		info.progress = info.lap * trackLength + result;
	} // end private void
} // end public class
