/*
 * Holds two inspector-set label colours, both white by default.
 */
using UnityEngine;

public class UINewLobby_LobbyItemCommon : MonoBehaviour
{
	public Color m_colorNormalLable = Color.white;
	public Color m_colorUseLable    = Color.white;
}
