using UnityEngine;

public class UIPlay_Indicator_MarkDZ : MonoBehaviour 
{
	public UISprite m_markLife;
	
	void Start()
	{
		// 스토리 모드 일때는 맥스 런 디스턴스 개념이 없으므로 마크되는 런 디스턴스가 필요없음.
		if ( GameState.IsGameMode_Story () == true )
		{
			m_markLife.enabled = false;
		}
	}
}
