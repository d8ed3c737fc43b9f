using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One WaitForSeconds per duration, reused by every coroutine instead of allocating a new one.
/// </summary>
public static class Yielders
{
	private static readonly Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

	public static WaitForSeconds Get(float seconds)
	{
		WaitForSeconds wait;
		if (!waits.TryGetValue(seconds, out wait))
		{
			wait = new WaitForSeconds(seconds);
			waits.Add(seconds, wait);
		}
		return wait;
	}
}
