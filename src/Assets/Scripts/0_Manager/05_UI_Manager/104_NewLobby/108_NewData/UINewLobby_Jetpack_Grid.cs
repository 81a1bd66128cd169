/*
 * Builds one jetpack slot for each entry in the gear asset table under this grid and keeps those
 * slots in step with selection, ownership and image state. Awake caches the transform, grid and
 * parent draggable panel, then builds, so those references are set before slot setup reads them.
 * Each slot is instantiated, parented with a reset local transform, linked to the draggable panel,
 * stored by gear key and filled through its slot helper. The selection, refresh and image passes
 * walk the stored map, and GetJetpackSlot and UpdateSlot reach a single slot by tid.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewLobby_Jetpack_Grid : MonoBehaviour {
	public	Transform	m_jetpackSlotPrefab	= null;		// Slot Prefab
	public	UIGrid		m_grid				= null;		// Grid
	public  UIDraggablePanel  m_draggablePanel	= null;		// 현재 Grid가 드래그 할 UIDraggablePanel
	
	protected Transform m_thisTransform = null;			// 자신
	/// <summary>
	/// Maps each gear table key to its slot object. It is the only record of built slots and is
	/// cleared and nulled on destroy.
	/// </summary>
	protected Dictionary<string, GameObject> m_jetpackSlotDic = new Dictionary<string, GameObject>(); //제트팩 삭제시 table 삭제
	
	// Unity Functions
	private void Awake ()
	{
		// 자신
		m_thisTransform	= base.transform;
		
		// 현재 Grid
		m_grid			= base.GetComponent<UIGrid>();
		
		// DragPanel
		m_draggablePanel	= base.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
		
		// Slot Contents 만들기
		MakeJetpackSlotContents();
	}
	
	void OnDestroy()
	{
		DestroyAll();
	}
	
	public void DestroyAll()
	{
		m_jetpackSlotPrefab	= null;
		m_grid				= null;
		m_draggablePanel	= null;
		m_thisTransform		= null;
		
		if (m_jetpackSlotDic != null)
		{
			m_jetpackSlotDic.Clear();
			m_jetpackSlotDic	= null;
		}
	}
	
	public void MakeJetpackSlotContents()
	{	
		if(m_jetpackSlotPrefab == null) {
			Debug.LogError("[Error] Jetpack Slot Prefab is Null");
			// 널이면 메시지 출력하고 넘어감.
			return;
		}
		
		// Offline, no slots are built, and the grid only repositions its existing children.
		if(false == GameConfig.Instance.m_onNetwork)
		{
			m_grid.repositionNow = true;
			return;
		}
		
		NetManager pNetManager = NetManager.Instance;
		if (pNetManager == null) 
		{
			return;
		}
		
		Shared.CUserData pUserData = pNetManager.UserData;
		if (pUserData == null)
		{
			return;
		}
		
		// 제트팩 테이블 가져옴
		Asset_Gear gearTable = AssetTable.Instance.m_gearTable;
		
		var tSlot	= (Transform)null;
		var IEnum	= gearTable.m_gearDic.GetEnumerator();
		// One manual MoveNext per pass keeps Current on the entry for that pass.
		for(int i = 0, iCount = gearTable.m_gearDic.Count; i < iCount; ++i)
		{
			IEnum.MoveNext();
			// Slot Prefab 대입 작업
			var go = Instantiate(m_jetpackSlotPrefab.gameObject) as GameObject;
			if (!go)
				continue;
			
			// A key already stored gets no second entry, so a repeated build keeps one tracked
			// slot per gear key.
			if (true == m_jetpackSlotDic.ContainsKey(IEnum.Current.Key))
				continue;

			tSlot = go.transform;
			// Parent 지정. Child transform으로 연결됨.
			tSlot.parent = m_thisTransform;
						
			// Reparenting keeps world values, so the local transform is reset to put the slot at
			// the grid origin for layout.
			tSlot.localPosition	=	Vector3.zero;
			tSlot.localRotation	=	Quaternion.identity;
			tSlot.localScale	=	Vector3.one;
			
			SetupDragPanelContents(go);				// DragPanel 지정
			// The slot is stored before the helper check, so GetJetpackSlot finds it even when the
			// prefab has no helper.
			m_jetpackSlotDic.Add(IEnum.Current.Key, go);
			
			// Jetpack Slot 세팅
			UINewLobby_Jetpack_SlotHelper jetpackSlotHelper = go.GetComponent<UINewLobby_Jetpack_SlotHelper>();
			if (jetpackSlotHelper)
				SetJetpackInfo(IEnum.Current.Key, jetpackSlotHelper);
		}
		
		m_grid.repositionNow = true;
	}
	
	/// <summary>
	/// Adds a drag-contents component if the prefab lacks one and points it at this grid's
	/// draggable panel, so dragging a slot scrolls the list.
	/// </summary>
	private void SetupDragPanelContents(GameObject goSlot)
	{
		// DragPanel이 Setup안되어 있는 경우 강제 Setup
		UIDragPanelContents pPanelContents = goSlot.GetComponent<UIDragPanelContents>();
		if (pPanelContents == null)
		{
			pPanelContents = goSlot.AddComponent<UIDragPanelContents>();
			if (pPanelContents == null)
			{
				return;
			}
		}
		
		pPanelContents.draggablePanel = m_draggablePanel;
	}
	
	/// <summary>
	/// Jetpack Slot에 Jetpack의 정보 셋팅
	/// </summary>
	private void SetJetpackInfo(string jetpackKey, UINewLobby_Jetpack_SlotHelper jetpackSlotHelper)
	{
		// A null key falls back to the "gear_rocket00" row.
		string strIndex = string.Empty;
		if (jetpackKey != null)
			strIndex	= jetpackKey;
		else
			strIndex	= "gear_rocket00";

		Asset_Gear gearTable = AssetTable.Instance.m_gearTable;
		if(gearTable == null) {
			return;
		}
		
		// A gear key with no table row is logged, and the slot keeps its prefab defaults.
		Asset_GearData gearData = gearTable.GetAssetData(strIndex);
		if(gearData == null) {
			Debug.LogError(string.Format("[Error] Jetpack {0} 정보가 테이블에 없음.", strIndex));
			return;
		}
		
		jetpackSlotHelper.SetJetpackInfo(gearData);
	}
	
	/// <summary>
	/// Returns the slot stored under jetTid, or null when that key was never built.
	/// </summary>
	public GameObject	GetJetpackSlot(string jetTid)
	{
		if (m_jetpackSlotDic.ContainsKey(jetTid))
			return	m_jetpackSlotDic[jetTid];
		
		return	null;
	}
	
	/// <summary>
	/// Marks only the slot whose key equals jetpackTid. Each other slot is unmarked, and its price
	/// buttons are reset when the user has no equip data for it. A slot without a helper ends the
	/// pass.
	/// </summary>
	public void	SelectJetpackSlot(string jetpackTid)
	{
		var IEnum	= m_jetpackSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_jetpackSlotDic.Count; i < iCount; ++i)
		{
			// Jetpack Slot 세팅
			IEnum.MoveNext();
			UINewLobby_Jetpack_SlotHelper pJetpackSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Jetpack_SlotHelper>();
			if (pJetpackSlot == null)
				return;
			
			
			if (IEnum.Current.Key != jetpackTid)
			{
				if (NetManager.Instance.UserData.GetEquipData(IEnum.Current.Key) == null)
					pJetpackSlot.ResetPriceButton();
				pJetpackSlot.m_selectObj.SetActive(false);
			}
			else
				pJetpackSlot.m_selectObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Each jetpack with equip data for the user recomputes its main-jetpack state through
	/// CheckNetMainJet.
	/// </summary>
	public void SelectedSlot(string selectedTid)
	{
		Shared.CUserData pUserData	= NetManager.Instance.UserData;
		if (pUserData == null)
			return;
		
		var IEnum	= m_jetpackSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_jetpackSlotDic.Count; i < iCount; ++i)
		{
			// Jetpack Slot 세팅
			IEnum.MoveNext();
			
			UINewLobby_Jetpack_SlotHelper pJetpackSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Jetpack_SlotHelper>();
			if (pJetpackSlot == null)
				return;
			
			if (pUserData.GetEquipData(IEnum.Current.Key) != null)
				pJetpackSlot.CheckNetMainJet();
		}
	}
	
	/// <summary>
	/// Reapplies the table row to the single slot for Tid. An unknown tid, or a slot without a
	/// helper, is ignored.
	/// </summary>
	public void	UpdateSlot(string Tid)
	{
		GameObject	obj		= GetJetpackSlot(Tid);
		if (obj == null)
			return;
		UINewLobby_Jetpack_SlotHelper	helper		= obj.GetComponent<UINewLobby_Jetpack_SlotHelper>();
		if (helper == null)
			return;
		
		SetJetpackInfo(Tid, helper);
	}
	
	/// <summary>
	/// Returns every slot except the one whose tid equals strJetTid to its default button state.
	/// </summary>
	public void RefreshJetButton(string strJetTid)
	{
		var IEnum	= m_jetpackSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_jetpackSlotDic.Count; i < iCount; ++i)
		{
			// Jetpackslot 세팅
			IEnum.MoveNext();
			
			UINewLobby_Jetpack_SlotHelper pJetpackSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Jetpack_SlotHelper>();
			if (pJetpackSlot == null)
				return;
			
			
			if (pJetpackSlot.GetJetTid() == strJetTid)
				continue;
			
			pJetpackSlot.ResetButtonstate();
		}
	}
	
	/// <summary>
	/// Passes bChange to every slot's ChangeImage in map order, stopping at the first slot without
	/// a helper.
	/// </summary>
	public void ChangeImage(bool bChange)
	{		
		var IEnum	= m_jetpackSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_jetpackSlotDic.Count; i < iCount; ++i)
		{
			// Jetpackslot 세팅
			IEnum.MoveNext();
			
			UINewLobby_Jetpack_SlotHelper pJetpackSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Jetpack_SlotHelper>();
			if (pJetpackSlot == null)
				return;
			
			pJetpackSlot.ChangeImage(bChange);
		}
	}
	
	/// <summary>
	/// Re-reads each slot's gear row by its stored tid and reapplies it. A missing row or helper
	/// stops the pass for the remaining slots.
	/// </summary>
	public void RefreshJetpackData()
	{
		Asset_Gear	gearData		= AssetTable.Instance.m_gearTable;
		if(gearData == null) {
			return;
		}
		
		Asset_GearData	jetpackData	= null;
		var IEnum	= m_jetpackSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_jetpackSlotDic.Count; i < iCount; ++i)
		{
			// Jetpackslot 세팅
			IEnum.MoveNext();
			
			UINewLobby_Jetpack_SlotHelper pJetpackSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Jetpack_SlotHelper>();
			if (pJetpackSlot == null)
				return;
			
			jetpackData		= gearData.GetAssetData(pJetpackSlot.GetJetTid());
			if(jetpackData == null) {
				return;
			}
			
			pJetpackSlot.SetJetpackInfo(jetpackData);
		}
	}
}
