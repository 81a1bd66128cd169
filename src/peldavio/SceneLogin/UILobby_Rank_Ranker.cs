/*
 * Builds the lobby ranking list by creating one prefab row per friend under this object, filling
 * in a 1-based rank, a score and a name, linking the row to the parent's draggable panel, then
 * letting the grid lay the rows out. Offline, Awake runs it with the platform friend list and a
 * fixed score text. Online, other code must call it after the server friend list and the friend
 * data dictionary are filled, because each name is looked up by indexer and a missing key throws.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UILobby_Rank_Ranker : MonoBehaviour
{
	public Transform			m_rankerPrefab		= null;
	
	private	Transform			m_thisTrans			= null;
	private	UIGrid				m_grid				= null;
	private	UIDraggablePanel	m_draggablePanel	= null;
	
	void Awake()
	{
		m_thisTrans			= transform;
		m_grid				= GetComponent<UIGrid>();
		// This object needs a parent, since the draggable panel is read from the parent rather
		// than from this object.
		m_draggablePanel	= m_thisTrans.parent.gameObject.GetComponent<UIDraggablePanel>();
		
		if (!GameConfig.Instance.m_onNetwork)
			MakeRankContents();
	}
	
	public void MakeRankContents()
	{
		if(null == m_rankerPrefab){
			Debug.LogError("[Error] 랭크 슬롯 프리팹이 등록되지 않았음!");
			return;	
		}
		
		UIFont font =LocalizeManager.Instance.GetFont();
		if (GameConfig.Instance.m_onNetwork)
		{
			StringBuilder sb = GameCommon.Instance.m_stringBuilder64;
			PlayerDataBase playerDataBase = PlayerDataBase.Instance;
			UILobby_Rank_RankerHelper helper = null;
			Transform trans = null;
			Shared.CFriendData friendData = null;
			Dictionary<string, Shared.CFriendData> dic = playerDataBase.m_myFriendDataDic;
			List<string> list = playerDataBase.m_myFriendList_Server;
			// The rank number follows list order, not score order, and it still goes up when a row
			// fails to instantiate.
			int count = 1;
			foreach (string name in list)
			{
                friendData = dic[name];
				GameObject go = Object.Instantiate(m_rankerPrefab.gameObject) as GameObject;
				if (go)
				{
					trans = go.transform;
					helper = go.GetComponent<UILobby_Rank_RankerHelper>();
					if (helper)
					{
						helper.m_labelRankNumber.text = count.ToString();
						// The shared builder is cleared before each use; "{0:n0}" adds group
						// separators and no decimals, so 1234567 gives "1,234,567" under a culture
						// that uses commas.
						sb.Remove(0, sb.Length);
						sb.AppendFormat("{0:n0}", friendData.WeekRankScore);
                        helper.m_labelScore.text = sb.ToString();
						helper.m_labelUserName.text = name;
						helper.m_labelUserName.font = font;
					}

					trans.parent = m_thisTrans;
					// The local transform is reset after reparenting so the row keeps unit scale
					// under this object; the grid sets the final positions later.
					trans.localPosition = Vector3.zero;
					trans.localRotation = Quaternion.identity;
					trans.localScale = Vector3.one;
					UIDragPanelContents dragPanel = go.AddComponent<UIDragPanelContents>();
					if (dragPanel)
					{
						dragPanel.draggablePanel = m_draggablePanel;
					}
				}
				++count;
			}
		}
		else
		{
			UILobby_Rank_RankerHelper helper = null;
			Transform trans = null;
			List<string> list = PlayerDataBase.Instance.m_myFriendList_Platform;
			int count = 1;
			foreach (string name in list)
			{
				GameObject go = Object.Instantiate(m_rankerPrefab.gameObject) as GameObject;
				if (go)
				{
					trans = go.transform;
					helper = go.GetComponent<UILobby_Rank_RankerHelper>();
					if (helper)
					{
						helper.m_labelRankNumber.text = count.ToString();
						helper.m_labelScore.text = "9,999,999";
						helper.m_labelUserName.text = name;
						helper.m_labelUserName.font = font;
					}

					trans.parent = m_thisTrans;
					trans.localPosition = Vector3.zero;
					trans.localRotation = Quaternion.identity;
					trans.localScale = Vector3.one;
					UIDragPanelContents dragPanel = go.AddComponent<UIDragPanelContents>();
					if (dragPanel)
					{
						dragPanel.draggablePanel = m_draggablePanel;
					}
				}
				++count;
			}
		}
		
		// Reposition runs once after every row is added.
		if(m_grid)
			m_grid.Reposition();
	}
}
