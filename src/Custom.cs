using System;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: number and score texts, logging, time stamps, hashing and object creation.
/// Numbers are written with the invariant culture, so 36000 is "36,000" on every device.
/// </summary>
public static class Custom
{
	public enum DebugType
	{
		None,
		ADS,
		ADMOB,
		CHARTBOOST,
		GameServices,
		ServerSync,
	}

	/// <summary>
	/// A whole number, so 2.6 is "3"; separator groups the thousands. No caller asks for decimals,
	/// so that flag is not used.
	/// </summary>
	public static string ToString(double number, bool separator = false, bool decimals = false)
	{
		return number.ToString(separator ? "N0" : "F0", CultureInfo.InvariantCulture);
	}

	public static string ToStringFormat(double number)
	{
		return ToString(number, true);
	}

	public static string ToCurrency(double money)
	{
		return "$" + ToStringFormat(money);
	}

	/// <summary>
	/// 1st, 2nd, 3rd, 4th ... 11th, 12th, 13th ... 21st.
	/// </summary>
	public static string ToRank(double position)
	{
		long n = (long)Math.Round(position);
		string suffix = "th";
		if (n % 100 < 11 || n % 100 > 13)
		{
			if (n % 10 == 1)
			{
				suffix = "st";
			}
			else if (n % 10 == 2)
			{
				suffix = "nd";
			}
			else if (n % 10 == 3)
			{
				suffix = "rd";
			}
		}
		return n + suffix;
	}

	public static string ToPosScore(double position)
	{
		return ToRank(position);
	}

	public static string ToDriftScore(double score)
	{
		return ToStringFormat(score) + " pts";
	}

	/// <summary>
	/// Metres below a kilometre, else kilometres with one decimal: 350 m, 1.2 km.
	/// </summary>
	public static string ToDistanceScore(double meters)
	{
		if (meters >= 1000)
		{
			return (meters / 1000).ToString("0.0", CultureInfo.InvariantCulture) + " km";
		}
		return ToString(meters) + " m";
	}

	/// <summary>
	/// The only caller formats overtake scores without their unit, so type and unit are not used.
	/// </summary>
	public static string ToScoreFormat(ScoreType type, double score, bool unit)
	{
		return ToStringFormat(score);
	}

	/// <summary>
	/// Decoded JSON numbers arrive as long or double, strings as text; all are converted.
	/// </summary>
	public static int ToInt32(object value)
	{
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	public static void DebugLog(string text, DebugType type = DebugType.None)
	{
		Debug.Log("[" + type + "] " + text);
	}

	/// <summary>
	/// Seconds since 1970-01-01 UTC.
	/// </summary>
	public static long UtcTimestampNow()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// True once at least seconds have passed since savedTime.
	/// </summary>
	public static bool IsPassTime(long savedTime, long seconds)
	{
		return UtcTimestampNow() - savedTime >= seconds;
	}

	public static string UrlDecode(string url)
	{
		return WebUtility.UrlDecode(url);
	}

	/// <summary>
	/// Lowercase hex of the SHA-256 of the UTF-8 text.
	/// </summary>
	public static string GetHashSha256(string text)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}

	/// <summary>
	/// The score to keep: for a time trial the lower time, where 0 means no time yet; for the
	/// other missions the higher score.
	/// </summary>
	public static long GetMaxScore(MissionType type, long oldScore, long newScore)
	{
		if (type == MissionType.TimeTrial)
		{
			return oldScore == 0 || (newScore > 0 && newScore < oldScore) ? newScore : oldScore;
		}
		return Math.Max(oldScore, newScore);
	}

	/// <summary>
	/// There are no localization tables, so the key itself is the text, followed by param when
	/// one is given.
	/// </summary>
	public static string GetLocalizeStr(string key, string param)
	{
		return string.IsNullOrEmpty(param) ? key : key + " " + param;
	}

	/// <summary>
	/// A copy of prefab; under a parent it sits at the parent's origin with no rotation and unit
	/// scale, as NGUI children are added.
	/// </summary>
	public static GameObject CreateObject(this GameObject prefab, Transform parent = null)
	{
		GameObject obj = UnityEngine.Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = obj.transform;
			t.SetParent(parent, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return obj;
	}

	/// <summary>
	/// Depth-first search of current and its children by name. Callers look for whole names, so
	/// contains is not used.
	/// </summary>
	public static Transform SearchHierarchyForBone(Transform current, string name, bool contains)
	{
		if (current.name == name)
		{
			return current;
		}
		for (int i = 0; i < current.childCount; i++)
		{
			Transform found = SearchHierarchyForBone(current.GetChild(i), name, contains);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Detaches and destroys every child, so a grid laid out right after no longer counts them.
	/// </summary>
	public static void ClearNodes(this Transform parent)
	{
		while (parent.childCount > 0)
		{
			Transform child = parent.GetChild(0);
			child.SetParent(null);
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}
}
