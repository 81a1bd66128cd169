/*
 * Lays out one start-screen notice as a row of label A, mark B and label B, then centers the row
 * on this object's x. Start fills label B with a reward amount chosen by m_noticeOrder and then
 * lays out. OnLocalize repeats the layout, since new text changes label widths.
 */
using UnityEngine;

public class UIPlay_Start_Notice : MonoBehaviour
{
	public	enum NoticeOrder
	{
		eNotice01,
		eNotice02,
		eNotice03,
		eMax,
	};
	/// <summary>
	/// The default eMax matches no case in SetNoticeContents, so label B keeps its scene text.
	/// </summary>
	public UIPlay_Start_Notice.NoticeOrder	m_noticeOrder = NoticeOrder.eMax;
	
	public	UILabel				m_labelNoticeA;
	public	UILabel				m_labelNoticeB;
	public	UISprite			m_spriteMarkA;
	public	UISprite			m_spriteMarkB;
	public	Transform[]			m_postionArray;
	public	Vector3				m_addSpace;

	Vector3		m_addPos = Vector3.zero;
	
	Transform				m_transform;
	public Transform CachedTransform
	{
		get
		{
			if (m_transform == null) { m_transform = transform; }
			return m_transform;
		}
	}
	
	void OnDestroy()
	{
		m_labelNoticeA	= null;
		m_labelNoticeB	= null;
		m_spriteMarkA	= null;
		m_spriteMarkB	= null;
		for (int i = 0, loopMax = m_postionArray.Length; i < loopMax; i++)
		{
			m_postionArray[i]	= null;
		}
	}

	void Start()
	{
		SetNoticeContents();
		RefreshPosition();
	}

	void OnLocalize()
	{
		RefreshPosition();
	}

	void RefreshPosition()
	{
		// m_postionArray[0]
		m_postionArray[0].localPosition		= Vector3.zero;
		m_postionArray[0].localRotation		= Quaternion.identity;

		// m_postionArray[1]
		float _width		= m_labelNoticeA.relativeSize.x;
		float _addWidth		= _width * m_postionArray[0].localScale.x;
		m_addPos.Set( _addWidth, 0, 0);
		m_postionArray[1].localPosition		= m_postionArray[0].localPosition + m_addSpace + m_addPos;
		m_postionArray[1].localRotation		= Quaternion.identity;

		// m_postionArray[2]
		Transform xform = m_spriteMarkB.transform;
		// The mark's x scale serves as its width here.
		_addWidth = xform.localScale.x;
		m_addPos.Set( _addWidth, 0, 0);
		m_postionArray[2].localPosition		= m_postionArray[1].localPosition + m_addSpace + m_addPos;
		m_postionArray[2].localRotation		= Quaternion.identity;

		// (중앙 정렬)
		_width = m_labelNoticeB.relativeSize.x;
		_addWidth	= _width * m_postionArray[2].localScale.x;
		float _totalWidth = m_postionArray[2].localPosition.x - m_postionArray[0].localPosition.x + _addWidth;
		float _halfWidth = _totalWidth * 0.5f;
		m_addPos.Set ( -_halfWidth, CachedTransform.localPosition.y, 0 );
		CachedTransform.localPosition = m_addPos;
	}

	void SetNoticeContents()
	{
		// Notices 1 and 2 show gold amounts from reward data, and notice 3 shows the current stage
		// map's crystal reward; missing data leaves the label unchanged.
		switch (m_noticeOrder)
		{
		case NoticeOrder.eNotice01:
			{
				GameDataBase_Rewards RewardData = GameDataBase.Instance.RewardData;
				if (RewardData != null)
				{
					m_labelNoticeB.text = string.Format("x{0:n0}", RewardData.m_rewardGold_MissionClear);
				}
			}
			break;
		case NoticeOrder.eNotice02:
			{
				GameDataBase_Rewards RewardData = GameDataBase.Instance.RewardData;
				if (RewardData != null)
				{
					m_labelNoticeB.text = string.Format("x{0:n0}", RewardData.m_rewardGold_FlagPoint);
				}
			}
			break;
		case NoticeOrder.eNotice03:
			{
				PlayerDataBase_FieldStage FieldStage = PlayerDataBase.Instance.m_fieldStageDB;
				if (FieldStage != null)
				{
					m_labelNoticeB.text = string.Format("x{0:n0}", FieldStage.m_fieldStage.m_currStageMapData.m_rewardCrystal);
				}
			}
			break;
		}
	}
}
