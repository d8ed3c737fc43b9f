/*
 * Fills in the garage panel's name and level labels for GarageBase's current vehicle each time the
 * panel is enabled. An owned vehicle shows the user's last upgrade level from GameManager and the
 * upgrade button. An unowned vehicle shows its own level field and a price tag instead.
 */
using UnityEngine;

public class GarageVehicleDefaultInfo : MonoBehaviour {
	[SerializeField]
	private UILabel vehicleName;
	[SerializeField]
	private UILabel levelNum;
	[SerializeField]
	private GameObject upgradeButton;
	[SerializeField]
	private GameObject price;
	/// <summary>
	/// Looked up under price on every enable and left null when price is null; the price null
	/// checks below also guard it.
	/// </summary>
	private UILabel priceLabel;
	void OnEnable() {
		if (price != null) {
			priceLabel = price.GetComponentInChildren<UILabel> ();
		}
		Vehicle vehicle = GarageBase.Instance.currentVehicle;
		if (vehicle != null) {
			vehicleName.text = string.Format ("{0} {1}", vehicle.firstName, vehicle.lastName);

			int indice = 0;
			int levelNumeric = 0;

			if (GarageBase.Instance.isOwned) {
				indice = GameManager.Instance.GetUserVehicleLastUpgradeInd (vehicle.vehicleId);
				levelNumeric = GameManager.Instance.GetUserVehicleLastUpgradeLevel (vehicle.vehicleId);

				if(upgradeButton != null) {
					upgradeButton.SetActive(true);
				}
				
				if(price != null) {
					price.SetActive(false);
				}
			} else {
				indice = -1;
				levelNumeric = vehicle.level;

				if(upgradeButton != null) {
					upgradeButton.SetActive(false);
				}
				
				if(price != null) {
					priceLabel.text = Custom.ToCurrency (vehicle.price);
					price.SetActive(true);
				}
			}

			if (levelNum != null) {
				levelNum.text = Custom.ToString (levelNumeric);
			}
		}
	}
}
