using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's cars, the AI cars and the driving spec of each vehicle level (index 0 is level 1).
/// </summary>
public class VehicleDB : ScriptableObject
{
	public List<Vehicle> vehicleList = new List<Vehicle>();

	public List<VehicleAIObj> allAiVehicles = new List<VehicleAIObj>();

	public List<VehicleLevelSpec> vehicleLevels = new List<VehicleLevelSpec>();

	[NonSerialized] public VehicleAIObj[] aiVehicles = new VehicleAIObj[0];

	[NonSerialized] public VehicleAIObj[] overtakeAiVehicles = new VehicleAIObj[0];

	/// <summary>
	/// Gives each AI car its level's spec and splits them into racers and overtake traffic.
	/// </summary>
	public void Init()
	{
		foreach (VehicleAIObj ai in allAiVehicles)
		{
			ai.InitializeSpecs(vehicleLevels);
		}
		aiVehicles = allAiVehicles.FindAll(ai => !ai.isOvertake).ToArray();
		overtakeAiVehicles = allAiVehicles.FindAll(ai => ai.isOvertake).ToArray();
	}

	/// <summary>
	/// Sets each car's current spec: its last upgrade when the player owns it upgraded, else its
	/// default spec.
	/// </summary>
	public void Prepare()
	{
		foreach (Vehicle vehicle in vehicleList)
		{
			int upgradeInd = GameManager.Instance.GetUserVehicleLastUpgradeInd(vehicle.vehicleId);
			vehicle.currentSpec = upgradeInd >= 0 ? vehicle.upgrades[upgradeInd] : vehicle.defaultSpec;
		}
	}
}
