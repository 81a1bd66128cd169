/*
 * Loads "ItemActionTable" from the tables bundle and builds one string-keyed dictionary of
 * ItemAction entries from the children of every ActionList element. Each ItemAction keeps value,
 * percent, time and score in handles taken from CNmssSvWrapper instead of plain fields.
 * AssignSecureValue therefore has to run before those properties are set, and ReleaseSecureValue
 * frees the handles. ItemActionDic exposes the same dictionary instance that GetItemAction reads.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using NMSSSV;







public class ItemAction
{
	public string			m_tid;
	public Asset_Common.ActionType m_type;
	/// <summary>
	/// These handles come from CNmssSvWrapper.ctsvar and stay 0 until AssignSecureValue runs.
	/// </summary>
	long					hValue;
	long					hPercent;
	long					hTime;
	long					hScore;
	public bool 			m_isCount;

	public int 				m_inchantID;
	public int 				m_inchantID2;

	public string 			m_prefab;
	public string 			m_beginFx;
	public string 			m_loopFx;
	public string 			m_endFx;

	public string 			m_impactFX;

	/// <summary>
	/// Each of the four properties reads and writes through its handle, using getnvl/setnvl for
	/// integers or getfvl/setfvl for floats, and casts the result back.
	/// </summary>
	public int				m_value
	{
		get { return (int)CNmssSvWrapper.getnvl(hValue);		}
		set {		 CNmssSvWrapper.setnvl(hValue, value);		}
	}

	public float			m_percent
	{
		get { return (float)CNmssSvWrapper.getfvl(hPercent);	}
		set {		 CNmssSvWrapper.setfvl(hPercent, value);	}
	}

	public float			m_time
	{
		get { return (float)CNmssSvWrapper.getfvl(hTime);		}
		set {		 CNmssSvWrapper.setfvl(hTime, value);	}
	}

	public int				m_score
	{
		get { return (int)CNmssSvWrapper.getnvl(hScore);		}
		set {		 CNmssSvWrapper.setnvl(hScore, value);		}
	}

	/// <summary>
	/// This must run before any of the four properties is read or written.
	/// </summary>
	public void 			AssignSecureValue()
	{
		hValue		= CNmssSvWrapper.ctsvar(3);
		hPercent	= CNmssSvWrapper.ctsvar(6);
		hTime		= CNmssSvWrapper.ctsvar(6);
		hScore		= CNmssSvWrapper.ctsvar(3);
	}

	/// <summary>
	/// Frees the four handles taken by AssignSecureValue, one release for each allocation.
	/// </summary>
	public void 			ReleaseSecureValue()
	{
		CNmssSvWrapper.rlsvar(hValue   );
		CNmssSvWrapper.rlsvar(hPercent );
		CNmssSvWrapper.rlsvar(hTime    );
		CNmssSvWrapper.rlsvar(hScore   );
	}
};

[Serializable]
public class ItemActionTable
{
	[NonSerialized] public	Dictionary<string, ItemAction>	m_itemActions = new Dictionary<string, ItemAction>();
	public Dictionary<string, ItemAction>					ItemActionDic { get { return m_itemActions; } }

	public void InitField()
	{
		LoadItemActionTable();
	}

	/// <summary>
	/// The enumerator is advanced exactly Count times, so each entry's handles are released once.
	/// After the dictionary is set to null, GetItemAction throws.
	/// </summary>
	private void OnDestroy()
	{
		var	ie = m_itemActions.GetEnumerator();
		for
		(
			int i = 0, iend = m_itemActions.Count;
			i != iend;
			++i
		)
		{
			ie.MoveNext();
			ie.Current.Value.ReleaseSecureValue();
		}

		m_itemActions.Clear();
		m_itemActions = null;
	}

	private void LoadItemActionTable()
	{
		TextAsset textAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "ItemActionTable");

		if(textAsset)
		{
			XmlDocument document = RyXmlTools.loadXml(textAsset);

			if(null != document)
				GetElements(document, "ActionList");
		}
		else
		{
			// A missing asset only logs a warning, so the dictionary stays empty and GetItemAction
			// returns null for every key.
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[경고] Load Error (ItemActionTable)");
		}
	}

	private void GetElements(XmlDocument doc, string tagName)
	{
		ItemAction itemAction = null;

		XmlNodeList xnl = doc.GetElementsByTagName(tagName);
		if(null != xnl)
		{
			// Every ActionList element is read, not just one, and all their entries merge into the
			// same dictionary.
			for (int i = 0, iMax = xnl.Count; i != iMax; ++i)
			{
				XmlNodeList xnlChild = xnl[i].ChildNodes;
				if (xnlChild == null)
					continue;

				for (int j = 0, jMax = xnlChild.Count; j != jMax; ++j)
				{
					XmlNode node;
					node = xnlChild[j];
					if (node.NodeType == XmlNodeType.Comment)
						continue;

					// With a duplicate tid the first entry wins. Later duplicates are logged and
					// skipped before any handle is allocated, so nothing is left to release.
					if(m_itemActions.ContainsKey(node.Attributes["tid"].Value))
					{
						DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[경고] 동일한 tid를 가진 ItemAction이 존재함 : " + node.Attributes["tid"].Value);
						continue;
					}

					itemAction = new ItemAction();
					// AssignSecureValue is called before the setters below because they write
					// through the handles it creates.
					itemAction.AssignSecureValue();

					XmlAttribute xmlAttribute;
					xmlAttribute = node.Attributes["tid"		];	if(null != xmlAttribute)	itemAction.m_tid		= xmlAttribute.Value;
					xmlAttribute = node.Attributes["type"		];	if(null != xmlAttribute)	itemAction.m_type		= Asset_Common.GetActionType(xmlAttribute.Value);
					xmlAttribute = node.Attributes["value"		];	if(null != xmlAttribute)	itemAction.m_value		= int.Parse(xmlAttribute.Value);
					// percent and time parse with InvariantCulture, while value and score use
					// int.Parse with the current culture. A malformed value throws.
					xmlAttribute = node.Attributes["percent"	];	if(null != xmlAttribute)	itemAction.m_percent	= float.Parse(xmlAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
					xmlAttribute = node.Attributes["time"		];	if(null != xmlAttribute)	itemAction.m_time		= float.Parse(xmlAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
					xmlAttribute = node.Attributes["score"		];	if(null != xmlAttribute)	itemAction.m_score		= int.Parse(xmlAttribute.Value);
					xmlAttribute = node.Attributes["isCount"	];	if(null != xmlAttribute)	itemAction.m_isCount	= bool.Parse(xmlAttribute.Value);
					xmlAttribute = node.Attributes["inchantID"];
						if(null != xmlAttribute)	itemAction.m_inchantID		= int.Parse(xmlAttribute.Value);

					xmlAttribute = node.Attributes["prefab"		];				if(null != xmlAttribute)	itemAction.m_prefab		= xmlAttribute.Value;
					xmlAttribute = node.Attributes["beginFx"	];				if(null != xmlAttribute)	itemAction.m_beginFx	= xmlAttribute.Value;
					xmlAttribute = node.Attributes["loopFx"		];				if(null != xmlAttribute)	itemAction.m_loopFx		= xmlAttribute.Value;
					xmlAttribute = node.Attributes["endFx"		];				if(null != xmlAttribute)	itemAction.m_endFx		= xmlAttribute.Value;
					xmlAttribute = node.Attributes["impactFX"];					if(null != xmlAttribute)	itemAction.m_impactFX		= xmlAttribute.Value;



					// The key is the same tid attribute checked above, so this Add meets no
					// existing key.
					m_itemActions.Add(itemAction.m_tid, itemAction);
				}
			}
		}
	}

	/// <summary>
	/// Returns null for an unknown key. A null key makes ContainsKey throw ArgumentNullException.
	/// </summary>
	public ItemAction GetItemAction(string key)
	{
		if(false == m_itemActions.ContainsKey(key))
			return null;

		return m_itemActions[key];
	}
}
