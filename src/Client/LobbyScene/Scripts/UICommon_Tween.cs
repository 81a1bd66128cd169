/*
 * Plays a LeanTween punch-scale on the component's own GameObject, using an amount and a duration
 * held in a serializable settings class.
 */
using UnityEngine;

[System.Serializable]
public class UICommon_TweenPunchScale
{
	public Vector3			m_punchAmount = Vector3.zero;
	public float			m_punchTime = 0;
	
	public void DoTweenPunchScale( GameObject go )
	{
		// A call made while the object is already tweening is ignored.
		if( LeanTween.isTweening( go ) )
		{
			return;
		}

		LeanTween.scale ( go, m_punchAmount, m_punchTime ).setEase(LeanTweenType.punch);
	}
}

public class UICommon_Tween : MonoBehaviour 
{
	public UICommon_TweenPunchScale	m_tweenPunchScale = null;
	
	public void DoTweenPunchScale()
	{
		m_tweenPunchScale.DoTweenPunchScale( this.gameObject );
	}
}
