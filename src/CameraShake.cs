/*
 * Jitters a transform around the local position it had when it was enabled. Shake sets or stacks
 * the strength and duration. Update moves the transform by a random offset that shrinks as time
 * runs out, then snaps it back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Transform camTransform;
	public float shakeTime = 0;
	public float shakeAmount = 1f;
	Vector3 originalPos;
	public bool enableShake = false;
	
	public void Shake(float _shakeTime = 1f, float _shakeAmount = 1f, bool _enableShake = true)
	{
		// A fresh shake replaces the amount. One that arrives during a shake adds half its amount
		// while the total is under 10, so 4 and then 4 gives 6.
		if(shakeTime == 0)
			shakeAmount = _shakeAmount;
		else if(shakeAmount < 10)
			shakeAmount += _shakeAmount / 2f;
		shakeTime = _shakeTime;
		enableShake = _enableShake;
	}
	
	void Awake()
	{
		if (camTransform == null) 
		{
			camTransform = GetComponent (typeof(Transform)) as Transform;
		}
	}

	void OnEnable ()
	{
		originalPos = camTransform.localPosition;
	}

	void Update (){	
		if(enableShake)
		{
			if (shakeTime > 0) 
			{
				camTransform.localPosition = originalPos + Random.insideUnitSphere * Mathf.Lerp (0,(shakeAmount / 30),shakeTime);
				// Time drains three times faster than real time, so a shake time of 1 lasts about
				// a third of a second. Lerp clamps its factor, so values above 1 shake at full
				// strength.
				shakeTime -= Time.deltaTime * 3;
			}
			else 
			{
				shakeTime = 0;
				camTransform.localPosition = originalPos;
			}
		}
	}
}
