using System;

/// <summary>
/// A car the player can buy: its name, level, price, its default spec and its upgrades in order.
/// currentSpec is the spec the garage shows, set by VehicleDB.Prepare.
/// </summary>
[Serializable]
public class Vehicle
{
	public string vehicleId;

	public string firstName;

	public string lastName;

	public int level = 1;

	public int price;

	public VehicleSpec defaultSpec = new VehicleSpec();

	[NonSerialized]
	public VehicleSpec currentSpec;

	public VehicleSpec[] upgrades = new VehicleSpec[0];
}

/// <summary>
/// The garage's figures of a spec, as texts of whole numbers (an empty text counts as 0).
/// </summary>
[Serializable]
public class VehicleSpec
{
	public string garageEngine = string.Empty;

	public string garageTorque = string.Empty;

	public string garageTire = string.Empty;

	public string garageChasis = string.Empty;
}
