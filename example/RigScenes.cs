using UnityEngine;

/// <summary>
/// The test rigs a developer drops into an empty scene: "VehicleTest" (a car with a Rigidbody,
/// four WheelColliders and the rig's labels), "TestNodejs2" (the node client on one object),
/// "TrackObjTest" (a follower of a target) and "GoToValueInTime" (on one object).
/// </summary>
public static partial class Host
{
	static bool BuildRig(string scene)
	{
		if (scene == "VehicleTest")
			BuildVehicleTest();
		else if (scene == "TestNodejs2")
			Obj("NodeClient").AddComponent<TestNodejs2>();
		else if (scene == "TrackObjTest")
			Add<TrackObjTest>(Obj("Follower"), "trans", Obj("Target").transform);
		else if (scene == "GoToValueInTime")
			Obj("Lerp").AddComponent<GoToValueInTime>();
		else
			return false;
		return true;
	}

	/// <summary>
	/// No physics runs, so the car is left as physics had it: rolling straight ahead at 70 km/h,
	/// its wheels at 530 rpm.
	/// </summary>
	static void BuildVehicleTest()
	{
		GameObject car = Obj("Car");
		car.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 70f / 3.6f);
		Transform com = Obj("COM", car).transform;
		com.localPosition = new Vector3(0f, -0.4f, 0.1f);
		WheelCollider[] wheels = new WheelCollider[4];
		string[] wheelNames = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
		for (int i = 0; i < wheels.Length; i++)
		{
			wheels[i] = Obj(wheelNames[i], car).AddComponent<WheelCollider>();
			wheels[i].rpm = 530f;
		}
		GameObject hud = Obj("Hud", Obj("UI Root"));
		Add<VehicleTest>(car, "com", com, "wheels", wheels, "engineSoundPath", "event:/Vehicle/Engine",
			"wheelTorqueLabel", Label("WheelRPM", hud), "motorTorqueLabel", Label("MotorRPM", hud), "speedLabel", Label("Speed", hud),
			"gearLabel", Label("Gear", hud), "torqueLabel", Label("Torque", hud), "ratioLabel", Label("GearRatio", hud),
			"torqueCurve", new AnimationCurve(new Keyframe(1000f, 200f), new Keyframe(4000f, 400f), new Keyframe(7000f, 350f), new Keyframe(12000f, 150f)),
			"gearRatios", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 3.6f), new Keyframe(2f, 2.2f), new Keyframe(3f, 1.5f), new Keyframe(4f, 1.1f), new Keyframe(5f, 0.9f)));
	}
}
