/// <summary>
/// 필드 튜토리얼 상태
/// </summary>
[System.Serializable]
public class DB_Tutorial
{
	private bool m_isCheck = true;
	private bool m_isProgress = false;
	private bool m_isPlayOut = false;
	private bool m_isGearTutorial = false;

	/// <summary>
	/// 튜토리얼 사용 여부 (시작 팝업의 체크박스)
	/// </summary>
	public bool IsCheck
	{
		get { return m_isCheck; }
		set { m_isCheck = value; }
	}

	/// <summary>
	/// 튜토리얼 진행 중
	/// </summary>
	public bool IsProgress
	{
		get { return m_isProgress; }
		set { m_isProgress = value; }
	}

	/// <summary>
	/// 게임을 중간에 나감 (진행 중인 튜토리얼 연출 중단)
	/// </summary>
	public bool IsPlayOut
	{
		get { return m_isPlayOut; }
		set { m_isPlayOut = value; }
	}

	/// <summary>
	/// 기어 튜토리얼 중 (일시정지 불가)
	/// </summary>
	public bool IsGearTutorial
	{
		get { return m_isGearTutorial; }
		set { m_isGearTutorial = value; }
	}
}
