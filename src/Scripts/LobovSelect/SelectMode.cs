using UnityEngine;

public class SelectMode : MonoBehaviour {

	public eModeType m_mode = eModeType.Max;
	
	void OnClick()
	{
		if(m_mode == eModeType.Max)
			return;
		
		UILobbyManager.Instance.ChangeMode(m_mode);
	}
}
