using System.Collections;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class RigTests
{
	static VehicleTest Drive(float kmh, float wheelRpm, float throttle)
	{
		VehicleTest car = Game.Get<VehicleTest>("Car");
		Game.Get<Rigidbody>("Car").velocity = new Vector3(0f, 0f, kmh / 3.6f);
		foreach (WheelCollider wheel in car.wheels)
			wheel.rpm = wheelRpm;
		Input.SetAxis("Vertical", throttle);
		Engine.Frame();
		return car;
	}

	[Fact]
	public void ThrottleAt70KmhDrivesInThirdGear()
	{
		Game.Start("VehicleTest");
		VehicleTest car = Drive(70f, 530f, 1f);
		Assert.True(Game.Field<FMOD.Studio.EventInstance>(car, "engineSound").started);
		Assert.Equal(3, car.gearIndex);
		Assert.Equal("GEAR INDEX:       3", Game.Get<UILabel>("Gear").text);
		Assert.Equal("SPEED:    70", Game.Get<UILabel>("Speed").text);
		Assert.Equal("WHEEL RPM:     530", Game.Get<UILabel>("WheelRPM").text);
		// 1000 + 530 * 0.5 * 3.5 (final drive) * 1.5 (third gear)
		Assert.Equal("MOTOR RPM:   2391", Game.Get<UILabel>("MotorRPM").text);
		Assert.Equal("Motor tork    293", Game.Get<UILabel>("Torque").text);
		Assert.Equal("GEAR RATIO     1.5", Game.Get<UILabel>("GearRatio").text);
		Assert.Equal(car.torque * 1.5f * 3.5f, car.totalMotorTorque, 3);
		Assert.All(car.wheels, w => Assert.Equal(car.totalMotorTorque / 4f, w.motorTorque));
	}

	[Fact]
	public void GearComesFromSpeedUnderThrottleAndMotorRpmStaysInRange()
	{
		Game.Start("VehicleTest");
		foreach ((float kmh, int gear) in new[] { (29f, 1), (31f, 2), (121f, 4), (141f, 5) })
			Assert.Equal(gear, Drive(kmh, 530f, 0.5f).gearIndex);
		Assert.Single(Debug.logs, l => l.Contains(" speed: "));
		VehicleTest car = Drive(141f, 530f, 0f);
		Assert.Equal(0, car.gearIndex);
		Assert.All(car.wheels, w => Assert.Equal(0f, w.motorTorque));
		Assert.Equal(12000f, Drive(141f, 100000f, 1f).motorRPM);
		Assert.Equal(car.minRPM, Drive(10f, -500f, 1f).motorRPM);
	}

	[Fact]
	public void KeyDSendsFirstConnectAndEachAnswerIsLoggedOneAFrame()
	{
		ICollection queue = null;
		// A second run in the same process goes as the first.
		for (int run = 0; run < 2; run++)
		{
			Game.Start("TestNodejs2");
			Host.Command("key D");
			Assert.True(SpinWait.SpinUntil(() => { Engine.Frame(); return Debug.logs.Count > 0; }, 5000));
			Assert.Contains(@"\""process\"":\""first_connect\"",\""ok\"":true", Debug.logs.Single());
			queue = Static<ICollection>("messageQueue");
		}
		Debug.logs.Clear();
		TestNodejs2.Send();
		TestNodejs2.Send();
		Assert.True(SpinWait.SpinUntil(() => queue.Count == 2, 5000));
		Engine.Frame();
		Assert.Single(Debug.logs);
		Engine.Frame();
		Assert.Equal(2, Debug.logs.Count);
	}

	static T Static<T>(string name) => (T)typeof(TestNodejs2).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

	[Fact]
	public void AClosedConnectionEndsTheReaderAndTheObjectsEndClosesIt()
	{
		// The line closed from the far side: the reader ends and queues nothing.
		Game.Start("TestNodejs2");
		Thread reader = Static<Thread>("networkThread");
		Static<TcpClient>("client").Client.Shutdown(SocketShutdown.Receive);
		Assert.True(reader.Join(5000));
		Assert.Empty(Static<ICollection>("messageQueue"));

		// Destroyed, as when the game quits: the connection is closed and its reader ends.
		Game.Start("TestNodejs2");
		reader = Static<Thread>("networkThread");
		TcpClient client = Static<TcpClient>("client");
		Engine.Reset();
		Assert.False(reader.IsAlive);
		Assert.Null(client.Client);
		Assert.Null(Static<TcpClient>("client"));
	}
}
