/*
 * Drives one stage spot on the lobby stage map: it builds the stage name and the star-count label
 * out of one digit sprite per character, and plays the step-on and achievement sequences along the
 * steps that lead to the spot. In Awake the control reads its stage key from the parent content
 * and registers itself under that key with the lobby's stage map manager. It also lays out the
 * name and passes the key to the achievement part. The animated methods use timed coroutines. The
 * Immediately variants apply the same end state without waiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shared;

/// <summary>
/// Holds the stage-name digit sprites and their colors. Entry 0 is the reference sprite set in the
/// inspector, and the other entries are created at runtime as its siblings.
/// </summary>
[System.Serializable]
public class StageSpotName
{
	public GameObject m_StepSpot            = null;
	public List<UISprite> m_listStageSpotName = new List<UISprite>();
	public Color  m_colorNameOff            = Color.white;
	public Color  m_colorEffectOff          = Color.white;
	public Color  m_colorNameOn             = Color.white;
	public Color  m_colorEffectOn           = Color.white;

	/// <summary>
	/// After this the list is null, so both Set methods return at once.
	/// </summary>
	public void Destroy()
	{
		m_listStageSpotName.Clear();
		m_listStageSpotName = null;
	}

	/// <summary>
	/// Maps each character to a sprite named "Num_&lt;char&gt;". The first character reuses the
	/// reference sprite, the rest get new sprites under the same parent, and then the whole row is
	/// centred on the reference's original x. stageName must be non-empty because stageName[0] is
	/// read unguarded; Awake checks this.
	/// </summary>
	public void SetStageSpotName(string stageName)
	{
		if( m_listStageSpotName == null || m_listStageSpotName.Count <= 0 )
			return;

		UISprite referenceSprite = m_listStageSpotName[0];
		if( referenceSprite == null )
			return;

		referenceSprite.spriteName = string.Format("Num_{0}", stageName[0]);
		referenceSprite.MakePixelPerfect();

		if( stageName.Length == 1 )
			return;

		int itorNext = 0;
		UISprite sprite = null;
		int stageNameLength = stageName.Length;
		// localScale.x serves as the sprite width after MakePixelPerfect. offsetX becomes the
		// total width of the row.
		float offsetX = referenceSprite.transform.localScale.x;
		for( int i = 1; i < stageNameLength; i ++ )
		{
			sprite = NGUITools.AddSprite(referenceSprite.transform.parent.gameObject, referenceSprite.atlas, string.Format("Num_{0}", stageName[i]));
			if( sprite == null )
				continue;

			sprite.MakePixelPerfect();
			sprite.depth = referenceSprite.depth;
			sprite.transform.localRotation = Quaternion.identity;
			sprite.transform.localPosition = Vector3.zero;
			offsetX += sprite.cachedTransform.localScale.x;
			m_listStageSpotName.Add(sprite);
		}

		// Example: reference at x=100 with widths 20 and 30 gives offsetX=50 and a start of 75.
		// The centres land at 85 and 110, so the row spans 75 to 125 around 100.
		Vector3 nextPosition = Vector3.right * (referenceSprite.transform.localPosition.x - (offsetX * 0.5f));
		for( int i = 0, max = m_listStageSpotName.Count; i < max; i ++ )
		{
			sprite = m_listStageSpotName[i];
			// A null entry stops the layout, and later sprites keep their position.
			if( sprite == null )
				return;

			itorNext = i + 1;
			Transform trList = sprite.cachedTransform;
			nextPosition.x += (trList.localScale.x * 0.5f);
			sprite.name = string.Format("{0}{1}", referenceSprite.name, itorNext.ToString());
			sprite.transform.localPosition = nextPosition;
			nextPosition.x += (trList.localScale.x * 0.5f);
		}
	}

	/// <summary>
	/// Applies the on or off name color to every sprite in the list.
	/// </summary>
	public void SetStageSpotNameColor(bool stageSpotOn)
	{
		if( m_listStageSpotName == null || m_listStageSpotName.Count <= 0 )
			return;

		if( !stageSpotOn )
		{
			for( int i = 0, max = m_listStageSpotName.Count; i < max; i ++ )
				m_listStageSpotName[i].color = m_colorNameOff;
		}
		else
		{
			for( int i = 0, max = m_listStageSpotName.Count; i < max; i ++ )
				m_listStageSpotName[i].color = m_colorNameOn;
		}
	}
}

public class UINewLobby_StageInfo_StepControl : MonoBehaviour
{
	public Asset_Common.StageType m_stageType = Asset_Common.StageType.Stage_Normal;
	
	/// <summary>
	/// The timings are NonSerialized, so the inspector never overrides these defaults.
	/// ActiveStepOnEvent may overwrite the start delay.
	/// </summary>
	[System.NonSerialized]
	public float m_eventSetpOnStartDelayTime        = 1.0f;
	[System.NonSerialized]
	public float m_eventStepOnIntervalTime          = 0.15f;
	[System.NonSerialized]
	public float m_eventStepAchieveStartDelayTime   = 0.1f;
	
	public StageSpotName   m_stageSpotName          = null;
	public UIButtonMessage m_uiSpotButtonMessage    = null;
	public UINewLobby_StageInfo_Step[] m_stepList   = null;
	public List<UISprite>  m_listStarCount          = new List<UISprite>();

	public StageSpotAchieve m_stepAchieve;
	public UINewLobby_StageInfo_OpenEvent m_uiOpenEvent = null;


	/// <summary>
	/// Filled in Awake from the parent's m_tid. It stays 0 when the parent has no
	/// UINewLobby_StageInfo_Content.
	/// </summary>
	[HideInInspector]
	public Transform m_transform = null;
	[HideInInspector]
	public Transform m_parent    = null;
	[HideInInspector]
	public short m_stageDBKey = 0;

	public UILabel m_textStar         = null;
	public GameObject m_OpenGateLock      = null;
	public GameObject m_OpenGateStarCount = null;
	public GameObject m_OpenGateEffect    = null;
	//---------------------------------------------------------------------------------
	private void Awake()
	{
		m_transform = transform;
		m_parent    = m_transform.parent;
		
		// Without a parent, nothing is registered and the name is never laid out.
		if( m_parent )
		{
			if( m_uiSpotButtonMessage )
				m_uiSpotButtonMessage.target = m_parent.gameObject;

			UINewLobby_StageInfo_Content uiParent = m_parent.GetComponent<UINewLobby_StageInfo_Content>();
			if( uiParent )
			{
				m_stageDBKey = (short)uiParent.m_tid;

				UILobbyManager.Instance.m_uiStageMapManager.Add(m_stageDBKey, this);

				if( AssetTable.Instance.m_StageTable != null )
				{
					string stageName = AssetTable.Instance.m_StageTable.GetStageName(m_stageDBKey);
					if( !string.IsNullOrEmpty(stageName) && m_stageSpotName != null )
					{
						m_stageSpotName.SetStageSpotName(stageName);
						m_stageSpotName.SetStageSpotNameColor(false);
					}
				}

				// m_stepAchieve is used without a null check here, so it must be assigned.
				m_stepAchieve.SetStageDBKey(m_stageDBKey);
			}
		}
	}

	private void OnDestroy()
	{
		if( m_stageSpotName != null )
			m_stageSpotName.Destroy();
	}
	//---------------------------------------------------------------------------------
	public void EnableUICenterOnChild(bool enable)
	{
		// Relies on m_parent from Awake. A null parent would throw here.
		UICenterOnChild uiCenterOnChild = m_parent.GetComponent<UICenterOnChild>();
		if( uiCenterOnChild == null )
			return;

		uiCenterOnChild.enabled = enable;
	}

	/// <summary>
	/// Lights every step instantly, turns the name on and hides the gate lock. Null steps are
	/// logged and skipped.
	/// </summary>
	public void ActiveStepOnEventImmediately()
	{
		if( m_stepList.Length == 0 )
			return;

		// Runs from the last step to the first, the same order as yEventStepOn.
		for( int i = (m_stepList.Length - 1); 0 <= i; i -- )
		{
			if (m_stepList [i] != null) {
				m_stepList [i].ActiveStepOn (true, true);
			} else {
				Debug.Log("ActiveStepOnEventImmediately" + m_stageDBKey);
			}
		}
		
		if( m_stageSpotName != null )
			m_stageSpotName.SetStageSpotNameColor(true);

		ActiveOpenGateLock(false);
	}

	/// <summary>
	/// Starts the animated step-on and returns the delay before the first step lights. Example: if
	/// the previous stage (key - 1) has 3 stars, the delay is 2.30 s. With 2 stars it is 0.65 s.
	/// Otherwise the field keeps its current value, 1.0 at first. The field is never reset, so a
	/// changed delay carries over to later calls.
	/// </summary>
	public float ActiveStepOnEvent()
	{
		if( m_stepList.Length == 0 )
			return 0.0f;

		int prevStageDBKey = m_stageDBKey - 1;
		CUserData uiUserData = NetManager.Instance.UserData;
		if( uiUserData != null )
		{
			CStageData prevStage = uiUserData.StageList.Find(delegate(CStageData e)
			                                {
				return (e.Stage == prevStageDBKey);
			});
			if( prevStage != null )
			{
				if( prevStage.AchieveStar == 2 )
					m_eventSetpOnStartDelayTime = 0.65f;
				else if( prevStage.AchieveStar == 3 )
					m_eventSetpOnStartDelayTime = 2.30f;
			}
		}
		StartCoroutine(yEventStepOn());

		return m_eventSetpOnStartDelayTime;
	}

	IEnumerator yEventStepOn()
	{
		yield return new WaitForSeconds(m_eventSetpOnStartDelayTime);
		
		int stepTotalCount = m_stepList.Length;
		// Each step is switched on and spotted, followed by a 0.15 s wait. With 4 steps that adds
		// 0.6 s after the start delay. The name turns on when step 0, the last one lit, comes on.
		// Unlike the immediate variant, null steps are not checked.
		for( int itor = (stepTotalCount - 1); 0 <= itor; itor -- )
		{
			m_stepList[itor].ActiveStepOn(true, false);
			m_stepList[itor].DoSpot();
			if( (itor == 0) && (m_stageSpotName != null) )
				m_stageSpotName.SetStageSpotNameColor(true);
			
			yield return new WaitForSeconds(m_eventStepOnIntervalTime);
		}
		
		// Only normal stages tween the player info from the previous stage. If the previous
		// stage's map data is not normal, the start moves back one more. Example: stage 10 whose
		// stage 9 is not normal tweens from 8 to 10.
		if( m_stageType == Asset_Common.StageType.Stage_Normal )
		{
			int to   = m_stageDBKey;
			int from = (m_stageDBKey - 1);
			StageMapData mapData = AssetTable.Instance.m_StageTable.m_stageMapXml.GetStageMapData((short)from);
			if( mapData != null )
			{
				if( mapData.m_stageType != Asset_Common.StageType.Stage_Normal )
					from --;
				
				UILobbyManager.Instance.m_uiMyInfo.TweenMyPosition(from, to);
			}
		}
		
		// After a fixed 1 s pause, the lobby's auto-open UI starts for stage mode.
		yield return new WaitForSeconds(1.0f);
		
		UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eStage);
	}

	/// <summary>
	/// Stores the star count, shows the achieved state at once and hides the open-event object.
	/// </summary>
	public void ActiveSpotAchievementEventImmediately(byte achieveStarCount)
	{
		if( m_stepList.Length == 0 )
			return;

		if( m_stepAchieve == null )
			return;

		m_stepAchieve.m_dpAchieveStarCount = achieveStarCount;
		EventSpotAchievement();

		if( m_uiOpenEvent != null )
			m_uiOpenEvent.gameObject.SetActive(false);
	}

	public void ActiveSpotAchievementEvent(byte achieveStarCount)
	{
		if( m_stepList.Length == 0 )
			return;

		if( m_stepAchieve == null )
			return;

		// The achievement plays animated only when the new count is higher than the stored one
		// (for example stored 1, new 3). Otherwise it is applied at once. StartCoroutine returns
		// at the first wait, so the stored count is already updated when ActiveSpotAchievement
		// runs.
		if( m_stepAchieve.m_dpAchieveStarCount < achieveStarCount )
			StartCoroutine(yEventSpotAchievement());
		else
			EventSpotAchievement();
		
		m_stepAchieve.m_dpAchieveStarCount = achieveStarCount;
	}

	IEnumerator yEventSpotAchievement()
	{
		yield return new WaitForSeconds(m_eventStepAchieveStartDelayTime);
		
		// Step 0's on-state is hidden before the achievement shows, the same as in
		// EventSpotAchievement.
		m_stepList[0].m_stepOn.SetActive(false);
		StartCoroutine(m_stepAchieve.ActiveSpotAchievement());
	}

	void EventSpotAchievement()
	{
		m_stepList[0].m_stepOn.SetActive(false);
		m_stepAchieve.ActiveSpotAchievementImmediately();
	}

	//---------------------------------------------------------------------------------
	public void OpenEvent()
	{
		if( m_uiOpenEvent == null )
			return;

		m_uiOpenEvent.OpenEvent();
	}
	//---------------------------------------------------------------------------------
	// Star Count
	public void SetStarCount()
	{
		StageMapXml stageMapXml = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if( stageMapXml == null ) return;

		StageMapData stageMapData = stageMapXml.GetStageMapData(m_stageDBKey);
		if( stageMapData == null ) return;

		int stageKey = int.Parse(stageMapData.m_startOrderTID);
		int starCount = 0;
		for( int i = 0; i < NetManager.Instance.UserData.StageList.Count; i ++ )
		{
			if( NetManager.Instance.UserData.StageList[i].Stage < stageKey )
				continue;

			starCount += NetManager.Instance.UserData.StageList[i].AchieveStar;
		}

		SetSpriteStarCount(starCount, stageMapData.m_needStar_TotalCount);

		// Once the requirement is met, step 0's effect turns on. The label is tinted with the
		// gateway helper's complete color when that helper exists.
		if( starCount >= stageMapData.m_needStar_TotalCount && m_stepList.Length > 0 )
		{
			m_stepList[0].ActiveStepOnEffect(true);
			if (UILobbyManager.Instance.m_GatewayHelper != null)
				SetSpriteStarCountColor (UILobbyManager.Instance.m_GatewayHelper.m_colorCompleteStar);
		}
	}

	/// <summary>
	/// Same as the table-based overload, but with the counts supplied by the caller.
	/// </summary>
	public void SetStarCount(int current, int total)
	{
		SetSpriteStarCount(current, total);
		
		if( current >= total && m_stepList.Length > 0 )
		{
			m_stepList[0].ActiveStepOnEffect(true);
			if (UILobbyManager.Instance.m_GatewayHelper != null)
				SetSpriteStarCountColor (UILobbyManager.Instance.m_GatewayHelper.m_colorCompleteStar);
		}
	}

	/// <summary>
	/// Renders "current/total" as digit sprites. Existing sprites are reused, surplus ones
	/// destroyed, and missing ones added. Example: "12/30" needs 5 sprites, so a list of 7 loses
	/// its last 2.
	/// </summary>
	public void SetSpriteStarCount(int current, int total)
	{
		if( m_listStarCount == null || m_listStarCount.Count <= 0 )
			return;

		UISprite referenceSprite = m_listStarCount[0];
		if( referenceSprite == null )
			return;

		string stageName = string.Format("{0}/{1}", current, total);
		int stageNameLength = stageName.Length;

		// Object.Destroy is deferred to the end of the frame. RemoveRange drops the entries now,
		// so the indices match the characters.
		for( int i = stageNameLength, max = m_listStarCount.Count; i < max; i ++ )
			Object.Destroy(m_listStarCount[i].gameObject);
		if( m_listStarCount.Count > stageNameLength )
			m_listStarCount.RemoveRange(stageNameLength, m_listStarCount.Count - stageNameLength);

		referenceSprite.spriteName = string.Format("Num_{0}", stageName[0]);
		referenceSprite.MakePixelPerfect();

		int itorNext = 0;
		UISprite sprite = null;
		float offsetX = referenceSprite.transform.localScale.x;
		for( int i = 1; i < stageNameLength; i ++ )
		{
			if( m_listStarCount.Count > i )
			{
				sprite = m_listStarCount[i];
				if (stageName[i].Equals('/'))
					sprite.spriteName = "Num_slash";
				else
					sprite.spriteName = string.Format("Num_{0}", stageName[i]);
				sprite.MakePixelPerfect();
				offsetX += sprite.cachedTransform.localScale.x;
			}
			else
			{
				if (stageName[i].Equals('/'))
					sprite = NGUITools.AddSprite(referenceSprite.transform.parent.gameObject, referenceSprite.atlas, "Num_slash");
				else
					sprite = NGUITools.AddSprite(referenceSprite.transform.parent.gameObject, referenceSprite.atlas, string.Format("Num_{0}", stageName[i]));
				
				if( sprite == null )
					continue;

				sprite.MakePixelPerfect();
				sprite.depth = referenceSprite.depth;
				// New sprites copy the reference's color, so an earlier complete tint carries over
				// to added digits.
				sprite.color = referenceSprite.color;
				sprite.transform.localRotation = Quaternion.identity;
				sprite.transform.localPosition = Vector3.zero;
				offsetX += sprite.cachedTransform.localScale.x;
				m_listStarCount.Add(sprite);
			}
		}

		// The row is centred on x=0 of the parent, not on the reference's position. Example: a
		// total width of 50 starts at -25.
		Vector3 nextPosition = Vector3.right * -(offsetX * 0.5f);
		for( int i = 0, max = m_listStarCount.Count; i < max; i ++ )
		{
			sprite = m_listStarCount[i];
			if( sprite == null )
				return;

			itorNext = i + 1;
			Transform trList = sprite.cachedTransform;
			nextPosition.x += (trList.localScale.x * 0.5f);
			sprite.name = string.Format("{0} Sprite Count", referenceSprite.name, itorNext.ToString());
			sprite.transform.localPosition = nextPosition;
			nextPosition.x += (trList.localScale.x * 0.5f);
		}
	}

	/// <summary>
	/// Null entries are skipped.
	/// </summary>
	public void SetSpriteStarCountColor(Color color)
	{
		UISprite sprite = null;
		for( int i = 0, max = m_listStarCount.Count; i < max; i ++ )
		{
			sprite = m_listStarCount[i];
			if( sprite == null ) continue;
			sprite.color = color;
		}
	}

	/// <summary>
	/// Both lock objects must exist, or nothing changes. Showing the lock also turns off step 0's
	/// effect immediately, and hiding it leaves that effect as it is.
	/// </summary>
	public void ActiveOpenGateLock(bool bOpen)
	{
		if (m_OpenGateLock == null || m_OpenGateStarCount == null)
			return;
		
		m_OpenGateLock.SetActive (bOpen);
		m_OpenGateStarCount.SetActive (bOpen);
		
		if (m_stepList.Length <= 0 || bOpen == false)
			return;
		
		m_stepList [0].ActiveStepOnEffectImmediately (false);
	}

	/// <summary>
	/// Shows or hides the gate effect object when it is assigned.
	/// </summary>
	public void ActiveOpenGateEffect(bool bOpen)
	{
		if (m_OpenGateEffect == null)
			return;
		
		m_OpenGateEffect.SetActive (bOpen);
	}
}
