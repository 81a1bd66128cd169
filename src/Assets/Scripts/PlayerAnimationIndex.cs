/// <summary>
/// 캐릭터 하나의 애니메이션 목록 : 애니메이션 ID(AnimationManager.PlayerAnimationID)별 파일 이름 번호
/// </summary>
[System.Serializable]
public class PlayerAnimationIndex
{
	// PlayerAnimationNameController.m_playerAnimationFileNameList 의 번호
	public int[] m_aminNameIndexList = new int[0];

	// 새로 생긴 애니메이션 ID 는 0 번 파일 (Run)
	public void Init()
	{
		int max = (int)AnimationManager.PlayerAnimationID.CASE_MAX;

		if (m_aminNameIndexList.Length < max)
		{
			System.Array.Resize(ref m_aminNameIndexList, max);
		}
	}
}
