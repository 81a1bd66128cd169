using UnityEngine;

// 블록 스테이지 씬의 정보 (StageXml.LoadStage 에서 씬에서 찾는다)
public class StageHelper : MonoBehaviour
{
	public StageBlockInfo	m_stageBlockInfo;			// 이어지는 스테이지 블록들
	public Transform		m_spawnPointChar;			// 캐릭터 시작 위치
	public float			m_stageCamOffsetY;			// 카메라 Y 오프셋

	public StageBackground	m_stageBackGround;			// 배경
	public StageBackground	m_stageBackgroundRandom;	// 구간마다 바뀌는 배경 (Trigger_ChangeBgSet)
}
