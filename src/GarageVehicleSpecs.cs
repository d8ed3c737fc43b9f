/*
 * Animates four stat bars (engine, torque, tire, chassis) for the garage's current vehicle. Each
 * bar is scaled against the values in the last entry of the vehicle's upgrade list. Show is called
 * from outside and zeroes every fill first, so the bars tween up from empty; then each default
 * fill tweens to the current spec. In upgrade mode, when GarageBase allows an upgrade, each
 * upgrade fill also tweens to the next step's value and the labels switch to that step's numbers.
 * The next step is the user's last upgrade index plus one from GameManager, or the first entry for
 * an unowned vehicle.
 */
using UnityEngine;
using System;

public class GarageVehicleSpecs : MonoBehaviour {
	/// <summary>
	/// Serializable so the Inspector can assign one bar's two fill sprites and value label; the
	/// default fill shows the current stat and the upgrade fill shows the next step.
	/// </summary>
	[Serializable]
	internal class GarageVehicleSpecStyle {
		public UISprite defaultFill;
		public UISprite upgradeFill;
		public UILabel specVal;
	}

	[SerializeField]
	private GarageVehicleSpecStyle engine;
	[SerializeField]
	private GarageVehicleSpecStyle torque;
	[SerializeField]
	private GarageVehicleSpecStyle tire;
	[SerializeField]
	private GarageVehicleSpecStyle chasis;

	private VehicleSpec specToUpgrade;

	public void Show(bool isUpgradeMode) {
		engine.defaultFill.fillAmount = 0;
		engine.upgradeFill.fillAmount = 0;
		torque.defaultFill.fillAmount = 0;
		torque.upgradeFill.fillAmount = 0;
		tire.defaultFill.fillAmount = 0;
		tire.upgradeFill.fillAmount = 0;
		chasis.defaultFill.fillAmount = 0;
		chasis.upgradeFill.fillAmount = 0;

		Vehicle vehicle = GarageBase.Instance.currentVehicle;

		int indice = 0;

		// Index into vehicle.upgrades of the last bought step; -1 makes indice + 1 land on the
		// first entry for a vehicle the user does not own.
		if (GarageBase.Instance.isOwned) {
			indice = GameManager.Instance.GetUserVehicleLastUpgradeInd(vehicle.vehicleId);
		} else {
			indice = -1;
		}

		VehicleSpec spec = vehicle.currentSpec;

		VehicleSpec tmpSpec = new VehicleSpec();

		// Blank or whitespace-only spec strings count as 0; any other text that is not a number
		// makes int.Parse throw.
		int garageEngine = spec.garageEngine.Trim().Equals(string.Empty) ? 0:int.Parse(spec.garageEngine.Trim());
		int garageTorque = spec.garageTorque.Trim().Equals(string.Empty) ? 0:int.Parse(spec.garageTorque.Trim());
		int garageTire = spec.garageTire.Trim().Equals(string.Empty) ? 0:int.Parse(spec.garageTire.Trim());
		int garageChasis = spec.garageChasis.Trim().Equals(string.Empty) ? 0:int.Parse(spec.garageChasis.Trim());

		// need to get upgrade maxtop
		int totalLength = vehicle.upgrades.Length - 1;
		
		// engine
		float maxEngine = garageEngine;
		// With an empty upgrade list the current value is its own maximum; otherwise the last
		// upgrade entry sets the top of the scale.
		if (totalLength > -1) {
			maxEngine = float.Parse (vehicle.upgrades [totalLength].garageEngine);
		}

		// Multiplying by 100 and then by 0.01 leaves a plain 0–1 fill ratio: with 60 against a
		// maximum of 120, 6000 / 120 = 50, and 50 × 0.01 = 0.5, a half-full bar.
		float calcEngine = garageEngine * 100.0f / maxEngine;
		calcEngine = calcEngine * 0.01f;
		// Default fills tween over 0.3 seconds after a 0.1 delay; upgrade fills use 0.11, so they
		// start just after.
		TweenFill.Begin (engine.defaultFill.gameObject, 0.3f, calcEngine).delay = 0.1f;
		engine.specVal.text = spec.garageEngine;

		// torque
		float maxTorque = garageTorque;
		if (totalLength > -1) {
			maxTorque = float.Parse (vehicle.upgrades [totalLength].garageTorque);
		}

		float calcTorque = garageTorque * 100.0f / maxTorque;
		calcTorque = calcTorque * 0.01f;
		TweenFill.Begin (torque.defaultFill.gameObject, 0.3f, calcTorque).delay = 0.1f;
		torque.specVal.text = spec.garageTorque;

		// tire
		float maxTire = garageTire;
		if (totalLength > -1) {
			maxTire = float.Parse (vehicle.upgrades [totalLength].garageTire);
		}

		float calcTire = garageTire * 100.0f / maxTire;
		calcTire = calcTire * 0.01f;
		TweenFill.Begin (tire.defaultFill.gameObject, 0.3f, calcTire).delay = 0.1f;
		tire.specVal.text = spec.garageTire;

		// chasis
		float maxChasis = garageChasis;
		if (totalLength > -1) {
			maxChasis = float.Parse (vehicle.upgrades [totalLength].garageChasis);
		}
		
		float calcChasis = garageChasis * 100.0f / maxChasis;
		calcChasis = calcChasis * 0.01f;
		TweenFill.Begin (chasis.defaultFill.gameObject, 0.3f, calcChasis).delay = 0.1f;
		chasis.specVal.text = spec.garageChasis;

		// Upgrade bars use the same maxima as the default bars, so the gap between the two fills
		// shows how much the next step raises each stat.
		if (isUpgradeMode && GarageBase.Instance.canUpgrade) {
			int levelInd = indice + 1;
			tmpSpec = vehicle.upgrades [levelInd];

			// engine
			int engineInd = indice + 1;
			float calcEngineUpgrade = float.Parse(vehicle.upgrades[engineInd].garageEngine);
			float calcEngineUpgradet = calcEngineUpgrade * 100.0f / maxEngine;
			calcEngineUpgradet = calcEngineUpgradet * 0.01f;
			TweenFill.Begin (engine.upgradeFill.gameObject, 0.3f, calcEngineUpgradet).delay = 0.11f;
			// Overwrites the current value set above, so in upgrade mode the label shows the next
			// step's figure.
			engine.specVal.text = vehicle.upgrades[engineInd].garageEngine;

			// torque
			int torqueInd = indice + 1;
			float calcTorqueUpgrade = float.Parse(vehicle.upgrades[torqueInd].garageTorque);
			float calcTorqueUpgradet = calcTorqueUpgrade * 100.0f / maxTorque;
			calcTorqueUpgradet = calcTorqueUpgradet * 0.01f;
			TweenFill.Begin (torque.upgradeFill.gameObject, 0.3f, calcTorqueUpgradet).delay = 0.11f;
			torque.specVal.text = vehicle.upgrades[torqueInd].garageTorque;

			// tire
			int tireInd = indice + 1;
			float calcTireUpgrade = float.Parse(vehicle.upgrades[tireInd].garageTire);
			float calcTireUpgradet = calcTireUpgrade * 100.0f / maxTire;
			calcTireUpgradet = calcTireUpgradet * 0.01f;
			TweenFill.Begin (tire.upgradeFill.gameObject, 0.3f, calcTireUpgradet).delay = 0.11f;
			tire.specVal.text = vehicle.upgrades[tireInd].garageTire;

			//chasis
			int chasisInd = indice + 1;
			float calcChasisUpgrade = float.Parse(vehicle.upgrades[chasisInd].garageChasis);
			float calcChasisUpgradet = calcChasisUpgrade * 100.0f / maxChasis;
			calcChasisUpgradet = calcChasisUpgradet * 0.01f;
			TweenFill.Begin (chasis.upgradeFill.gameObject, 0.3f, calcChasisUpgradet).delay = 0.11f;
			chasis.specVal.text = vehicle.upgrades[chasisInd].garageChasis;
		}
	}
}
