using System.Collections.Generic;

/// <summary>
/// 필드 아이템 확률 풀 : 기어가 없으면 기어용 아이템을 뺀 풀을 쓴다
/// </summary>
[System.Serializable]
public class DB_ItemProbabilityPool
{
	// 기어가 없을 때 풀에서 빼는 아이템 PID
	public int m_exceptPIDWithoutGear01 = Asset_Common.InvalidID;
	public int m_exceptPIDWithoutGear02 = Asset_Common.InvalidID;

	[System.NonSerialized]
	public bool hasFieldGear;

	private List<int> m_subDynamicItemProbPool = new List<int>();
	public List<int> SubDynamicItemProbPool
	{
		get { return m_subDynamicItemProbPool; }
	}

	public void Start()
	{
		PlayerDatabase_FieldGear fieldGearDB = PlayerDataBase.Instance.m_fieldGearDB;
		hasFieldGear = (fieldGearDB != null && fieldGearDB.m_fieldGear != null && fieldGearDB.m_fieldGear.IsFieldGear());

		m_subDynamicItemProbPool.Clear();

		if (hasFieldGear)
		{
			return;
		}

		AssetTable.Instance.m_ItemTable.SetSubDynamicItemProbPool(m_subDynamicItemProbPool, m_exceptPIDWithoutGear01, m_exceptPIDWithoutGear02);
	}
}
