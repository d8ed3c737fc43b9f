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
		public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args), false);
		public static void LogWarning(object message) => Write(message, false);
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

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8f) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent, Type requiredComponent2 = null) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows { get; set; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5, ETC_RGB4 = 34 }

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

	public class Cubemap : Texture
	{
		public Cubemap(int width, TextureFormat format, bool mipChain) { this.width = height = width; }
	}

	/// <summary>No shader: textures set by name are only kept.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		/// <summary>Not Unity API (Unity needs a Shader): for the host to make material assets.</summary>
		public Material() { }
		public void SetTexture(string name, Texture value) => textures[name] = value;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
	}

	public class MeshRenderer : Renderer { }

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
