// Replacement for the iTween script, with the calls the game makes: ScaleTo tweens an object's scale
// over the frames, after its delay, from where it is to the target, shaped by its ease (linear when
// none is given). A tween that starts ends any other running scale tween of the same object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutSine,
		easeInBounce,
		easeInElastic,
		easeOutElastic,
	}

	Vector3 mvFrom;
	Vector3 mvTo;
	float mfTime;
	float mfDelay;
	float mfElapsed;
	EaseType meEase = EaseType.linear;
	bool mbRunning;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 s = target.transform.localScale;
		iTween tween = target.AddComponent<iTween>();
		tween.mvTo = new Vector3(Get(args, "x", s.x), Get(args, "y", s.y), Get(args, "z", s.z));
		tween.mfTime = Get(args, "time", 1f);
		tween.mfDelay = Get(args, "delay", 0f);
		if (args.ContainsKey("easetype"))
			tween.meEase = (EaseType)args["easetype"];
	}

	static float Get(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		mfElapsed += Time.deltaTime;
		if (mfElapsed < mfDelay)
			return;
		if (!mbRunning)
		{
			mbRunning = true;
			mvFrom = transform.localScale;
			foreach (iTween other in GetComponents<iTween>())
			{
				if (other != this && other.mbRunning)
					Destroy(other);
			}
		}
		float t = mfTime <= 0 ? 1 : Mathf.Clamp01((mfElapsed - mfDelay) / mfTime);
		transform.localScale = Vector3.LerpUnclamped(mvFrom, mvTo, Ease(t));
		if (t >= 1)
			Destroy(this);
	}

	float Ease(float t)
	{
		const float fThird = 2f * Mathf.PI / 3f;
		switch (meEase)
		{
			case EaseType.easeInOutSine:
				return (1 - Mathf.Cos(Mathf.PI * t)) / 2;
			case EaseType.easeInBounce:
				return 1 - BounceOut(1 - t);
			case EaseType.easeInElastic:
				return t <= 0 || t >= 1 ? t : -Mathf.Pow(2, 10 * t - 10) * Mathf.Sin((10 * t - 10.75f) * fThird);
			case EaseType.easeOutElastic:
				return t <= 0 || t >= 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((10 * t - 0.75f) * fThird) + 1;
			default:
				return t;
		}
	}

	static float BounceOut(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1 / d)
			return n * t * t;
		if (t < 2 / d)
			return n * (t -= 1.5f / d) * t + 0.75f;
		if (t < 2.5f / d)
			return n * (t -= 2.25f / d) * t + 0.9375f;
		return n * (t -= 2.625f / d) * t + 0.984375f;
	}
}
