using UnityEngine;

public class StageFriend : MonoBehaviour 
{
	public	Vector3		m_Interval;
	public	UISprite	m_Background;
	public	UISprite	m_Icon;
	public	TweenPosition	m_TweenPosition;
	public	GameObject		m_Texture;

	private FriendInfo	m_Info;
	private int			m_nIndex;
	private bool		m_bOpen;

	void OnDestroy()
	{
		m_Background = null;
		m_Icon = null;
		m_Texture = null;
	}

	public void SetInfo(FriendInfo _FriendInfo, int _Index)
	{
		m_Info = _FriendInfo;
		m_nIndex = _Index;

		_SetSpriteDepth();
		_SetTexture();
	}

	private void _SetSpriteDepth()
	{
		m_Background.depth -= m_nIndex * 2;
		m_Icon.depth -= m_nIndex * 2;
	}

	private void _SetTexture()
	{
		// Texture
		SNSTexture snsTexture = gameObject.GetComponent<SNSTexture>();
		if(snsTexture == null)
			return;

		snsTexture.SetTexture(m_Info.UserKey, m_Info.ImageURL);
		
		// 연결되어있지 않거나 URL이 없는 경우 기본 아이콘을 보여준다.
		if(m_Icon != null)
		{
			if(AccountManager.Instance.IsFacebookId == false || string.IsNullOrEmpty(m_Info.UserKey) == true || string.IsNullOrEmpty(m_Info.ImageURL) == true)
				m_Icon.gameObject.SetActive(true);
			else
				m_Icon.gameObject.SetActive(false);
		}

		ActiveTexture(false);
	}

	private void Activate()
	{
		// 배경이 열려있지 않는 경우에만 체크한다.
		if(m_bOpen == false)
		{
			// 현재 아바타 슬롯이 두 개 이상인 경우
			StageFriends stageFriends = gameObject.GetComponentInParent<StageFriends>();
			if(stageFriends == null)
				return;
			
			StageFriendManager.GetInstance().ActiveSlot(stageFriends);
			
			// 아바타가 하나밖에 없는 경우
			if(stageFriends.GetSlotCount() > 1)
				return;
		}

		// 하트 보내기 기능 OFF (아직 모르는 이유로 수정이 안됬네요) 아래코드는 임시코드입니다.
		if(GameConfig.Instance.m_isSendHeartOn == false)
			return;

		// 하트 전달 Panel을 출력한다.
		UILobbyManager.Instance.OpenPanel_SendPresent();
		UILobbyManager.Instance.m_uiSendPresentHelper.SetFriendID(m_Info.UserKey, m_Info.NickName);
	}

	public void ActiveTween()
	{
		m_bOpen = !m_bOpen;

		// '닫혀있는 경우에는' EndTween()에서 활성화할 필요가 없다.
		if(m_bOpen == false)
			ActiveTexture(false);

		// 시간을 Reset한다.
		m_TweenPosition.enabled = true;
		m_TweenPosition.from = transform.localPosition;

		if(m_bOpen)
		{
			Transform	spriteTransform = m_Background.transform;
			m_TweenPosition.to = new Vector3(spriteTransform.localScale.x * spriteTransform.parent.transform.localScale.x * m_nIndex, 0.0f, 0.0f);
		}
		else
		{
			m_TweenPosition.to = m_Interval * m_nIndex;
		}

		m_TweenPosition.Reset();
	}

	// .. 애니메이션을 숨어있어서 Event를 이용하여 제어해야 한다.
	public void EndTween()
	{
		// 아바타가 닫힐 때는 Texture를 활성화하지 않는다.
		if(m_bOpen == false)
			return;

		ActiveTexture(true);
	}

	public void ActiveTexture(bool active)
	{
		// 좀 애매하긴 하지만. 초기에 다 돌려놓는게 낫지 않을까 싶다.
		// Dictionary의 값을 읽는 순간 Texture를 읽어 온다.
		 if(m_Texture == null || m_nIndex == 0)
		 	return;

		 m_Texture.SetActive(active);
	}
}
