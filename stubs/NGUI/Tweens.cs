// Stand-in for NGUI tweens and springs: UITweener, TweenScale, TweenFill, SpringPanel, SpringPosition.
using UnityEngine;

// As NGUI: a tween waits `delay`, then goes linearly from its start value to `to` over `duration`, on unscaled time.
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration;
	private float mElapsed;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null)
			tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.delay = 0f;
		tw.mElapsed = 0f;
		tw.enabled = true;
		return tw;
	}

	private void Update()
	{
		// Always unscaled time; NGUI's UITweener makes this a choice through its ignoreTimeScale
		// field.
		mElapsed += Time.unscaledDeltaTime;
		if (mElapsed < delay)
			return;
		float f = Mathf.Clamp01((mElapsed - delay) / duration);
		Sample(f);
		// At the end the tween only disables itself; NGUI's tweens can instead loop or ping-pong,
		// and they run their onFinished delegates, which this stub lacks.
		if (f >= 1f)
			enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		return tw;
	}

	protected override void Sample(float f)
	{
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}

public class TweenFill : UITweener
{
	public float from;
	public float to;

	public static TweenFill Begin(GameObject go, float duration, float fill)
	{
		TweenFill tw = Begin<TweenFill>(go, duration);
		tw.from = go.GetComponent<UISprite>().fillAmount;
		tw.to = fill;
		return tw;
	}

	protected override void Sample(float f)
	{
		GetComponent<UISprite>().fillAmount = Mathf.Lerp(from, to, f);
	}
}

// As NGUI: a spring moves the local position toward `target` by 1 - e^(-strength * dt) a frame, snapping when close.
public abstract class UISpring : MonoBehaviour
{
	public Vector3 target;
	public float strength;

	protected static T Begin<T>(GameObject go, Vector3 pos, float strength) where T : UISpring
	{
		T sp = go.GetComponent<T>();
		if (sp == null)
			sp = go.AddComponent<T>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	private void Update()
	{
		Vector3 p = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
		if ((target - p).sqrMagnitude < 0.01f)
		{
			p = target;
			enabled = false;
		}
		transform.localPosition = p;
	}
}

public class SpringPanel : UISpring
{
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		return Begin<SpringPanel>(go, pos, strength);
	}
}

public class SpringPosition : UISpring
{
	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		return Begin<SpringPosition>(go, pos, strength);
	}
}
