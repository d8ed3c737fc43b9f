using UnityEngine;

/// <summary>
/// A track's scene: the round (LevelManager, CachedComponents), the waypoints of the track's
/// centre line, the player's car and two AI cars, the camera rig, the scene's light and optional
/// objects, the road and the HUD labels. Its loading screen is the garage's, in the menu scene.
/// </summary>
public static partial class Host
{
	static void BuildRace(string scene)
	{
		GameObject uiRoot = SharedObjects();
		GameObject waypoints = Obj("Waypoints");
		Vector3[] corners = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 300f), new Vector3(100f, 0f, 300f), new Vector3(100f, 0f, 0f) };
		Transform[] points = new Transform[corners.Length];
		for (int i = 0; i < corners.Length; i++)
		{
			points[i] = Obj("Waypoint" + i, waypoints).transform;
			points[i].position = corners[i];
		}
		VehicleController player = Car("PlayerCar", 0f);
		Transform driverFront = Obj("DriverFrontPos", player.gameObject).transform;
		driverFront.localPosition = new Vector3(0f, 1.2f, 0.5f);
		Transform frontView = Obj("FrontViewPos", player.gameObject).transform;
		frontView.localPosition = new Vector3(0f, 1f, 3f);
		Transform backView = Obj("BackViewPos", player.gameObject).transform;
		backView.localPosition = new Vector3(0f, 1.5f, 5f);
		backView.localRotation = Quaternion.Euler(0f, 180f, 0f);
		Car("AI1", 10f);
		Car("AI2", 20f);
		GameObject level = Obj("Level");
		Add<CachedComponents>(level, "vehicleController", player, "waypoints", points);

		GameObject rig = Obj("CameraRig");
		GameObject pivot = Obj("PivotTilt", rig);
		pivot.AddComponent<PivotVibration>();
		Obj("Camera", pivot).AddComponent<Camera>().fieldOfView = 60f;
		VehicleCamera vehicleCamera = Add<VehicleCamera>(rig, "target", player.transform, "vehicleController", player);

		GameObject trees = Obj("Trees");
		GameObject sun = Obj("Light");
		Add<QualityManager>(sun, "sceneLight", sun.AddComponent<Light>(), "sceneObjects", new[] { trees });
		GameObject road = Obj("Road");
		Obj("RoadMesh", road).AddComponent<MeshRenderer>();
		Add<MaterialSetter>(road, "normal", new Material { name = "RoadNormal" }, "low", new Material { name = "RoadLow" });

		GameObject hud = Obj("Hud", uiRoot);
		Add<PosTextUI>(Label("Pos", hud).gameObject, "unit", true);
		Label("Overtakes", hud).gameObject.AddComponent<OvertakesTextUI>();
		GameObject results = Obj("Results", hud, false);
		Label("RoundPos", results).gameObject.AddComponent<RoundPosText>();
		Add<LevelManager>(level, "vehicleCamera", vehicleCamera, "resultsPanel", results,
			"cameraSettings", new CameraSettings { smoothFollowPos = driverFront, frontViewPos = frontView, backViewPos = backView });
	}

	static VehicleController Car(string name, float z)
	{
		GameObject car = Obj(name);
		car.transform.position = new Vector3(0f, 0f, z);
		return car.AddComponent<VehicleController>();
	}
}
