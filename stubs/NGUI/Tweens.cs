// NGUI stand-in written for this project: tweens run over game time and set their target's value each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

// Waits `delay`, then moves its factor 0 -> 1 (forward) or 1 -> 0 (reverse) over `duration` and
// applies it; at the end it disables itself and calls onFinished. Enabled tweens play.
public class UITweener : MonoBehaviour
{
	const double Epsilon = 1e-5;

	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	int mDirection = 1;
	[NonSerialized] double mFactor;
	[NonSerialized] bool mStarted;
	[NonSerialized] double mDelayLeft;

	protected virtual void Update()
	{
		double dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		if (mDelayLeft > 0)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > Epsilon) return;
			dt = mDelayLeft < -Epsilon ? -mDelayLeft : 0;
			mDelayLeft = 0;
		}
		mFactor += duration > 0f ? mDirection * dt / duration : mDirection;
		bool done = mDirection > 0 ? mFactor >= 1 - Epsilon : mFactor <= Epsilon;
		if (!done) { Sample(mFactor); return; }
		mFactor = mDirection > 0 ? 1 : 0;
		Sample(mFactor);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	void Sample(double factor) { OnUpdate((float)factor); }

	// Applies the value at this factor to the target.
	protected virtual void OnUpdate(float factor) { }

	public void PlayForward() { Play(1); }

	public void PlayReverse() { Play(-1); }

	// Sets the direction and plays on from the current factor.
	void Play(int direction)
	{
		mDirection = direction;
		enabled = true;
	}

	// Back to the start of the current direction (the delay is waited again).
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection > 0 ? 0 : 1;
		Sample(mFactor);
	}

	// onFinished becomes just this call.
	public void SetOnFinished(EventDelegate.Callback del)
	{
		onFinished.Clear();
		onFinished.Add(new EventDelegate(del));
	}

	// The first T on this object, found and never added.
	protected T Find<T>() where T : Component
	{
		T[] found = GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// The alpha of the widget or panel on this object.
	protected override void OnUpdate(float f)
	{
		UIRect rect = Find<UIRect>();
		if (rect != null) rect.alpha = from + (to - from) * f;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float f)
	{
		UIWidget w = Find<UIWidget>();
		if (w != null) w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f,
			from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
}
