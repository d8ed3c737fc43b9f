using UnityEngine;

/// <summary>
/// Selects the game mode named by mode, then opens its window as any menu button does.
/// </summary>
public class SelectGameModeButton : MenuButton
{
	public string mode;

	public override void OnClick ()
	{
		foreach (ModeCore modeCore in GameManager.Instance.modes)
		{
			if (modeCore.modeName == mode)
			{
				GameManager.Instance.CreateMode (modeCore);
				break;
			} // end if
		} // end foreach
		base.OnClick ();
	} // end public override void
} // end public class
