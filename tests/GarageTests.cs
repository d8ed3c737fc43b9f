/*
 * Walks the garage from the main menu and checks what it shows for owned and unowned cars, the
 * spec bars, the control-type buttons, the turntable and the Select and Go flow. OpenGarage starts
 * the game and lets the caller change state first. It then taps through Play, the Offroad mode and
 * the garage button as host commands, with two-second waits between them. Own adds a player record
 * of a catalogue car at level 3 and upgrade 0 and shows that car, so the garage opens on it.
 * Labels, fills and active flags are read straight from the named UI objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GarageTests
{
	// From the menu: Play, the Offroad mode, then the garage; before (a car owned or shown) runs
	// first, as the program would set it before the garage opens.
	static void OpenGarage(System.Action before = null)
	{
		Game.Start();
		before?.Invoke();
		foreach (string line in new[] { "tap PlayButton", "wait 2", "tap OffroadButton", "wait 2", "tap TracksGarageButton", "wait 2" })
			Host.Command(line);
	}

	static string Text(string name) => Game.Get<UILabel>(name).text;
	static bool Active(string name) => Host.Find(name).activeInHierarchy;
	static float Fill(string name) => Game.Get<UISprite>(name).fillAmount;
	/// <summary>
	/// Takes the first catalogue car with the id and throws if none matches.
	/// </summary>
	static Vehicle Car(string id) => GameManager.Instance.GetVehicles().First(v => v.vehicleId == id);

	static void Own(string id)
	{
		// The player's record is separate from the catalogue car, so its level can differ from the
		// car's own.
		GameManager.Instance.vehicles.Add(new UserVehicle { vehicleId = id, currentLevel = 3, upgradeInd = 0 });
		GarageBase.Instance.Show(Car(id));
	}

	[Fact]
	public void OwnedCarShowsNameLevelUpgradeButtonAndNextLevel()
	{
		// The player's level of the car (3), not the car's own (2); at the top upgrade the car's.
		OpenGarage(() => Own("FordFiesta"));
		Assert.Equal("Ford Fiesta", Text("VehicleName"));
		Assert.Equal("3", Text("LevelNum"));
		Assert.True(Active("UpgradeButton"));
		Assert.False(Active("Price"));
		// Here the next level is the player's level plus one, 3 to 4.
		Assert.Equal("4", Text("NextLevel"));
		GameManager.Instance.vehicles.Last().upgradeInd = 1;
		// Toggling the garage object shows it again, so the labels pick up the new upgrade index.
		Host.Find("Garage").SetActive(false);
		Host.Find("Garage").SetActive(true);
		Assert.Equal("2", Text("NextLevel"));
	}

	[Fact]
	public void CarNotOwnedShowsPriceAndItsLevelAndCannotGo()
	{
		OpenGarage(() => GarageBase.Instance.Show(Car("FordFiesta")));
		// For a car not owned, the level label shows the catalogue car's 2 and a price replaces
		// the upgrade button. The price is formatted by Custom.ToCurrency, so the check follows
		// that format.
		Assert.Equal("2", Text("LevelNum"));
		Assert.False(Active("UpgradeButton"));
		Assert.True(Active("Price"));
		Assert.Equal(Custom.ToCurrency(50000), Text("PriceLabel"));
		Assert.Equal("2", Text("NextLevel"));
		// Only the shown car's model is active.
		Assert.True(Active("FordFiesta"));
		Assert.False(Active("SubaruXV"));
		// Select and Go on a car not owned neither loads a track nor changes the selection: six
		// seconds later the menu is still up, the controls show and the earlier car is still
		// current.
		Host.Command("tap SelectAndGo");
		Host.Command("wait 6");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.True(Active("Controls"));
		Assert.Equal("SubaruXV", GameManager.Instance.GetUserCurrentVehicle().vehicleId);
	}

	[Fact]
	public void SpecsFillAsShareOfTopUpgradeAndUpgradeModeShowsTheNext()
	{
		OpenGarage();
		// 150/215, 196/260, 60/78, 55/72 of the top upgrade, reached 0.1 s + 0.3 s after the show.
		Assert.Equal(150f / 215f, Fill("engineFill"), 3);
		Assert.Equal(196f / 260f, Fill("torqueFill"), 3);
		Assert.Equal(60f / 78f, Fill("tireFill"), 3);
		Assert.Equal(55f / 72f, Fill("chasisFill"), 3);
		Assert.Equal("150", Text("engineValue"));
		// Outside upgrade mode, the upgrade bars stay empty.
		Assert.Equal(0f, Fill("engineUpgradeFill"));
		GarageVehicleSpecs specs = Game.Get<GarageVehicleSpecs>("Specs");
		specs.Show(true);
		// Upgrade mode restarts the fills from 0, so 0.05 s in the engine bar is empty and 0.45 s
		// in it is back at its share.
		Engine.Run(0.05f);
		Assert.Equal(0f, Fill("engineFill"));
		Engine.Run(0.4f);
		Assert.Equal(150f / 215f, Fill("engineFill"), 3);
		// The upgrade bars and value labels show the next upgrade's figures, for the engine 170 of
		// 215 against the current 150.
		Assert.Equal(170f / 215f, Fill("engineUpgradeFill"), 3);
		Assert.Equal(215f / 260f, Fill("torqueUpgradeFill"), 3);
		Assert.Equal(65f / 78f, Fill("tireUpgradeFill"), 3);
		Assert.Equal(60f / 72f, Fill("chasisUpgradeFill"), 3);
		Assert.Equal("170", Text("engineValue"));
		Assert.Equal("60", Text("chasisValue"));
		// At the top upgrade the bars are full and upgrade mode adds nothing.
		GameManager.Instance.vehicles[0].upgradeInd = 2;
		GarageBase.Instance.Show(Car("SubaruXV"));
		specs.Show(true);
		Engine.Run(0.5f);
		Assert.Equal(1f, Fill("engineFill"), 3);
		Assert.Equal(0f, Fill("engineUpgradeFill"));
		Assert.Equal("215", Text("engineValue"));
	}

	[Fact]
	public void ControlTypeButtonSelectsItsTypeAndEnablesTheOthers()
	{
		OpenGarage();
		ControlType first = GameManager.Instance.options.ctrlType;
		// Buttons are named after the enum value plus "Control", so the current type's button is
		// found by name and is disabled.
		Assert.False(Game.Get<UIButton>(first + "Control").isEnabled);
		Assert.True(Game.Get<UIButton>("WheelControl").isEnabled);
		Game.Tap("WheelControl");
		// The tap sets the live option and saves it, then swaps which button is disabled.
		Assert.Equal(ControlType.Wheel, GameManager.Instance.options.ctrlType);
		Assert.Equal(ControlType.Wheel, ES2.Load<UserOptions>(Db.playerOptions).ctrlType);
		Assert.False(Game.Get<UIButton>("WheelControl").isEnabled);
		Assert.True(Game.Get<UIButton>(first + "Control").isEnabled);
	}

	[Fact]
	public void DragSpinsTheCarAndAfterReleaseItEasesToRest()
	{
		OpenGarage();
		Transform turntable = Host.Find("Turntable").transform;
		Host.Command("drag SpinArea 40 0");
		// eulerAngles wraps into 0–360, so a turn of 20 degrees the other way reads as 340, and
		// the release's first easing frame can take it lower.
		float afterDrag = turntable.localRotation.eulerAngles.y;
		// 20 degrees by the drag, then the release's first frame of easing.
		Assert.InRange(afterDrag, 300f, 340.1f);
		Engine.Run(0.1f);
		float easing = turntable.localRotation.eulerAngles.y;
		// Easing keeps the turn going after release, so the angle keeps falling until it holds at
		// rest.
		Assert.True(easing < afterDrag);
		Engine.Run(3f);
		float rest = turntable.localRotation.eulerAngles.y;
		Engine.Run(0.5f);
		Assert.Equal(rest, turntable.localRotation.eulerAngles.y);
		Assert.True(rest < easing);
	}

	[Fact]
	public void SelectAndGoSelectsTheCarShowsLoadingAndStartsTheTrackInFiveSeconds()
	{
		OpenGarage(() => Own("FordFiesta"));
		Host.Command("tap SelectAndGo");
		// The selection is saved as well, with exactly one stored vehicle flagged as selected.
		Assert.Equal("FordFiesta", GameManager.Instance.GetUserCurrentVehicle().vehicleId);
		Assert.Equal("FordFiesta", ES2.Load<System.Collections.Generic.List<UserVehicle>>(Db.playerVehicles).Single(v => v.selected).vehicleId);
		// While loading, the controls are hidden, the loading screen and Fx show, and the
		// Oyunlarimiz and FirebaseInviteManager instances are disabled.
		Assert.False(Active("Controls"));
		Assert.True(Game.Field<GameObject>(GarageUIManager.Instance, "loadingScreen").activeInHierarchy);
		Assert.True(Active("Fx"));
		Assert.False(Oyunlarimiz.Instance.enabled);
		Assert.False(FirebaseInviteManager.Instance.enabled);
		Transform turntable = Host.Find("Turntable").transform;
		Quaternion before = turntable.localRotation;
		// During loading, a manual turn leaves the turntable as it was.
		SpinGarage.Instance.ManualRotate(new Vector2(40f, 0f));
		Assert.Equal(before, turntable.localRotation);
		// At 4.5 s the menu scene is still active; by 6 s the scene of the first Offroad track has
		// loaded.
		Host.Command("wait 4.5");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Host.Command("wait 1.5");
		string track = GameManager.Instance.modes.First(m => m.modeName == "Offroad").trackInfos[0].trackObj.m_track.sceneName;
		Assert.Equal(track, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SelectAndGoWithoutTracksSelectsTheCarAndOpensItsWindow()
	{
		OpenGarage(() => Own("FordFiesta"));
		// With the current mode holding no tracks, Select and Go still selects the car but opens
		// the tracks window in place of the garage, and the menu scene stays.
		GameManager.Instance.CreateMode(new ModeCore { modeName = "Empty" });
		Host.Command("tap SelectAndGo");
		Host.Command("wait 2");
		Assert.Equal("FordFiesta", GameManager.Instance.GetUserCurrentVehicle().vehicleId);
		Assert.True(Active("Tracks"));
		Assert.False(Active("Garage"));
		Host.Command("wait 5");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}
