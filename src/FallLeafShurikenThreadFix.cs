/*
 * On each enable, collects every child particle system and switches its emission off; a coroutine
 * then waits one frame, re-enables emission and restarts them.
 */
using UnityEngine;
using System.Collections;

public class FallLeafShurikenThreadFix : MonoBehaviour 
{
	private ParticleSystem[] systems;

	void OnEnable()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in systems)
		{
			ps.enableEmission = false;
		}
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame()
	{
		yield return null;
		foreach (ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
}
