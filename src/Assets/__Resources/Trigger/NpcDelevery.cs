using UnityEngine;

/// <summary>
/// 배달 받는 NPC
/// </summary>
public class NpcDelevery : MonoBehaviour
{
	// 배달을 받았을 때 / 상자에 맞았을 때 사운드
	public string m_soundMainTarget;
	public string m_soundSubTarget;

	// 상자를 받음 : 배달 성공
	public void DoMainTargetAction()
	{
		DB_PlayScene.Instance.m_DeliveryCommonDB.AddDeliverySuccess();

		ScoreManager.Instance.AddScoreDelivery();

		PlayerDataBase.Instance.m_fieldMissionDB.CheckMission(Asset_Common.MissionType.eSuccessDelivery);

		AudioManager.Instance.PlayOneShot(audio, m_soundMainTarget);
	}

	// 상자에 맞음
	public void DoSubTargetAction()
	{
		AudioManager.Instance.PlayOneShot(audio, m_soundSubTarget);
	}
}
