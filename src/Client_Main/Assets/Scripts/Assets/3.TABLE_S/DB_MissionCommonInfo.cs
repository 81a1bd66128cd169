using System;
using UnityEngine;

// 미션 공통 정보 : 미션 타입(Asset_Common.MissionType)별 표시 색
[Serializable]
public class DB_MissionCommonInfo
{
	[Serializable]
	public class MissionColor
	{
		public Color m_color = Color.white;
	}

	public MissionColor[] m_missionColorTable = CreateColorTable();

	private static MissionColor[] CreateColorTable()
	{
		MissionColor[] table = new MissionColor[(int)Asset_Common.MissionType.eMax];
		for (int i = 0; i < table.Length; ++i)
		{
			table[i] = new MissionColor();
		}
		return table;
	}
}
