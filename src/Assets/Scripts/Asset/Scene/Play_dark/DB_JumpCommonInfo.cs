/// <summary>
/// 점프 공통 정보
/// </summary>
[System.Serializable]
public class DB_JumpCommonInfo
{
	// 울트라 점프 후 다이빙 입력을 막는 시간
	public float ultraJumpInputPreventTime = 0.0f;
}
