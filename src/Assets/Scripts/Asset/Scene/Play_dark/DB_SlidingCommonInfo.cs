using UnityEngine;

/// <summary>
/// 슬라이딩 공통 정보
/// </summary>
[System.Serializable]
public class DB_SlidingCommonInfo
{
	// 슬라이딩 입력 간격
	public float inputDelayTime = 0.0f;

	[System.NonSerialized]
	public float inputTime = 0.0f;

	[System.NonSerialized]
	public Asset_Common.SlidingState slidingAniState = Asset_Common.SlidingState.eNone;

	private bool m_isInAreaEvent = false;
	private bool m_isBanSlidingInput = false;

	/// <summary>
	/// 슬라이딩 구간 이벤트 중
	/// </summary>
	public bool IsInAreaEvent
	{
		get { return m_isInAreaEvent; }
		set { m_isInAreaEvent = value; }
	}

	/// <summary>
	/// 슬라이딩 입력 금지 (튜토리얼)
	/// </summary>
	public bool IsBanSlidingInput
	{
		get { return m_isBanSlidingInput; }
		set { m_isBanSlidingInput = value; }
	}

	/// <summary>
	/// 슬라이딩 키를 누른 채 점프 : 착지하면 바로 다시 슬라이딩할 수 있도록
	/// </summary>
	public void InitWhenJump()
	{
		inputTime = 0.0f;
		slidingAniState = Asset_Common.SlidingState.eNone;
	}
}
