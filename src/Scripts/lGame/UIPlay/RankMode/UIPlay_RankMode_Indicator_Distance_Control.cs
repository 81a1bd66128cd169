using UnityEngine;

/// <summary>
/// 주간 랭킹 모드 인게임 거리 표시
/// </summary>
public class UIPlay_RankMode_Indicator_Distance_Control : MonoBehaviour
{
}
