// Stand-in for NGUI widgets: UILabel, UISprite, UITexture, UIAtlas, UIButton, UILocalize.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

// The host fills spriteNames from the game's data.
public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	public List<string> GetListOfSprites()
	{
		return spriteNames;
	}
}

public class UIButton : MonoBehaviour
{
	public Color hover = Color.white;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	[SerializeField] private Color mDefaultColor = Color.white;
	private Color mStartingColor;
	private bool mInit;

	// The methods the editor wired to the button; NGUI runs them on a click while it is enabled.
	public List<EventDelegate> onClick = new List<EventDelegate>();

	private void OnClick()
	{
		if (isEnabled)
			foreach (EventDelegate d in onClick)
				d.Execute();
	}

	public bool isEnabled { get; set; } = true;

	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; }
	}

	// As NGUI: back to the color the button started with.
	public void ResetDefaultColor()
	{
		defaultColor = mStartingColor;
	}

	private void Init()
	{
		if (mInit)
			return;
		mInit = true;
		mStartingColor = mDefaultColor;
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;
}
