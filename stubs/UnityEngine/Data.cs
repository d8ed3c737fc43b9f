// Stand-in for the Unity engine (UnityEngine): Debug, Application, Screen, inspector attributes, and rendering/physics components as plain data holders (no renderer, no physics).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Not Unity API: every line logged, in order (also written to the console).</summary>
		public static readonly List<string> logs = new List<string>();
		static void Write(object message, bool error)
		{
			string line = message?.ToString() ?? "Null";
			logs.Add(line);
			(error ? Console.Error : Console.Out).WriteLine(line);
		}
		public static void Log(object message) => Write(message, false);
		public static void LogError(object message) => Write(message, true);
		public static void LogException(Exception exception) => Write(exception, true);
	}

	public static class Application
	{
		public static bool isPlaying => true;
		/// <summary>Settable for the host; defaults to a folder under the system temp dir.</summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "racinggame");
		public static string identifier { get; set; } = "com.example.racinggame";
		/// <summary>Not Unity API: every URL passed to OpenURL.</summary>
		public static readonly List<string> openedUrls = new List<string>();
		public static void OpenURL(string url) => openedUrls.Add(url);
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
	}

	public enum LightShadows { None, Hard }

	public class Light : Behaviour
	{
		public LightShadows shadows { get; set; }
	}

	public enum TextureFormat { ETC_RGB4 }

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
	}

	public class Cubemap : Texture { }

	/// <summary>No shader: textures set by name are only kept.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string name, Texture value) => textures[name] = value;
	}

	public class MeshRenderer : Component
	{
		public Material sharedMaterial { get; set; }
	}

	/// <summary>No physics: the values are what the game or the host last set.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 centerOfMass { get; set; }
	}

	public class WheelCollider : Component
	{
		public float rpm { get; set; }
		public float steerAngle { get; set; }
		public float motorTorque { get; set; }
	}
}
