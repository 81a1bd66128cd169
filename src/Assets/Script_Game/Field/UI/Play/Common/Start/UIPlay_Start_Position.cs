/*
 * Pairs the mission and notice anchors used for one mission count in the stage start layout.
 */
using UnityEngine;

[System.Serializable]
public class UIPlay_Start_Position
{
	public	Transform		m_missionPos;
	public	Transform		m_noticePos;
}
