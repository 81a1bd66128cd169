/*
 * Runs an obstacle's impact sequence as a coroutine: it waits delayTime seconds, calls the effect,
 * sound, score, life and UI steps in that order, then destroys the obstacle's GameObject. Callers
 * must start PlayImpactPerformance with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class Obstacle_BasicController : MonoBehaviour
{
	//------------------------------------------
	
	public float		delayTime = 0f;
	
	//-----------------------
	// PlayImpactEffect
	public GameObject	impactEffectPrefab;
	
	// PlayImpactSound
	public AudioClip	impactAudioClip;
	public float		volumeModifier = 1.0f;

	// PlayImpactLife
	public int			impactLife = 1;
	
	// SpeedChange
	public float		speedChangeRatio		= 0.7f;
	public float		speedChangeReturnTime	= 1.0f; 
	//------------------------------
	
	//------------------------------
	public IEnumerator PlayImpactPerformance()
	{
		// With the default delay of 0 the wait still yields, so the steps run no sooner than the
		// next frame.
		yield return new WaitForSeconds(delayTime);
		
		// do
		PlayImpactEffect();
		PlayImpactSound();
		PlayImpactScore();
		PlayImpactLife();
		PlayImpactUI();

		// Destroying the object also ends this coroutine and any others running on it.
		Destroy(gameObject);
	}
		
	private void PlayImpactEffect()
	{
	}
	
	private void PlayImpactSound()
	{
	}
	
	//------------------------------
	private void PlayImpactLife()
	{
	}
	
	private void PlayImpactScore()
	{

	}
	
	private void PlayImpactUI()
	{
	}
}
