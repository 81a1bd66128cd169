/*
 * Five seconds after Awake, each cloud sprite under m_ObjCloud eases off the top or bottom of the
 * screen while fading over one second, and the backing cloud fades out too.
 */
using UnityEngine;
using System.Collections;

public class UINewLobby_StageInfo_CloudControl : MonoBehaviour
{
	public GameObject m_ObjCloudBack;
    public GameObject m_ObjCloud;

    void Awake()
    {
        // Starting by name allows StopCoroutine("Cloud") to cancel it before the five seconds
        // pass.
        StartCoroutine("Cloud");
    }

	private IEnumerator Cloud()
	{
		yield return new WaitForSeconds(5.0f);

		float fHeight = Screen.height * 0.5f;

		UISprite[] uiSprite = m_ObjCloud.GetComponentsInChildren<UISprite>();
		for (int i = 0; i < uiSprite.Length; i++)
		{
			Vector3 vFrom = uiSprite[i].gameObject.transform.localPosition;
			Vector3 vTo;
			// Sprites above the centre move up and the rest move down, past half the screen height
			// by their scale. For example, a 720-pixel screen and a scale y of 200 give a target y
			// of 560.
			if (vFrom.y > 0f)
			{
				vTo = new Vector3(vFrom.x, fHeight + uiSprite[i].transform.localScale.y, vFrom.z);
			}
			else
			{
				vTo = new Vector3(vFrom.x, -fHeight - uiSprite[i].transform.localScale.y, vFrom.z);
			}

			TweenPosition tweenPosition = TweenPosition.Begin(uiSprite[i].gameObject, 1f, vTo);
			tweenPosition.method = UITweener.Method.EaseIn;
			TweenAlpha.Begin(uiSprite[i].gameObject, 1f, 0f);
		}
		TweenAlpha.Begin(m_ObjCloudBack, 1f, 0f);
	}
}
