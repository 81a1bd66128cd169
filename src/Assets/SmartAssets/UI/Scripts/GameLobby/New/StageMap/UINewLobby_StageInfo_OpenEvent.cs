/*
 * Clears the clouds over the map when OpenEvent is called. Each sprite under m_Cloud eases off the
 * top or bottom of the screen while fading over 0.8 s, and the backing cloud fades as well. Once
 * the tweens have had time to finish, this GameObject is deactivated.
 */
using UnityEngine;
using System.Collections;

public class UINewLobby_StageInfo_OpenEvent : MonoBehaviour
{
	public GameObject m_Cloud;
	public GameObject m_CloudBack;

	public void OpenEvent()
	{
		StartCoroutine("RemoveCloud");
	}

	private IEnumerator RemoveCloud()
	{
		// If either cloud object is missing, nothing animates and this object stays active.
		if (m_Cloud == null || m_CloudBack == null)
		{
			yield break;
		}

		float fTime = 0.8f;

		float fHeight = Screen.height * 0.5f;

		UISprite[] uiSprite = m_Cloud.GetComponentsInChildren<UISprite>();
		for (int i = 0; i < uiSprite.Length; i++)
		{
			Vector3 vFrom = uiSprite[i].transform.localPosition;
			
			Vector3 vTo;
			if ( vFrom.y > 0f )
			{
				// The target is half the screen height past the centre, plus the sprite's scale,
				// so a sprite ends fully off screen in the direction it already leans.
				vTo = new Vector3(vFrom.x, fHeight + uiSprite[i].transform.localScale.y, vFrom.z);
			}
			else
			{
				vTo = new Vector3(vFrom.x, -fHeight - uiSprite[i].transform.localScale.y, vFrom.z);
			}

			TweenPosition tweenPosition = TweenPosition.Begin(uiSprite[i].gameObject, fTime, vTo);
			tweenPosition.method = UITweener.Method.EaseIn;
			TweenAlpha.Begin(uiSprite[i].gameObject, fTime, 0f);
		}
		TweenAlpha.Begin(m_CloudBack, fTime, 0f);

		// Waiting the full tween time lets the fades finish before deactivation hides everything
		// at once.
		yield return new WaitForSeconds(fTime);

		gameObject.SetActive(false);
	}
}
