/*
 * Shows the new-record popup when the final score beats the stored best score, filling one rank
 * slot with the player's score and main character icon. Open runs Check first and does nothing if
 * it fails. Otherwise it opens the base result, turns on the matching panel and starts the effect
 * half a second later. Close can post the score through SNSManager before closing the panel.
 */
using UnityEngine;

public class Result_NewRecord : Result
{
	public Result_RankSlot	m_MySlot;
	public UICheckbox		m_CheckBox;
	public GameObject		m_goFacebook;
	public GameObject		m_goEffect;
	
	void Awake()
	{
		// The share option is shown only for Facebook accounts, and Close reads this active state
		// to decide whether to post.
		m_goFacebook.SetActive(AccountManager.Instance.IsFacebookId);
	}
	
	// 새기록 정보 열기
	public override void Open()
	{
		if(!Check())
			return;
		
		base.Open();
		
		string	charName = string.Empty;
		Asset_Character charTable = AssetTable.Instance.m_charTable;
		if(charTable != null)
		{
			// The icon name stays empty when the character table or the main character's entry is
			// missing.
			Asset_CharacterData charData = charTable.GetAssetData(NetManager.Instance.UserData.MainCharID);
			if(charData != null)
				charName = charData.m_iconName;
		}
		
		// 점수를 넣어준다.
		m_MySlot.SetData(AccountManager.Instance.User.userKey,
						 NetManager.Instance.UserData.TeamName,
						 0,
						 GameDataBase.Instance.m_resultGameData.m_myTotalScore,
						 charName);
		
		// 새기록 하이라이트를 켠다.
		//. Panel
		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Result_NewRecord, true);		
		// The slot gets rank 0, so SetData sets no medal sprite. PlayEffect turns the effect on
		// after a 0.5 second delay.
		Invoke("PlayEffect", 0.5f);
	}
	
	// 새기록 정보 닫기
	public override void Close()
	{
		if(m_goFacebook.activeSelf && m_CheckBox.isChecked)
		{
			SNSManager.Instance.Post(SNSManager.PostType.NewRecord, m_MySlot.m_LabelScore.text, string.Empty);
		}
		
		base.Close();
		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Result_NewRecord, false);
	}
	
	public void PlayEffect()
	{
		m_goEffect.SetActive(true);
	}
	
	public override bool Check()
	{
		GameData_Result resultData = GameDataBase.Instance.m_resultGameData;
		if(resultData == null)
			return false;
		
		// 새기록이 아님
		if(resultData.m_myTotalScore <= resultData.m_myBestScore)
			return false;
		
		if(GameState.IsGameMode_Story())
		{
			// 인공지능 미션 클리어 못한 경우
			Shared.CStageData currStageData = NetManager.Instance.UserData.GetStageData(PlayerDataBase.Instance.m_fieldStageDB.m_fieldStage.DpStageDBKey);
			if(currStageData == null || currStageData.MissionState != (int)Shared.CGameDefine.MissionState.Mission_Clear)
				return false;
			
			// 미션이 종료되지 않았다.
			if(PlayerDataBase.Instance.m_fieldMissionDB.GetTotalMissionComplete() == false)
				return false;
		}
		else if(GameState.IsGameMode_WeekRanking())
		{
			// In weekly ranking a best score of 0 means there was no earlier score, so the first
			// run is not treated as a new record.
			if(resultData.m_myBestScore == 0)
				return false;
		}
		
		return true;
	}
}
