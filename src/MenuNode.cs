using UnityEngine;

/// <summary>
/// Marks a menu button's node; MenuButton finds it on itself, its children or its parents.
/// </summary>
public class MenuNode : MonoBehaviour
{
} // end public class
