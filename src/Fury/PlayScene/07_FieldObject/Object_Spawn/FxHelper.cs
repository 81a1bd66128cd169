using UnityEngine;

/// <summary>
/// FX 프리팹 : 스폰 후 풀로 돌아갈 때까지의 시간
/// </summary>
public class FxHelper : MonoBehaviour
{
	public float despawnDelayTime = 1.0f;
}
