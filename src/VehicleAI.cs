using System;
using UnityEngine;

/// <summary>
/// An AI car: a racer, or traffic to overtake; technicSpec is filled from its level's spec.
/// </summary>
[Serializable]
public class VehicleAI
{
	public bool overtake;

	public string vehicleId;

	public GameObject prefab;

	public int level = 1;

	public VehicleLevelSpec technicSpec = new VehicleLevelSpec();
}

/// <summary>
/// The driving figures of one vehicle level.
/// </summary>
[Serializable]
public class VehicleLevelSpec
{
	public float topSpeed;

	public void Clone(VehicleLevelSpec other)
	{
		topSpeed = other.topSpeed;
	}
}
