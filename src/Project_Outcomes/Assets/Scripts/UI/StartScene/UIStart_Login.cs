using UnityEngine;

public class UIStart_Login : MonoBehaviour 
{
	public GameObject m_panelLogin;
	public UILabel m_labelLoginProcessNotify;
	
	void OnDestroy()
	{
		m_panelLogin = null;
		m_labelLoginProcessNotify = null;
	}
	
	// network의 loginprocess에서 호출
	public void HideLoginUI()
	{
		if(m_panelLogin == null) {
			return;
		}
		TweenAlpha.Begin(m_panelLogin, 0.1f, 0.0f);
	}
	
	// Q. Google Play 로그인 완료시 왜 통신중 문구가?
	// 대답. Start Scene -> tutorial Scene -> lobby Scene으로 넘어가면 loading 하는 데이터량이 많으니 
	// Google Play 로그인이 되었다는 사실을 보여주기 위해 통신중 문구 
	
	// Google Play 로그인 완료시 통신중 문구 보여줌
	public void DisplayLoginProcessNotify()
	{
		if(m_labelLoginProcessNotify == null) {
			return;
		}		
		
		LocalizeManager localizeMgr = LocalizeManager.Instance;
		
		m_labelLoginProcessNotify.text = localizeMgr.GetText(17018);
		m_labelLoginProcessNotify.font = localizeMgr.GetFont();
	}
}
