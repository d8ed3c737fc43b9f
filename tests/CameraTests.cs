/*
 * Drives the race camera, the options pages and two track helpers through scripted races and
 * scenes, then checks transforms, field of view and UI state. T looks objects up by name, and Roll
 * reads the tilt pivot's local roll. eulerAngles reports that roll in the 0–360 range, so a roll
 * the other way reads just under 360. Move sends a text command to the host, so each call places
 * the car at once rather than driving it. The race tests build on RaceTests.Race, which loads the
 * Desert scene with or without the countdown run out.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CameraTests
{
	static Transform T(string name) => Host.Find(name).transform;

	static float Roll() => T("PivotTilt").localRotation.eulerAngles.z;

	/// <summary>
	/// Invariant formatting keeps a dot as the decimal mark whatever the machine's culture, so the
	/// command always reads like "move PlayerCar 0 0 0.5".
	/// </summary>
	static void Move(string car, float x, float z) => Host.Command(FormattableString.Invariant($"move {car} {x} 0 {z}"));

	[Fact]
	public void TheIntroLooksFromTheFrontThenTheCameraTrailsRollsWidensAndShiftsInADrift()
	{
		RaceTests.Race(false);
		Transform rig = T("CameraRig");
		// Before the countdown ends, the intro view sits in front of the start, more than 5 units
		// up the z axis.
		Assert.True(rig.position.z > 5f);
		Engine.RunUntil(() => LevelManager.Instance.isPlayingState, 5f);
		Input.SetAxis("Horizontal", 1f);
		float z = 0f;
		// Steps grow by 0.02 on each move, from 0.5 to 1.68, so the car speeds up with steering
		// held and ends at z = 30 + 35.4 = 65.4.
		for (int i = 0; i < 60; i++)
			Move("PlayerCar", 0f, z += 0.5f + i * 0.02f);
		Vector3 follow = T("DriverFrontPos").position;
		// The rig trails the driver point by 3.8 to 4.4 along z and sits 1.5 above it, checked to
		// one decimal.
		Assert.InRange(follow.z - rig.position.z, 3.8f, 4.4f);
		Assert.Equal(follow.y + 1.5f, rig.position.y, 1);
		// With steering held right, the view rolls 5 to 7 degrees and the field of view widens to
		// somewhere in 65 to 95.
		Assert.InRange(Roll(), 5f, 7f);
		Assert.InRange(Game.Get<Camera>("Camera").fieldOfView, 65f, 95f);
		// Twenty more moves step x up by 1 each, a sideways slide to x = 20 while z climbs to
		// 85.4; the camera's local x then shifts by 0.2 to 0.3.
		for (int i = 1; i <= 20; i++)
			Move("PlayerCar", i, z += 1f);
		Assert.InRange(T("Camera").localPosition.x, 0.2f, 0.3f);
	}

	[Fact]
	public void BelowTwentyKmhOnlyTiltControlRollsTheView()
	{
		RaceTests.Race();
		Input.SetAxis("Horizontal", 1f);
		for (int i = 0; i < 60; i++)
			Move("PlayerCar", 0f, i * 0.1f);
		// Each move advances only 0.1, so the car stays slow and steering alone leaves the roll at
		// 0.
		Assert.Equal(0f, Roll(), 1);
		GameManager.Instance.options.ctrlType = ControlType.Tilt;
		Engine.Run(2f);
		// Two seconds after the switch to tilt control, the roll reads 310 to 320, which is 40 to
		// 50 degrees the other way.
		Assert.InRange(Roll(), 310f, 320f);
	}

	[Fact]
	public void CameraModesCycleWhilePlayingTheBackViewRestoresThePoseAndTheEndTurnsToTheCar()
	{
		GameManager gm = RaceTests.Race(false);
		VehicleCamera cam = Game.Get<VehicleCamera>("CameraRig");
		Transform rig = T("CameraRig");
		// Before the playing state, the call returns SmoothFollow and the saved index stays 0, so
		// the intro does not cycle modes.
		Assert.Equal(CamMode.SmoothFollow, cam.ChangeCamera(true));
		Assert.Equal(0, ES2.Load<UserOptions>(Db.playerOptions).currentCamInd);
		Engine.RunUntil(() => LevelManager.Instance.isPlayingState, 5f);
		bool? follows = null;
		// The handler is replaced, not added to, and it records the follow flag of each change.
		Delegates.OnCameraChanged = f => follows = f;
		Assert.Equal(CamMode.FronView, cam.ChangeCamera(true));
		Assert.False(follows);
		Assert.Equal(1, ES2.Load<UserOptions>(Db.playerOptions).currentCamInd);
		Engine.Frame();
		Assert.Equal(T("FrontViewPos").position, rig.position);
		// Called without true, the change reaches the live options (index 0), but the saved
		// options keep 1.
		Assert.Equal(CamMode.SmoothFollow, cam.ChangeCamera());
		Assert.True(follows);
		Assert.Equal((0, 1), (gm.options.currentCamInd, ES2.Load<UserOptions>(Db.playerOptions).currentCamInd));
		Engine.Frame();

		Vector3 pose = rig.position;
		// The back view needs a frame to move the rig; releasing it restores the earlier pose at
		// once, with no frame run.
		cam.BackCamera(true);
		Engine.Frame();
		Assert.Equal(T("BackViewPos").position, rig.position);
		Assert.Equal(180f, rig.rotation.eulerAngles.y, 1);
		cam.BackCamera(false);
		Assert.Equal(pose, rig.position);

		// Three seconds after the round ends, the rig stands more than 1.5 to the side of the
		// driver point and 2.5 ahead of it, and it yaws 200 to 225, turned back toward the car.
		LevelManager.Instance.GameFinished();
		LevelManager.Instance.GameFinished();
		Engine.Run(3f);
		Vector3 fromCar = rig.position - T("DriverFrontPos").position;
		Assert.True(fromCar.x > 1.5f && fromCar.z > 2.5f);
		Assert.InRange(rig.rotation.eulerAngles.y, 200f, 225f);

		// Handed no points, the camera finds them by name under its target. With no back view
		// pressed, the rig stays where it is.
		cam.target = T("PlayerCar");
		(Vector3, Quaternion) end = (rig.position, rig.rotation);
		cam.DoCameraSettings(new CameraSettings());
		Assert.Equal(end, (rig.position, rig.rotation));
		// The points are found on the following frame and then read back from the private settings
		// field by its name.
		Engine.Frame();
		CameraSettings found = Game.Field<CameraSettings>(cam, "settings");
		Assert.Equal(new[] { "DriverFrontPos", "FrontViewPos", "BackViewPos" }, new[] { found.smoothFollowPos.name, found.frontViewPos.name, found.backViewPos.name });
	}

	[Fact]
	public void TheQualityInTheOptionsSetsShadowsObjectsAndMaterialsWhenTheSceneLoads()
	{
		GameManager gm = RaceTests.Race(false);
		MeshRenderer road = Game.Get<MeshRenderer>("RoadMesh");
		Assert.Equal(LightShadows.Hard, Game.Get<Light>("Light").shadows);
		Assert.True(Host.Find("Trees").activeSelf);
		Assert.Null(road.sharedMaterial);
		Engine.Run(0.25f);
		Assert.Equal("RoadNormal", road.sharedMaterial.name);
		gm.options.graphicQuality = GraphicQuality.LOW;
		ES2.Save(gm.options, Db.playerOptions);
		SceneManager.LoadScene("Desert");
		Engine.Run(0.25f);
		Assert.Equal(LightShadows.None, Game.Get<Light>("Light").shadows);
		Assert.False(Host.Find("Trees").activeSelf);
		Assert.Equal("RoadLow", Game.Get<MeshRenderer>("RoadMesh").sharedMaterial.name);
	}

	[Fact]
	public void OptionsPagesLockAcrossAnInnerDragAndTabsCenterTheirPage()
	{
		Game.Start();
		Game.Tap("OptionsButton");
		UIScrollView pages = Game.Get<UIScrollView>("Pages");
		Host.Command("drag InnerItem 2 10");
		Assert.False(pages.enabled);
		Host.Command("drag InnerItem 10 2");
		Assert.True(pages.enabled);
		Game.Tap("Tab2");
		Engine.Run(2f);
		// The second tab centers its page at local x -600, one page to the left. The selected tab
		// takes its disabled color as its default, and the other tab turns white.
		Assert.Equal(-600f, T("Pages").localPosition.x, 0);
		UIButton tab1 = Game.Get<UIButton>("Tab1"), tab2 = Game.Get<UIButton>("Tab2");
		Assert.Equal((Color.white, tab2.disabledColor), (tab1.defaultColor, tab2.defaultColor));
		// Back to the first page from the scrolled view.
		Game.Tap("Tab1");
		Engine.Run(2f);
		Assert.Equal(0f, T("Pages").localPosition.x, 0);
		// Without centering, the clipped panel springs to the page.
		Host.Set(Game.Get<GoCenterOnChildButton>("Tab2"), "center", null);
		Host.Find("Tab2").SetActive(false);
		Host.Find("Tab2").SetActive(true);
		// Re-enabling the tab with no centering target logs no exception.
		Assert.False(Game.Logged("Exception"));
		Game.Tap("Tab2");
		Engine.Run(2f);
		Assert.Equal(-600f, T("Pages").localPosition.x, 0);
	}

	[Fact]
	public void TheTrackFollowerKeepsDistAndDownDistFromItsTransformAndTheLerpGoesFrom100To500()
	{
		Game.Start("TrackObjTest");
		T("Target").position = new Vector3(10f, 0f, 0f);
		T("Target").rotation = Quaternion.Euler(0f, 90f, 0f);
		Engine.Frame();
		// dist -5: five behind the target, which faces +x; downDist 3: three below it.
		Assert.True((new Vector3(5f, -3f, 0f) - T("Follower").position).magnitude < 0.01f);
		Assert.Equal(90f, T("Follower").rotation.eulerAngles.y, 1);

		Game.Start("GoToValueInTime");
		GoToValueInTime lerp = Game.Get<GoToValueInTime>("Lerp");
		// One frame short of five seconds, the value reads 300 to whole units; six seconds later
		// it holds exactly 500.
		Engine.Run(5f - Engine.frameTime);
		Assert.Equal(300f, lerp.actualLerpValue, 0);
		Engine.Run(6f);
		Assert.Equal(500f, lerp.actualLerpValue);
	}
}
