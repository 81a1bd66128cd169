/*
 * Bundles two label and two sprite references; Serializable lets Unity save them with the
 * component that holds this class.
 */
using UnityEngine;

[System.Serializable]
public class UIPlay_Start_Contents
{
	public	UILabel				m_labelMissionCount;
	public	UILabel				m_labelMissionDesc;
	public	UISprite			m_spriteMissionMark;
	public	UISprite			m_spriteMissionColor;
}
