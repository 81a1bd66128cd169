namespace PlayInfo
{
	/// <summary>
	/// 현재 선택한 스테이지
	/// </summary>
	[System.Serializable]
	public class FieldStage
	{
		private int m_dpStageDBKey;

		// 스테이지 정보 (StageMapXml / StageXml)
		[System.NonSerialized]
		public StageMapData m_currStageMapData;
		[System.NonSerialized]
		public StageData m_currStageData;

		// 이번 플레이의 미션 결과 (Shared.CGameDefine.MissionState), 결과를 보낸 뒤에는 플레이 전 스테이지의 상태 (Check_CurrentPlayStageClear)
		[System.NonSerialized]
		public byte m_dpMissionState;

		public int DpStageDBKey
		{
			get { return m_dpStageDBKey; }
			set { m_dpStageDBKey = value; }
		}

		public void Clear()
		{
			m_dpStageDBKey = 0;
			m_currStageMapData = null;
			m_currStageData = null;
			m_dpMissionState = (byte)Shared.CGameDefine.MissionState.Mission_None;
		}
	}
}
