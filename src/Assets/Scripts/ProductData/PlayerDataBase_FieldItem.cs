/*
 * Counts the parts items collected during a run: AddItem maps an item PID through the item table
 * to a model and through the action table to an action, then adds that action's value to the
 * counter for the model's part slot. GetItemCount reads one slot, and both the constructor and
 * Reload zero the counters.
 */
using System;
using UnityEngine;

using static Asset_Common;
using Shared;


[System.Serializable]
public class PlayerDataBase_FieldItem {
    
    // 파츠 아이템 갯수 배열
    private int[] m_arrCount = new int[3];


    public PlayerDataBase_FieldItem()
    {
        ClearAll();
    }

    public void Reload()
    {
        ClearAll();
    }

    public void ClearAll()
    {
        for (int i = 0, nMaxCount = m_arrCount.Length; i < nMaxCount; i++) {
            m_arrCount[i] = 0;
        }
    }

    public void AddItem(int itemPID)
    {
        ItemModel model = AssetTable.Instance.m_ItemTable.GetItemModelForPID(itemPID);
        if (model == null)
        {
            return;
        }

        // MaxPart marks items that are not parts, so they are ignored.
        if (model.partsItem == Shared.CGameDefine.PartsItem.MaxPart)
        {
            return;
        }

        ItemAction itemAction = AssetTable.Instance.m_ItemActionTable.GetItemAction(model.action);
        if (itemAction == null)
        {
            return;
        }

        // The slot is the enum value: a part of value 1 with an action value of 2 adds 2 to slot
        // 1, and values outside the three slots are ignored.
        int nIndex = (int) model.partsItem;

        if (nIndex < 0 ||
            nIndex >= m_arrCount.Length) {
            return;
        }

        m_arrCount[nIndex] += itemAction.m_value;
    }

    // 해당 아이템 카운트 구한다
    public int GetItemCount(int iIndex) {
        // Out-of-range indices read as 0 rather than throwing.
        if (iIndex < 0 ||
            iIndex >= m_arrCount.Length) {
            return 0;
        }

        return m_arrCount[iIndex];
    }
}
