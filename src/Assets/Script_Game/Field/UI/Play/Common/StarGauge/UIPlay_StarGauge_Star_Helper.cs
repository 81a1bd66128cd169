/*
 * Animates one star mark of the star gauge. Awake turns off its effect sprites and scale tween.
 * ActiveStarMark runs yStarMark, which punches the optional tween, turns the effect sprites on,
 * and one second later enables the scale tween.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_StarGauge_Star_Helper : MonoBehaviour
{
	public	TweenScale					m_tsStarFX;
	public	UISprite[]					m_starFXs;
	public	UICommon_Tween				m_tweenPunchScale;
	
	//====================================
	void Awake()
	{
		EnableStarFX( false );
		EnableTweenScaleStarFX( false );
	}
	//====================================

	//====================================
	public void ActiveStarMark()
	{
		StartCoroutine( yStarMark() );
	}
	IEnumerator yStarMark()
	{
		DoTweenPunchScale();

		EnableStarFX( true );

		yield return new WaitForSeconds( 1f );

		EnableTweenScaleStarFX( true );
	}
	//====================================

	//====================================
	void EnableStarFX( bool enable )
	{
		for (int i = 0, loopMax = m_starFXs.Length; i < loopMax; i++)
		{
			m_starFXs[i].enabled = enable;
		}
	}

	void EnableTweenScaleStarFX( bool enable )
	{
		if (m_tsStarFX)
		{
			m_tsStarFX.enabled = enable;
		}
	}

	void DoTweenPunchScale()
	{
		if (m_tweenPunchScale)
		{
			m_tweenPunchScale.DoTweenPunchScale();
		}
	}
	//====================================
}
