/*
 * Shows the level the current garage vehicle would reach next. When GarageBase allows an upgrade,
 * this is one above the user's last upgrade level; otherwise it is the vehicle's own level field.
 * The label is refreshed on each enable.
 */
using UnityEngine;

public class GarageVehicleUpgradeInfo : MonoBehaviour {
	
	[SerializeField]
	private UILabel nextLevelNum;
	
	void OnEnable() {
		Vehicle vehicle = GarageBase.Instance.currentVehicle;
		if (vehicle != null) {
			int indice = -1;
			int levelNumeric = 0;
			
			if (GarageBase.Instance.canUpgrade) {
				indice = GameManager.Instance.GetUserVehicleLastUpgradeInd (vehicle.vehicleId);						
				levelNumeric = GameManager.Instance.GetUserVehicleLastUpgradeLevel (vehicle.vehicleId);
				levelNumeric++;				
			} else {
				indice = -1;
				levelNumeric = vehicle.level;
			}
			
			nextLevelNum.text = Custom.ToString (levelNumeric);
		}
	}
}
