/*
 * Builds the lobby skill list at Awake: one SkillGroup prefab instance per SkillSet from
 * SkillManager, parented under a grid, with each slot bound to one skill key. Each skill's
 * UpdateDelegate is pointed at its slot's UpdateSlot. Clicks on either box collider, and price
 * checks from a slot, fan out to every group's RefreshPriceButton. GetSkill searches the groups
 * for a slot by key.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSlotControl : MonoBehaviour
{
    public GameObject[] m_PrefabSkill = null;

    public UIGrid m_Grid = null;

    public GameObject m_boxColliderUI = null;
    public GameObject m_boxColliderUIDrag = null;

    public List<SkillGroup> m_skillGroup = new List<SkillGroup>();

    void OnDestroy()
    {
        if (m_skillGroup != null)
        {
            m_skillGroup.Clear();
            m_skillGroup = null;
        }
    }

	void Awake ()
	{
        CreateSlot();

        if (m_boxColliderUI != null)
            UIEventListener.Get(m_boxColliderUI).onClick = OnclickBox;

        if (m_boxColliderUIDrag != null)
            UIEventListener.Get(m_boxColliderUIDrag).onClick = OnclickBox;
	}

    void CreateSlot()
    {
        Dictionary<int, SkillSet> skillSets = SkillManager.GetInstance().GetSkillSet();

        // Walks the dictionary with one MoveNext per entry, so groups are created in the
        // dictionary's enumeration order.
        Dictionary<int, SkillSet>.Enumerator go = skillSets.GetEnumerator();

        for (int i = 0; i < skillSets.Count; ++i)
        {
            go.MoveNext();
            SkillSet skillSet = go.Current.Value;

            // The prefab is chosen by skill count, offset by two: a set of 2 skills uses
            // m_PrefabSkill[0], and a set of 3 uses m_PrefabSkill[1].
            var skillGo = Instantiate(m_PrefabSkill[skillSet.SkillList.Count - 2]) as GameObject;
            SkillGroup skillGroup = skillGo.GetComponent<SkillGroup>();

            if (skillGroup == null)
                continue;

            skillGroup.SetStep(skillSet.Step);

            // The loop runs over the prefab's slots, so each set needs at least as many skills as
            // the prefab has slots.
            for (int j = 0; j < skillGroup.m_SkillSlots.Length; ++j)
            {
                skillGroup.m_SkillSlots[j].SetKey(skillSet.SkillList[j].Key);
                skillSet.SkillList[j].UpdateDelegate = skillGroup.m_SkillSlots[j].UpdateSlot;
            }


            //ㄴ반쪽 짜리 Trnasform 보관
            Transform tr = skillGo.transform;
            // Keeps the prefab's local position across the reparent; scale and rotation are reset
            // instead.
            Vector3 tempLocalPos = tr.localPosition;

            //부모님 집에 보내기
            tr.parent = m_Grid.transform;
            tr.localPosition = tempLocalPos;
            tr.localScale = Vector3.one;
            tr.localRotation = Quaternion.identity;

            //혹시 모를 쓸대 없는 패널을 삭제
            UIPanel uiPanel = skillGo.GetComponent<UIPanel>();

            if (uiPanel != null)
                DestroyObject(uiPanel);

            m_skillGroup.Add(skillGroup);
        }

        // Asks the grid to lay out all the new groups together once creation is done.
        m_Grid.repositionNow = true;
    }

    public void OnclickBox(GameObject go)
    {
        RefreshPriceButton();
    }

    public void RefreshPriceButton(int key)
    {
        if (m_skillGroup == null)
            return;

        int max = m_skillGroup.Count;

        for (int i = 0; i < max; ++i)
            m_skillGroup[i].RefreshPriceButton(key);
    }

    public void RefreshPriceButton()
    {
        if (m_skillGroup == null)
            return;

        int max = m_skillGroup.Count;

        for (int i = 0; i < max; ++i)
            m_skillGroup[i].RefreshPriceButton();
    }

    public SkillSlot GetSkill(int key)
    {
        if (m_skillGroup == null)
            return null;

        SkillSlot skillSlot = null;

        int max = m_skillGroup.Count;

        for (int i = 0; i < max; ++i)
        {
            skillSlot = m_skillGroup[i].GetSkillSlot(key);

            // Returns the first group's match, or null when no group holds the key.
            if (skillSlot != null)
                break;
        }

        return skillSlot;
    }

    /// <summary>
    /// Comparer that orders sets by OpenCount, highest first: 5 sorts before 3, and equal counts
    /// return 0.
    /// </summary>
    int CompareCount(SkillSet a, SkillSet b)
    {
        if (a.OpenCount > b.OpenCount)
            return -1;
        if (a.OpenCount < b.OpenCount)
            return 1;
        else return 0;
    }
}
