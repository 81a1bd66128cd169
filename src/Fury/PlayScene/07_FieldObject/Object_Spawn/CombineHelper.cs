using UnityEngine;

/// <summary>
/// 여러 필드 오브젝트를 묶은 프리팹 : 풀에서 다시 쓸 때 안의 오브젝트들을 되돌린다
/// </summary>
public class CombineHelper : MonoBehaviour
{
	public void Reused()
	{
		foreach (TriggerHelper helper in GetComponentsInChildren<TriggerHelper>(true))
		{
			helper.Reused();
		}

		foreach (ObjectHelper helper in GetComponentsInChildren<ObjectHelper>(true))
		{
			helper.Reused();
		}

		foreach (ZombieHelper helper in GetComponentsInChildren<ZombieHelper>(true))
		{
			helper.Reused();
		}
	}
}
