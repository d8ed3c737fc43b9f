using UnityEngine;

/// <summary>
/// Marks the scroll view that nested LockScrollViews pass their drags to.
/// </summary>
public class UIParentScrollView : MonoBehaviour
{
} // end public class
