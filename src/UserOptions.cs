using System;

public enum ControlType
{
	Tilt,
	Buttons,
	Wheel,
}

public enum GraphicQuality
{
	NORMAL,
	LOW,
}

/// <summary>
/// The on-screen control layout kept in the options.
/// </summary>
[Serializable]
public class Control
{
}

/// <summary>
/// The player's settings; the settings hold the defaults of a first start.
/// </summary>
[Serializable]
public class UserOptions
{
	public ControlType ctrlType;

	public Control ctrl = new Control();

	public float tiltSens;

	public float steeringSens;

	public float volume;

	public string language;

	// The camera mode (CamMode) last chosen.
	public int currentCamInd;

	public GraphicQuality graphicQuality;

	public bool TiltActive()
	{
		return ctrlType == ControlType.Tilt;
	}
}
