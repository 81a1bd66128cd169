/*
 * On click, switches the lobby to m_mode unless it still holds its default, one past UIMail.
 */
using UnityEngine;
using eModeType = Shared.CGameDefine.eModeType;

public class SelectMode : MonoBehaviour {

	public eModeType m_mode = (eModeType.UIMail + 1);
	
	void OnClick()
	{
		if(m_mode == (eModeType.UIMail + 1))
			return;
		
		UILobbyManager.Instance.ChangeMode(m_mode);
	}
}
