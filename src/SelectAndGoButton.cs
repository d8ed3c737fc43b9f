/*
 * Confirms GarageBase's current vehicle, but only if it is owned. When the current mode has
 * tracks, it disables the list and invite managers, plays the garage effect, selects the vehicle,
 * puts the garage and UI into loading, and schedules the game start. Otherwise it selects the
 * vehicle and uses MenuButton's click when a window is set.
 */
using UnityEngine;

public class SelectAndGoButton : MenuButton {

	public override void OnClick () {
		if (!GarageBase.Instance.isOwned) {
			return;
		}

		if (GameManager.Instance.currentModeCore.trackInfos.Length > 0) {
			Oyunlarimiz.Instance.Disable();
			FirebaseInviteManager.Instance.Disable();

			GarageBase.Instance.ShowFx ();
			GameManager.Instance.SelectVehicle (GarageBase.Instance.currentVehicle.vehicleId);
			SpinGarage.Instance.OnLevelLoading ();
			GarageUIManager.Instance.OnLevelLoading ();
			GameManager.Instance.StartGameShedule (5.0f); 
		} else {
			if(windowUI != null) {
				GameManager.Instance.SelectVehicle (GarageBase.Instance.currentVehicle.vehicleId);
				base.OnClick ();
			}
		}
	}
}
