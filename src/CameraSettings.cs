using System;
using UnityEngine;

/// <summary>
/// The race camera's modes, in the order VehicleCamera.ChangeCamera cycles them.
/// </summary>
public enum CamMode
{
	SmoothFollow,
	FronView,
}

/// <summary>
/// The points on a car the race camera follows or sits at.
/// </summary>
[Serializable]
public class CameraSettings
{
	public Transform smoothFollowPos;
	public Transform frontViewPos;
	public Transform backViewPos;
} // end public class
