// Stand-in for NGUI layout: UIPanel, UIDrawCall.Clipping, UIScrollView, UIDragScrollView, UIGrid, UICenterOnChild.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall
{
	public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }

	// As NGUI: the clip offset moves opposite to the panel as it scrolls from where it woke, so it is
	// the view centre in the panel's own space.
	private Vector3 start;
	private void Awake() { start = transform.localPosition; }
	internal Vector3 clipOffset { get { return start - transform.localPosition; } }
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }
	public Movement movement;
	public bool canMoveHorizontally { get { return movement == Movement.Horizontal; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical; } }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

// As NGUI: Start, or setting repositionNow, lays the active children out once in a row (NGUI's default
// 200-wide cells), then the grid disables itself.
public class UIGrid : MonoBehaviour
{
	public enum Sorting { None, Alphabetic }
	public Sorting sorting;

	public bool repositionNow
	{
		set { if (value) enabled = true; }
	}

	private void Start() { Reposition(); enabled = false; }
	private void Update() { Reposition(); enabled = false; }

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).gameObject.activeSelf)
				children.Add(transform.GetChild(i));
		if (sorting == Sorting.Alphabetic)
			children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int n = 0; n < children.Count; n++)
			children[n].localPosition = new Vector3(n * 200f, 0f, children[n].localPosition.z);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;

	// Springs the parent panel (at NGUI's default strength 8) so the target sits at the panel's view
	// centre, along the axes its scroll view moves.
	public void CenterOn(Transform target)
	{
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (target != null && panel != null)
		{
			Transform pt = panel.cachedTransform;
			Vector3 offset = pt.InverseTransformPoint(target.position) - panel.clipOffset;
			UIScrollView sv = panel.GetComponent<UIScrollView>();
			if (sv != null && !sv.canMoveHorizontally)
				offset.x = 0f;
			if (sv != null && !sv.canMoveVertically)
				offset.y = 0f;
			offset.z = 0f;
			SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, 8f);
		}
		if (onCenter != null)
			onCenter(target != null ? target.gameObject : null);
	}
}
