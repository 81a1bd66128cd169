using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 보조로봇 목록 (테이블의 보조로봇마다 슬롯 하나)
/// </summary>
public class UINewLobby_Bot_Grid : MonoBehaviour
{
	public Transform			m_botSlotPrefab		= null;		// Slot Prefab
	public UIGrid				m_grid				= null;		// Grid
	public UIDraggablePanel		m_draggablePanel	= null;		// 현재 Grid가 드래그 할 UIDraggablePanel

	protected Transform m_thisTransform = null;
	protected Dictionary<string, GameObject> m_botSlotDic = new Dictionary<string, GameObject>();

	private void Awake()
	{
		m_thisTransform = transform;
		m_grid = GetComponent<UIGrid>();

		if (transform.parent != null)
		{
			m_draggablePanel = transform.parent.gameObject.GetComponent<UIDraggablePanel>();
		}

		MakeBotSlotContents();
	}

	void OnDestroy()
	{
		m_botSlotDic.Clear();
	}

	public void MakeBotSlotContents()
	{
		if (m_botSlotPrefab == null)
		{
			Debug.LogError("[Error] Bot Slot Prefab is Null");
			return;
		}

		if (!GameConfig.Instance.m_onNetwork)
		{
			Reposition();
			return;
		}

		if (NetManager.Instance.UserData == null)
		{
			return;
		}

		Asset_Bot botTable = AssetTable.Instance.m_botTable;
		if (botTable == null)
		{
			return;
		}

		foreach (KeyValuePair<string, Asset_BotData> pair in botTable.m_botDic)
		{
			if (pair.Value == null || m_botSlotDic.ContainsKey(pair.Key))
			{
				continue;
			}

			GameObject go = Instantiate(m_botSlotPrefab.gameObject) as GameObject;
			if (go == null)
			{
				continue;
			}

			Transform tSlot = go.transform;
			tSlot.parent = m_thisTransform;
			tSlot.localPosition = Vector3.zero;
			tSlot.localRotation = Quaternion.identity;
			tSlot.localScale = Vector3.one;

			SetupDragPanelContents(go);
			m_botSlotDic.Add(pair.Key, go);

			UINewLobby_Bot_SlotHelper slotHelper = go.GetComponent<UINewLobby_Bot_SlotHelper>();
			if (slotHelper != null)
			{
				slotHelper.SetBotInfo(pair.Value);
			}
		}

		Reposition();
	}

	private void Reposition()
	{
		if (m_grid != null)
		{
			m_grid.repositionNow = true;
		}
	}

	private void SetupDragPanelContents(GameObject goSlot)
	{
		UIDragPanelContents panelContents = goSlot.GetComponent<UIDragPanelContents>();
		if (panelContents == null)
		{
			panelContents = goSlot.AddComponent<UIDragPanelContents>();
		}
		panelContents.draggablePanel = m_draggablePanel;

		UINewLobby_Bot_SlotHelper slotHelper = goSlot.GetComponent<UINewLobby_Bot_SlotHelper>();
		if (slotHelper != null && slotHelper.m_lockHelper != null)
		{
			slotHelper.m_lockHelper.SetDraggablePanel(m_draggablePanel);
		}
	}

	public GameObject GetBotSlot(string botTid)
	{
		GameObject go;
		if (m_botSlotDic.TryGetValue(botTid, out go))
		{
			return go;
		}
		return null;
	}

	/// <summary>
	/// 구입 버튼 원래대로 (누른 슬롯 botTid 만 빼고)
	/// </summary>
	public void RefreshBotButton(string botTid = "")
	{
		foreach (KeyValuePair<string, GameObject> pair in m_botSlotDic)
		{
			if (pair.Key == botTid)
			{
				continue;
			}

			UINewLobby_Bot_SlotHelper slotHelper = pair.Value.GetComponent<UINewLobby_Bot_SlotHelper>();
			if (slotHelper != null)
			{
				slotHelper.ResetButtonstate();
			}
		}
	}

	public void ChangeImage(bool bChange)
	{
		foreach (KeyValuePair<string, GameObject> pair in m_botSlotDic)
		{
			UINewLobby_Bot_SlotHelper slotHelper = pair.Value.GetComponent<UINewLobby_Bot_SlotHelper>();
			if (slotHelper != null)
			{
				slotHelper.ChangeImage(bChange);
			}
		}
	}

	/// <summary>
	/// 보유 / 레벨이 바뀌었을 때 슬롯 다시 세팅
	/// </summary>
	public void RefreshBotData()
	{
		Asset_Bot botTable = AssetTable.Instance.m_botTable;
		if (botTable == null)
		{
			return;
		}

		foreach (KeyValuePair<string, GameObject> pair in m_botSlotDic)
		{
			UINewLobby_Bot_SlotHelper slotHelper = pair.Value.GetComponent<UINewLobby_Bot_SlotHelper>();
			Asset_BotData botData = botTable.GetAssetData(pair.Key);
			if (slotHelper != null && botData != null)
			{
				slotHelper.SetBotInfo(botData);
			}
		}
	}
}
