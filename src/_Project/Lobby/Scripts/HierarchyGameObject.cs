using UnityEngine;

/// <summary>
/// 자식으로 버튼(아이콘)들을 묶어 두는 오브젝트 : 켜져 있는 자식 수를 센다
/// </summary>
public class HierarchyGameObject : MonoBehaviour
{
	public Transform m_Icon;		// 대표 아이콘 (크기 참고용)

	public int GetActiveCount()
	{
		int count = 0;
		Transform trans = transform;
		for (int i = 0, max = trans.childCount; i < max; ++i)
		{
			if (trans.GetChild(i).gameObject.activeSelf)
			{
				++count;
			}
		}
		return count;
	}
}
