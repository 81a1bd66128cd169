/*
 * Serializable record of a game mode and its condition fields: team level, cleared stage, stars,
 * key, value.
 */
using UnityEngine;
using Shared;

[System.Serializable]
public class Asset_ModeData
{
	public	CGameDefine.eModeType	m_mode;
	public	int						m_conditionTeamLevel;
	public	int						m_conditionClearStage;
	public	int						m_conditionStarCount;
	public	int						m_conditionKey;
	public	int						m_conditionValue;
}
