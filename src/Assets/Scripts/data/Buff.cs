/*
 * Serializable description of one buff: its type, effect values, timings, linked item or gear, and
 * flags; it holds data only, with no logic.
 */
using System;

[Serializable]
public class Buff {
    public string m_tid;
    public int m_textTID;
    public int m_textTID2;
    public Asset_Common.BuffType        m_type;
    public bool m_final;
    public float m_addValueF = 0;
    public int m_addValueI = 0;
    public float m_perLevelF = 0;
    public float m_coolTime = 0;
    public float m_activeTime = 0;
	public string m_itemTID;
	public BetterList<int> m_itemPIDs;
    /// <summary>
    /// Defaults to -1 when unset, while the item PID list above starts as null.
    /// </summary>
    public int m_itemPID = -1;
    public int m_itemCount;
	public string m_gearTID;
    public Asset_Common.ActionType m_actionType;
    public Asset_Common.ObjectType m_objectType;
    public bool m_inputControlBlock;
    public bool m_keepLife;
	public Asset_Common.Buff_ApplyType  m_applyType;
    public int m_inchantTID_coolTime;
    public int m_inchantTID_itemCount;
}
