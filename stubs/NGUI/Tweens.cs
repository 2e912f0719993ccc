// Stand-in for NGUI's UITweener and TweenScale: a factor from 0 to 1 moved on unscaled time.
// Not NGUI's code.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	float direction = 1f;

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void ResetToBeginning()
	{
		factor = direction > 0f ? 0f : 1f;
		OnUpdate(factor);
	}

	void Update()
	{
		factor = Mathf.Clamp01(factor + direction * RealTime.deltaTime / duration);
		OnUpdate(factor);
		if (factor == (direction > 0f ? 1f : 0f))
			enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
