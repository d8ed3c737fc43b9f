// Stand-in for FMOD Studio (FMODUnity.RuntimeManager, FMOD.Studio.EventInstance): no sound; an instance records whether it was started.
namespace FMOD
{
	public enum RESULT { OK }
}

namespace FMOD.Studio
{
	public enum EVENT_PROPERTY { PITCH, VOLUME }

	public struct ParameterInstance { }

	public struct EventInstance
	{
		// True once start() was called, so a test can see the sound start.
		public bool started;

		public RESULT getParameter(string name, out ParameterInstance instance)
		{
			instance = new ParameterInstance();
			return RESULT.OK;
		}

		public RESULT setProperty(EVENT_PROPERTY index, float value) { return RESULT.OK; }

		public RESULT start()
		{
			started = true;
			return RESULT.OK;
		}
	}
}

namespace FMODUnity
{
	public static class RuntimeManager
	{
		public static FMOD.Studio.EventInstance CreateInstance(string path)
		{
			return new FMOD.Studio.EventInstance();
		}
	}
}
