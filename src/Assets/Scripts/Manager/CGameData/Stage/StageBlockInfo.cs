using UnityEngine;
using System.Collections.Generic;

// 스테이지 블록들 : 블록마다 land set 과 object set 하나를 만들어 두고, 캐릭터가 지나가는 블록과 다음 블록만 켠다
public class StageBlockInfo : MonoBehaviour
{
	public StageBlockPrefab[] m_stageBlocks = new StageBlockPrefab[0];

	private List<GameObject> m_blockInstances = new List<GameObject>();

	// 블록을 만든다 (모두 꺼진 채로)
	public void LoadStageBlock()
	{
		_DestroyAll();

		for (int i = 0; i < m_stageBlocks.Length; ++i)
		{
			StageBlockPrefab block = m_stageBlocks[i];

			GameObject root = new GameObject(string.Format("StageBlock_{0}", i));
			root.transform.parent = transform;
			if (block.m_blockSpawnPoint != null)
			{
				root.transform.position = block.m_blockSpawnPoint.position;
			}

			if (block.m_landSetPrefab != null)
			{
				GameObject landSet = (GameObject)Instantiate(block.m_landSetPrefab);
				landSet.transform.parent = root.transform;
				landSet.transform.localPosition = Vector3.zero;
			}

			int randomIndex = 0;
			GameObject objectSetPrefab = block.GetRandomObjectSetPrefab(ref randomIndex);
			if (objectSetPrefab != null)
			{
				GameObject objectSet = (GameObject)Instantiate(objectSetPrefab);
				objectSet.transform.parent = root.transform;
				objectSet.transform.localPosition = Vector3.zero;
			}

			root.SetActive(false);
			m_blockInstances.Add(root);
		}
	}

	// 처음 블록과 다음 블록을 켠다
	public void StartStageBlocks()
	{
		ActiveStageBlock(0);
	}

	// count 번째 블록에 들어왔다 : 그 블록과 다음 블록을 켜고 지나온 블록은 끈다
	public void ActiveStageBlock(int count)
	{
		for (int i = 0; i < m_blockInstances.Count; ++i)
		{
			m_blockInstances[i].SetActive(i == count || i == count + 1);
		}
	}

	public void _DestroyAll()
	{
		for (int i = 0; i < m_blockInstances.Count; ++i)
		{
			Destroy(m_blockInstances[i]);
		}
		m_blockInstances.Clear();
	}
}
