using UnityEngine;

/// <summary>
/// Stage block prefab 단위에 대한 정보.
/// </summary>
[System.Serializable]
public class StageBlockPrefab
{
	public Transform m_blockSpawnPoint;		// 각 스테이지가 생성될 위치를 결정하기 위한 Block 위치.
								// 그러므로 항상 스테이지가 0 0 0 의 위치에 배치되는 것은 아니다.

	// 스테이지 정보.
	// land set에 대한 정보
	public GameObject	m_landSetPrefab;

	// object set에 대한 정보 : objectSet은 하나 이상이 될수 있다.
	public GameObject[]	m_objectSetPrefabs;


	public GameObject GetRandomObjectSetPrefab(ref int getRandVal)
	{
		if(m_objectSetPrefabs == null)
			return null;

		int len = m_objectSetPrefabs.Length;
		if(len == 0)
			return null;
		if(len == 1)
			return m_objectSetPrefabs[0];		// 하나만 있기 때문에...


		getRandVal = Random.Range(0, len);
		return m_objectSetPrefabs[getRandVal];
	}
}
