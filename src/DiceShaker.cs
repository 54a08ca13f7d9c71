/*
 * Plays the shake sound on each call and, unless a shake is already running, jitters the roller in
 * x and y for _ShakeTime seconds before returning it to its start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the glass roller briefly before a throw.
/// </summary>
public class DiceShaker : MonoBehaviour
{
	public float _ShakeTime = 0.3f;
	public float _ShakeAmount = 0.1f;

	bool mbShaking;

	public void ShakeRoller()
	{
		CEffectsPlayer.Instance.Play(Common.SFX_Shake, 1.0f);
		// A call during a shake only plays the sound, so the saved start is never taken
		// mid-jitter.
		if (!mbShaking)
			StartCoroutine(Shake());
	}

	IEnumerator Shake()
	{
		mbShaking = true;
		Vector3 vPosition = transform.position;
		for (float fTime = 0.0f; fTime < _ShakeTime; fTime += Time.deltaTime)
		{
			transform.position = vPosition + new Vector3(Random.Range(-_ShakeAmount, _ShakeAmount), Random.Range(-_ShakeAmount, _ShakeAmount), 0.0f);
			yield return null;
		}
		transform.position = vPosition;
		mbShaking = false;
	}
}
