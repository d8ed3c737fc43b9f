using UnityEngine;

/// <summary>
/// Holds a window that menu buttons pointing here open.
/// </summary>
public class WindowUI : MonoBehaviour
{
	public MenuWindow window = new MenuWindow();
} // end public class
