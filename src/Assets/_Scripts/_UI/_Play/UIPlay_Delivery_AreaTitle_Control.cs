/*
 * Shows an area's title and delivery goal as a timed sequence. Show opens the Play_DeliveryArea
 * panel and starts a coroutine. The coroutine sets and fades in the localized title, writes and
 * fades in the goal comment 0.5 s later, then fades both out and closes the panel after 1.5 s
 * more.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_Delivery_AreaTitle_Control : MonoBehaviour
{
	public UIPanel m_panelTitle = null;
	public UIPanel m_panelComment = null;
	public UILabel m_labelAreaTitle = null;
	public UILabel m_labelAreaComment = null;

	public float m_alphaLimitValue = 0.7f;


	public void SetAreaTitle(int areaTitle)
	{
		if (m_labelAreaTitle == null)
		{
			return;
		}
	}

	/// <summary>
	/// m_labelAreaComment 의 텍스트에 areaComment 스트링 값으로 세팅이하고 폰트 역시 전달받은 폰트로 세팅한다.
	/// </summary>
	/// <param name="areaComment">Area comment.</param>
	/// <param name="font">Font.</param>
	public void SetAreaComment(string areaComment, UIFont font)
	{
		if (m_labelAreaComment == null)
		{
			return;
		}
		m_labelAreaComment.text = areaComment;
		m_labelAreaComment.font = font;
	}

	/// <summary>
	/// Area 타이틀과 코멘트를 화면에 출력한다.
	/// </summary>
	/// <param name="areaTID">Area T ID.</param>
	public void Show(int areaTID)
	{
		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_DeliveryArea, true);
		StartCoroutine(_Show(areaTID));
	}

	IEnumerator _Show(int areaTID)
	{
		int _RestAreaTid = areaTID;
		// An areaTID of -1, or one missing from the area table, ends the coroutine early and
		// leaves the panel opened by Show active.
		if ( _RestAreaTid == -1 ) yield break;

		Area _Area = AssetTable.Instance.m_AreaTable.GetValue(_RestAreaTid);
		if (_Area == null)
		{
			yield break;
		}
		
		int _TitleTID = _Area.m_titleTid;

		int _DeliveryCount = DB_PlayScene.Instance.m_DeliveryCommonDB.m_deliveryMissionGoalCount;

		LocalizeManager _LocalManager = LocalizeManager.Instance;
		_LocalManager.SetLabel(m_labelAreaTitle, _TitleTID);

		TweenAlpha.Begin(m_panelTitle.gameObject, 0.1f, 1.0f);

		yield return new WaitForSeconds(0.5f);
		// The first text is followed by a space, then the goal count and the second text with no
		// space between them, so texts "A" and "B" with a count of 5 give "A 5B".
		string _Comment = string.Format("{0} {1}{2}", _LocalManager.GetText(3115),
		                                _DeliveryCount, _LocalManager.GetText(3004) );
		m_labelAreaComment.text = _Comment;
		m_labelAreaComment.font = _LocalManager.GetFont();
		TweenAlpha.Begin(m_panelComment.gameObject, 0.1f, 1.0f);

		yield return new WaitForSeconds(1.5f);

		TweenAlpha.Begin(m_panelTitle.gameObject, 0.1f, 0.0f);
		TweenAlpha.Begin(m_panelComment.gameObject, 0.1f, 0.0f);

		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_DeliveryArea, false);
	}

}
