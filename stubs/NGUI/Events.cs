// Stand-in for NGUI events and helpers: EventDelegate, UICamera (currentTouch), NGUITools.
using System;
using System.Reflection;
using UnityEngine;

// A serialized target + method name, called by reflection (private or public, inherited too).
[Serializable]
public class EventDelegate
{
	[SerializeField] private MonoBehaviour mTarget;
	[SerializeField] private string mMethodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public void Execute()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName))
			return;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
	}
}

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	// Set by the host while it sends a touch event (a drag), null otherwise.
	public static MouseOrTouch currentTouch;
}

public static class NGUITools
{
	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}
}
