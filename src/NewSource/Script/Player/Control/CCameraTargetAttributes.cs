using UnityEngine;

/// <summary>
/// 카메라가 캐릭터를 볼 때의 설정 (CCameraScrolling)
/// </summary>
public class CCameraTargetAttributes : MonoBehaviour
{
	public float heightOffset = 0.0f;
	public float distanceModifier = 1.0f;
	// 진행 방향으로 앞을 보는 거리
	public float lookAheadX = 0.0f;
}
