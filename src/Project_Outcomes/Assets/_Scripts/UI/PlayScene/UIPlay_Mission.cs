/*
 * Passes field mission progress to the mission notify controller, returning early in week-ranking
 * mode or when the mission data or controller is missing; the second overload also passes an index
 * and a completion flag.
 */
using UnityEngine;

[System.Serializable]
public class UIPlay_Mission 
{
	public UIPlay_Mission_Notify_Controller m_missionNotifyController;
	
	public void Init()
	{
		if( GameState.IsGameMode_WeekRanking() == true ) {
			return;
		}
	}

	public void UpdateMissionNotifyText(PlayerDataBase_FieldMission fieldMission)
	{
		if( GameState.IsGameMode_WeekRanking() == true ) {
			return;
		}
		
		if(fieldMission == null) {
			return;
		}
		if(m_missionNotifyController == null) {
			return;
		}

		m_missionNotifyController.SetMissionCurrentCount(fieldMission);
	}
	
	public void UpdateMissionNotifyText(PlayerDataBase_FieldMission fieldMission, int itor, bool missionComplete)
	{
		if( GameState.IsGameMode_WeekRanking() == true ) {
			return;
		}
		
		if(fieldMission == null) {
			return;
		}
		if(m_missionNotifyController == null) {
			return;
		}

		m_missionNotifyController.SetMissionCurrentCount(fieldMission, itor, missionComplete);
	}
}
