using UnityEngine;

/// <summary>
/// The garage shows one car of the settings at a time, at first the player's selected one. Its
/// model is the child of models named by its vehicleId.
/// </summary>
public class GarageBase : MonoBehaviour
{
	public static GarageBase Instance;

	[SerializeField] private Transform models;
	// The effect played when the player drives off to a race.
	[SerializeField] private GameObject fx;

	public Vehicle currentVehicle { get; private set; }

	public bool isOwned
	{
		get { return GameManager.Instance.vehicles.Exists (v => v.vehicleId == currentVehicle.vehicleId); }
	}

	// Owned and not yet at its last upgrade.
	public bool canUpgrade
	{
		get { return isOwned && GameManager.Instance.GetUserVehicleLastUpgradeInd (currentVehicle.vehicleId) + 1 < currentVehicle.upgrades.Length; }
	}

	void Awake ()
	{
		Instance = this;
		string selected = GameManager.Instance.GetUserCurrentVehicle ().vehicleId;
		Show (GameManager.Instance.GetVehicles ().Find (v => v.vehicleId == selected));
	} // end private void

	public void Show (Vehicle vehicle)
	{
		currentVehicle = vehicle;
		for (int i = 0; i < models.childCount; i++)
			models.GetChild (i).gameObject.SetActive (models.GetChild (i).name == vehicle.vehicleId);
	} // end public void

	public void ShowFx ()
	{
		fx.SetActive (true);
	} // end public void
} // end public class
