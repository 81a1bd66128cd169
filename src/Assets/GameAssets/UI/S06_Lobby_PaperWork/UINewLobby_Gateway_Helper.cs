using System;
using System.Collections;
using System.Text;
using UnityEngine;
using Shared;

/// <summary>
/// Class       : UINewLobby_Gateway_Helper
/// Comment     : 지역 정보. UI 처리
/// </summary>
public class UINewLobby_Gateway_Helper : MonoBehaviour
{
	#region Variable
	public UILabel				m_labelMsg;					// 타이틀
	public UILabel 				m_labelAreaName;			// 지역명
	public UILabel 				m_labelAreaComment;			// 지역설명
	
	public UILabel 				m_labelStarCount;			// 별 갯수
	public UISprite				m_imgStar;					// 별 이미지

	public Color 				m_colorDefaultStar;			// 별갯수 기본 색상
	public Color 				m_colorCompleteStar;		// 별갯수 오픈화 달성 색상

	public GameObject	 		m_buttonOpen;				// ( button strip 2 )
	public UISprite				m_spriteArea;				// 지역 이미지
	
	public GameObject 			m_buttonFacebook;			// 풀스크린 지역 정보에서만 사용 ( 페이스북 버튼 ) -> 페이스북 버튼 변경 ( sprite 이름 변경 )
	public GameObject 			m_ImgCheck;					// 페이스북 버튼 ImgCheck 이미지 	
	
	public GameObject	 		m_button;					// 버튼

	public GameObject	 		m_buttonCash;				// ( button stripe 1 ) -> 캐쉬구입 버튼
	public GameObject	 		m_buttonBuy;				// ( button stripe 1 ) -> 바로구입 버튼
	
	private Asset_Common.ButtonState	m_buttonState;

	/// <summary>
	/// This is not saved by the inspector and is assigned from code.
	/// </summary>
	[NonSerialized] public int 	m_gateStageTid;
	#endregion

	#region Function base
	private void Awake()
	{
		// Only the open and Facebook buttons are routed to OnButton here.
		if(m_buttonOpen != null)	UIEventListener.Get(m_buttonOpen).onClick = OnButton;
		if(m_buttonFacebook != null) UIEventListener.Get(m_buttonFacebook).onClick = OnButton;
	}
	private void OnEnable()
	{
		// Info is refreshed on every enable, so m_gateStageTid must be set before the object is
		// activated.
		SetGateInfo();
	}
	#endregion

	#region Function call
	/// <summary>
	/// 지역 UI정보 설정
	/// </summary>
	public void SetGateInfo()
	{
		LocalizeManager localManager = LocalizeManager.Instance;
		if(localManager == null)
			return;

		// 에셋 확인
		if(AssetTable.Instance.m_StageTable == null)
			return;
		
		StageMapXml stageXML = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if(stageXML == null)
			return;
		
		// The stage lookup uses a short id, so m_gateStageTid is narrowed to short.
		StageMapData stageMapData = stageXML.GetStageMapData((short)(m_gateStageTid));
		if(stageMapData == null)
			return;

		// 지역 타이틀
		if(m_labelMsg != null)
			localManager.SetLabel(m_labelMsg, 5106);
		// 지역명
		if(m_labelAreaName != null)
			localManager.SetLabel(m_labelAreaName, stageMapData.m_areaTextTID);
		// 지역설명
		if(m_labelAreaComment != null)
			localManager.SetLabel(m_labelAreaComment, stageMapData.m_areaCommentTextTid);

		// 지역 상점 아이콘
		if(m_spriteArea != null)
		{
			m_spriteArea.spriteName = stageMapData.m_AreaImage;
			m_spriteArea.MakePixelPerfect();
		}
	}

	/// <summary>
	/// 지역 오픈시 필요 별갯수 정보 설정
	/// </summary>
	/// <param name="currCount"></param>
	/// <param name="maxCount"></param>
	public void SetStarInfo(int currCount, int maxCount)
	{
		if(m_labelStarCount == null)
			return;

		// 지역화
		LocalizeManager localManager = LocalizeManager.Instance;
		if(localManager == null)
			return;

		// 문구
		StringBuilder stringBuilder = GameCommon.Instance.m_stringBuilder32;
		if(stringBuilder == null)
			return;

		// This builder is shared through GameCommon, so it is cleared before use and again
		// afterwards to leave it empty for the next caller.
		stringBuilder.Remove(0, stringBuilder.Length);
		stringBuilder.AppendFormat("{0} / {1}", currCount, maxCount);
		m_labelStarCount.text = stringBuilder.ToString();

		// Reaching the target counts as complete. For example, "21 / 21" uses the complete colour
		// and a white star. A maxCount of 0 is always complete.
		if(currCount >= maxCount)
		{
			m_labelStarCount.color = m_colorCompleteStar;
			m_imgStar.color = Color.white;
		}
		else
		{
			m_labelStarCount.color = m_colorDefaultStar;
			m_imgStar.color = Color.gray;
		}
		
		stringBuilder.Remove(0, stringBuilder.Length);
	}

	/// <summary>
	/// 지역 오픈화 버튼 활성 ( 상관없이, 4셀당 21별 달성 상관없에 처리 )
	/// </summary>
	/// <param name="bActive"></param>
	public void ActiveOpenGateButton(bool bActive)
	{
		if(m_buttonOpen != null)
		{			
			m_buttonOpen.SetActive(bActive);	// 10캐시 ( 바로 오픈 )
			Asset_Common.SetActivityChildUI(m_buttonOpen, bActive);	// UIButton이 끄면 UIButton.OnEnable이 동작 안하니까 Button 텍스트가 Active says True라고 켜짐, 하지만 UI가 제어 안됌
		}
		
		if(m_buttonCash != null)
		{
			m_buttonCash.SetActive(!bActive);	// 지역을 오픈 가능한 경우(21개 일때 10캐시, 21개보다 낮을때 10캐쉬)
		}
		
		if(!bActive)
		{
			// ePrice is set before ResetButtonstate because that method returns early on eNone,
			// and the cash button would never be shown.
			m_buttonState = Asset_Common.ButtonState.ePrice;
			ResetButtonstate();
		}
		else
		{
			m_buttonState = Asset_Common.ButtonState.eNone;
			
			if(m_buttonCash != null)
			{
				m_buttonCash.SetActive(false);
			}
			
			if(m_buttonBuy != null)
			{
				m_buttonBuy.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 지역 오픈화 버튼 완전 달성
	/// </summary>
	public void CompleteOpenGateButton()
	{
		if(m_buttonOpen != null)
		{			
			m_buttonOpen.SetActive(true);	// 10캐시 ( 바로 오픈 )
		}
		
		// The open button stays active while its children are turned off.
		Asset_Common.SetActivityChildUI(m_buttonOpen, false);
		
		if(m_buttonCash != null)
		{
			m_buttonCash.SetActive(false);	// 지역을 오픈 가능한 경우(21개 일때 10캐시, 21개보다 낮을때 10캐쉬)
		}
		
		m_buttonState = Asset_Common.ButtonState.eNone;
		
		if(m_buttonCash != null)
		{
			m_buttonCash.SetActive(false);
		}
		
		if(m_buttonBuy != null)
		{
			m_buttonBuy.SetActive(false);
		}

		ActiveGateOpenFacebook(false);
		
		if(m_labelMsg != null)
			LocalizeManager.Instance.SetLabel(m_labelMsg, 5128);
	}
	
	/// <summary>
	/// 다른 지역의 별갯수가 실시간 변경되면 호출
	/// </summary>
	public void CheckGateOpen()
	{
		CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return;
		
		StageMapXml stageXML = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if(stageXML == null)
			return;

		short requireStarCnt = 0;
		// Only non-gateway stages add their AchieveStar, so gateway stars never count toward
		// opening a gateway. For example, 3 and 2 stars on normal stages plus 5 on a gateway gives
		// 5.
		for(short i=1; i<(userData.StageList.Count+1); i++) 
		{
			StageMapData stageMapData = stageXML.GetStageMapData((short)userData.StageList[(int)(i-1)].Stage);
			if(stageMapData.m_stageType != Asset_Common.StageType.Stage_Gateway)
			{
				requireStarCnt += userData.StageList[(int)(i-1)].AchieveStar;
			}
		}
		
		StageMapData stageMapData_ = stageXML.GetStageMapData((short)m_gateStageTid);
		if(stageMapData_ == null)
			return;
		
		if(!CheckGateOpenComplete())
		{
			// The open button appears only once the summed stars reach m_needStar_TotalCount.
			// Below that, the cash button is shown.
			ActiveOpenGateButton(requireStarCnt >= stageMapData_.m_needStar_TotalCount);
		}
		else
		{
			CompleteOpenGateButton();
		}

		SetGateInfo();
		SetStarInfo(requireStarCnt, stageMapData_.m_needStar_TotalCount);

		// This runs after the state refresh, so the Facebook area follows whether a Facebook id is
		// linked.
		ActiveGateOpenFacebook();
	}
	
	/// <summary>
	/// 지역개방 상황이  100%일 때 첫번째 지역 별셀이 모두 오픈 이펙트 중인지 확인
	/// </summary>
	/// <returns></returns>
	public bool CheckGateOpenComplete()
	{
		UINewLobby_StageMapManager stageMapManager = UILobbyManager.Instance.m_uiStageMapManager;
		
		UINewLobby_StageInfo_StepControl stageStep = stageMapManager.Get((short)m_gateStageTid);
		UINewLobby_StageInfo_Step stepCtrl = stageStep.m_stepList[0];

		// The gate counts as complete only when both step objects of the first step are hidden. If
		// either is active, the gate is still open or in progress.
		if(!stepCtrl.m_stepOff.activeSelf && !stepCtrl.m_stepOn.activeSelf)
			return true;

		return false;
	}
	#endregion

	#region Function local
	/// <summary>
	/// 볼트 잔액 확인
	/// </summary>
	/// <returns></returns>
	private bool CheckMoney()
	{
		// When offline this always returns false, and no message box is shown.
		if(GameConfig.Instance.m_onNetwork == false)
		{
			return false;
		}
		
		CUserData userData = NetManager.Instance.UserData;
		
		int currMoney = userData.Cash;
		
		// If cash is below DefaultGateOpenCharge, the cash message box opens and the swap to the
		// buy button does not happen.
		if(currMoney < CGameDefine.DefaultGateOpenCharge)	// 10 캐시
		{
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Cash();
			return false;
		}
		
		return true;
	}
	#endregion

	#region Function button
	/// <summary>
	/// 버튼 ( Cash 구입 )
	/// </summary>
	/// <param name="go"></param>
	private void OnButton(GameObject go)
	{
		if(go == m_buttonOpen)
		{
			// This is the same request as ButtonBuy except for the last argument.
			NetManager.Instance.C2P_RequestBuy(5, m_gateStageTid.ToString(), 0);
		}
		else if(go == m_buttonCash)
		{
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Buy(Asset_Common.LobbyItemType.eGateOpen, 
			                                                         m_gateStageTid.ToString(), 
			                                                         Asset_Common.PaymentType.eCash, 
			                                                         1, 
			                                                         "10");
			
		}
		else if(go == m_buttonFacebook)
		{
			if(m_ImgCheck != null)
			{
				// ActiveGateOpen reads this toggle to decide whether to post to SNS.
				m_ImgCheck.SetActive(!m_ImgCheck.activeSelf);
			}
		}
	}
	
	/// <summary>
	/// 지역개방바로하기 기능 사용여부 확인 ("Facebook / 페이스북 라이크하고/ 원하는 지역을 오픈하세요!!!" 체크버튼 남은 플래그 동기화)
	/// </summary>
	public void ActiveGateOpenFacebook()
	{
		if (m_buttonFacebook == null || m_buttonFacebook.transform.parent == null)
		{
			return;
		}
		
		// 페이스북 계정 연동 유무확인
		m_buttonFacebook.transform.parent.gameObject.SetActive(AccountManager.Instance.IsFacebookId);
	}
	
	/// <summary>
	/// 지역개방바로하기 기능 사용여부 설정 ( 페이스북 버튼 영역 활성 )
	/// </summary>
	public void ActiveGateOpenFacebook(bool bActive)
	{
		if (m_buttonFacebook == null || m_buttonFacebook.transform.parent == null)
		{
			return;
		}

		m_buttonFacebook.transform.parent.gameObject.SetActive(bActive);
	}
	
	/// <summary>
	/// 지역 오픈화 버튼 클릭
	/// </summary>
	public void ActiveGateOpen()
	{
		if(m_ImgCheck != null && m_ImgCheck.activeSelf)
		{
			SNSManager.Instance.Post(SNSManager.PostType.GateWay, m_labelAreaName.text, string.Empty);
		}
		
		// 지역개방 연출을 넣는다.
		StartCoroutine(yUnlockGateway());
	}
	
	private IEnumerator yUnlockGateway()
	{
		// The panel closes and the gateway notice fires only after this 0.6 s delay.
		yield return new WaitForSeconds(0.6f);
		
		// 패널 닫기
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Gateway, false);
		
		// 지역개방 알림
		UILobbyManager.Instance.ActiveGateWay();
	}
	
	/// <summary>
	/// 버튼 스왑 ( 캐쉬, 무료 구입일 때 사용 )
	/// </summary>
	public void SwapButton()
	{
		if(m_buttonState == Asset_Common.ButtonState.ePrice)
		{
			if(m_buttonBuy != null)
				m_buttonBuy.SetActive(false);
			if(m_buttonCash != null)
				m_buttonCash.SetActive(true);
		}
		else if(m_buttonState == Asset_Common.ButtonState.eBuy)
		{
			if(m_buttonBuy != null)
				m_buttonBuy.SetActive(true);
			if(m_buttonCash != null)
				m_buttonCash.SetActive(false);
		}
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	public void ResetButtonstate()
	{
		// eNone is the state for the open or completed gate, so there are no price or buy buttons
		// to restore.
		if(m_buttonState == Asset_Common.ButtonState.eNone)
			return;
		
		m_buttonState = Asset_Common.ButtonState.ePrice;
		
		SwapButton();
	}

	/// <summary>
	/// 버튼 연출 시작
	/// </summary>
	public void OnTween()
	{
		if(m_button == null)
			return;
		
		TweenScale tween = m_button.GetComponent<TweenScale>();
		tween.enabled = true;
		tween.duration = 0.1f;
		tween.from = new Vector3(0.7f, 0.7f, 0.7f);
		tween.to = Vector3.one;
		tween.eventReceiver = m_button;
		// When the grow tween finishes, m_button receives DoTweenPunchScale.
		tween.callWhenFinished = "DoTweenPunchScale";
		tween.Reset();
	}
	
	/// <summary>
	/// 버튼 연출 종료
	/// </summary>
	/// <returns></returns>
	public IEnumerator OffTween()
	{
		if(m_button == null)
			yield break;;
		
		TweenScale tween = m_button.GetComponent<TweenScale>();
		// The finish callback is cleared so the shrink does not trigger DoTweenPunchScale. Only
		// the grow tween in OnTween does that.
		tween.eventReceiver = null;
		tween.callWhenFinished = string.Empty;
		
		tween.enabled = true;
		tween.duration = 0.1f;
		tween.from = Vector3.one;
		tween.to = new Vector3(0.7f, 0.7f, 0.7f);
		tween.Reset();
		
		// The wait matches the 0.1 s shrink. The button then grows from 0.7 back to 1.
		yield return new WaitForSeconds(0.1f);
		
		OnTween();
	}
	
	/// <summary>
	/// 버튼 갱신 요청
	/// </summary>
	/// <param name="buttonState"></param>
	/// <returns></returns>
	public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
	{
		m_buttonState = buttonState; 
		

		// The swap waits the same 0.1 s as OffTween, so the buttons change while the button is
		// shrunk.
		yield return new WaitForSeconds (0.1f);
		
		SwapButton();
		yield break;
	}
	#endregion
	#region Function event

	/// <summary>
	/// 버튼 ( Cash 구입 )
	/// </summary>
	public void ButtonCash()
	{
		// 버튼 트윈
		StartCoroutine(OffTween());

		// 캐시 잔액 확인
		if(CheckMoney())
		{
			// 버튼 스왑
			StartCoroutine(SetButtonData( Asset_Common.ButtonState.eBuy));
		}
	}
	
	/// <summary>
	/// 버튼 ( 바로 구입 )
	/// </summary>
	public void ButtonBuy()
	{
		NetManager.Instance.C2P_RequestBuy(5, m_gateStageTid.ToString(), 1);
	}
	#endregion
}
