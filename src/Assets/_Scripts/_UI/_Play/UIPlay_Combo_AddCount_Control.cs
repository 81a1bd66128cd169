/*
 * Pools ten combo popups under this object and cycles through them, so rapid combos reuse popups.
 * Each popup's fade tween calls CWF_DoTweenTotalComboCount when it ends. That method pulses the
 * total label and shows the next value from TotalComboCountQueue, so callers must enqueue totals
 * for the label to change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPlay_Combo_AddCount_Control : MonoBehaviour
{
	public GameObject m_prefab;
	public TweenScale m_tsTotalComboCount;
	public UILabel m_labelTotalComboCount;
	
	private Transform m_transform;
	private int m_itor = 0;
	private int m_totalClones = 0;
	private int m_totalComboCount = 0;

	private BetterList<UIPlay_Combo_AddCount> m_clones = new BetterList<UIPlay_Combo_AddCount>();
	private Queue<int> m_totalComboCountQueue = new Queue<int>();

	public Queue<int> TotalComboCountQueue
	{
		get { return m_totalComboCountQueue; }
	}


	void Awake()
	{
		m_transform	= transform;
		m_clones.Clear();
		m_totalComboCountQueue.Clear();

		const int iMaxComboClone = 10;
		GameObject cloneObj = null;
		Transform  cloneTransform = null;
		UIPlay_Combo_AddCount comboAddCount = null;
		for (int i = 0; i < iMaxComboClone; ++i)
		{
			cloneObj = (GameObject)Instantiate(m_prefab, Vector3.zero, Quaternion.identity) as GameObject;
			if (cloneObj != null)
			{
				cloneTransform = cloneObj.transform;
				cloneTransform.parent = m_transform;
				cloneTransform.localPosition = Vector3.zero;
				cloneTransform.localRotation = Quaternion.identity;
				cloneTransform.localScale = Vector3.one;
				comboAddCount = cloneTransform.GetComponent<UIPlay_Combo_AddCount>();
				if (comboAddCount.m_ta)
				{
					comboAddCount.m_ta.eventReceiver = gameObject;
					comboAddCount.m_ta.callWhenFinished = "CWF_DoTweenTotalComboCount";
				}
				m_clones.Add(comboAddCount);
			}
		}
		m_totalClones = m_clones.size;

		if (m_tsTotalComboCount)
		{
			m_tsTotalComboCount.enabled = false;
		}
		if (m_labelTotalComboCount)
		{
			m_labelTotalComboCount.text = "0";
		}
	}

	public void ClearAll()
	{
		// After ClearAll both collections are null, so no other method here may be called.
		if ( m_clones != null )
		{
			m_clones.Clear();
			m_clones = null;
		}

		m_totalComboCountQueue.Clear();
		m_totalComboCountQueue = null;
	}

	public void SetComboAddCount(int val)
	{
		// The counter goes up before use, so with 10 clones the indices run 1 to 9, then 0, then 1
		// again.
		++m_itor;

		// If no clone was built, m_totalClones is 0 and the modulo throws.
		int idx = m_itor % m_totalClones;
		m_clones[idx].SetAddCountValue(val);
	}
	
	void CWF_DoTweenTotalComboCount()
	{
		if (m_tsTotalComboCount)
		{
			m_tsTotalComboCount.enabled = true;
			m_tsTotalComboCount.Reset();
		}
		
		if (m_labelTotalComboCount)
		{
			// With an empty queue the label shows the last total again.
			if (m_totalComboCountQueue.Count > 0)
			{
				m_totalComboCount = m_totalComboCountQueue.Dequeue();
			}
			
			m_labelTotalComboCount.text = string.Format("{0:n0}", m_totalComboCount);
		}
	}
}
