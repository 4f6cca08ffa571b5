// Stand-in for the NGUI interface kit (UILabel, UITweener, TweenPosition, NGUITools): a small working
// replacement for what the scripts call. Tweens move as frames pass; labels have no font but a size.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public int fontSize = 32;

	public int height
	{
		get
		{
			return text == null ? 0 : text.Split('\n').Length * fontSize;
		}
	}
}

/// <summary>
/// Moves its factor toward 1 (forward) or 0 (reverse) over duration while enabled; on arriving it disables
/// itself and calls onFinished.
/// </summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	public Action onFinished;
	private float direction = 1;

	public void PlayForward()
	{
		direction = 1;
		enabled = true;
	}

	public void PlayReverse()
	{
		direction = -1;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = direction > 0 ? 0 : 1;
		OnUpdate(tweenFactor);
	}

	void Update()
	{
		tweenFactor = Math.Clamp(tweenFactor + direction * Time.deltaTime / duration, 0, 1);
		OnUpdate(tweenFactor);
		if (tweenFactor == (direction > 0 ? 1 : 0))
		{
			enabled = false;
			if (onFinished != null)
				onFinished();
		}
	}

	protected virtual void OnUpdate(float factor)
	{
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public static class NGUITools
{
	public static void PlaySound(AudioClip clip)
	{
		Console.WriteLine("Sound: " + clip.name);
	}
}
