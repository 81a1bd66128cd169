/*
 * Builds one lobby character slot for each entry in the character asset table under this grid,
 * then keeps those slots' visuals in step with selection and ownership. Awake caches the
 * transform, grid and parent draggable panel before building, because slot setup parents to the
 * cached transform and hands each slot the cached panel. Each slot is instantiated from the
 * prefab, parented here with a reset local transform, linked to the draggable panel, stored in a
 * dictionary by table key, and filled from the table through its slot helper. The later select and
 * refresh methods walk that dictionary and drive each slot's helper.
 */
using UnityEngine;
using System.Collections.Generic;


public class UINewLobby_Char_Grid : MonoBehaviour
{
	public Transform	m_charSlotPrefab  = null;		// Slot Prefab
	
	public UIGrid		m_grid            = null;		// Grid
	public UIDraggablePanel  m_draggablePanel = null;	// 현재 Grid가 드래그 할 UIDraggablePanel
	
	protected Transform  m_thisTransform = null;		// 자신
	
	/// <summary>
	/// Maps each character table key to its slot object. Every selection and refresh pass walks
	/// this map, and it is cleared and nulled on destroy.
	/// </summary>
	protected Dictionary<string, GameObject> m_charSlotDic = new Dictionary<string, GameObject>(); //캐릭터 삭제시 table 삭제
	
	//#########################################################################//
	
	//-----------------------------------//
	//           Unity Functions         //
	//-----------------------------------//   
	
	/// <summary>
	/// [AWAKE]
	/// </summary>   
	private void Awake () {
		// 자신
		m_thisTransform = base.transform;
		
		// 현재 Grid
		m_grid = base.GetComponent<UIGrid>();
		
		// DragPanel
		m_draggablePanel = base.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
		
		// Runs last in Awake because building reads m_thisTransform, m_grid and m_draggablePanel.
		MakeCharSlotContents();
	}
	
	void OnDestroy()
	{
		DestroyAll();
	}
	
	public void DestroyAll()
	{
		// Only references are dropped and the map emptied here. The slot GameObjects remain
		// children of this transform and are not destroyed by this method.
		m_charSlotPrefab	= null;
		m_grid				= null;
		m_draggablePanel	= null;
		m_thisTransform		= null;
		
		if (m_charSlotDic != null)
		{
			m_charSlotDic.Clear();
			m_charSlotDic	= null;
		}
	}
	
	//-----------------------------------//
	//          Custom Functions         //
	//-----------------------------------//
	
	/// <summary>
	/// 캐릭터 slot 생성 함수
	/// </summary>
	public void MakeCharSlotContents()
	{	
		// 널 체크
		if(m_charSlotPrefab == null) {
			Debug.LogError("[Error] Character Slot Prefab is Null.");
			return;
		}
		
		// Offline, no slots are built, and the grid only repositions whatever children it already
		// has.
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
		
		// 캐릭터 테이블 가져옴
		Asset_Character pCharacterTable = AssetTable.Instance.m_charTable;

		var tSlot	= (Transform) null;
		var IEnum	= pCharacterTable.m_charDic.GetEnumerator();
		// The loop runs by count and advances the enumerator by hand, one MoveNext per pass, so
		// Current is the entry for that pass.
		for(int i = 0, iCount = pCharacterTable.m_charDic.Count; i < iCount; ++i)
		{
			IEnum.MoveNext();
			
			// Slot Prefab 대입 작업
			var go = Instantiate(m_charSlotPrefab.gameObject) as GameObject;
			if(!go)
				continue;
			
			// A key already in the map gets no second entry, so repeated calls keep one tracked
			// slot per character.
			if (true == m_charSlotDic.ContainsKey(IEnum.Current.Key))
				continue;
			
			tSlot = go.transform;
			// Parent 지정. Child transform으로 연결됨.
			tSlot.parent = m_thisTransform;
						
			// Setting the parent keeps world values, so local position, rotation and scale are
			// reset to put the slot at the grid origin before layout.
			tSlot.localPosition	=	Vector3.zero;
			tSlot.localRotation	=	Quaternion.identity;
			tSlot.localScale	=	Vector3.one;
			
			SetupDragPanelContents(go);				// DragPanel 지정
			// The slot is stored before the helper lookup, so it is tracked even when the prefab
			// has no slot helper.
			m_charSlotDic.Add(IEnum.Current.Key, go);
			
			// Character Slot 세팅
			UINewLobby_Char_SlotHelper pCharSlot = go.GetComponent<UINewLobby_Char_SlotHelper>();
			if (pCharSlot)
				SetCharInfo(IEnum.Current.Key, pCharSlot);
		}
		
		// A single layout request covers all the slots parented above.
		m_grid.repositionNow = true;
	}
	
	/// <summary>
	/// Adds a drag-contents component when the prefab lacks one and points it at this grid's
	/// draggable panel, so dragging on a slot scrolls the panel.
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
	/// Character Slot의 Character 정보 셋팅
	/// </summary>
	private void SetCharInfo(string charKey, UINewLobby_Char_SlotHelper charSlotHelper)
	{
		string strIndex	= string.Empty;
		if (charKey != null)
			strIndex	= charKey;
		else
			strIndex	= "char_tommy";
		
		Asset_Character chardt = AssetTable.Instance.m_charTable;
		if(chardt == null) {
			return;
		}
		
		// When the key has no table row, the error is logged and the slot keeps its prefab
		// defaults.
		Asset_CharacterData tableCharData = chardt.GetAssetData(strIndex);
		if(tableCharData == null) {
			Debug.LogError(string.Format("[Error] Character {0} 정보가 테이블에 없음.", strIndex));
			return;
		}
		
		charSlotHelper.SetCharInfo(tableCharData);
	}
	
	/// <summary>
	/// Marks only the slot whose key equals charTid. Each other slot is unmarked, and its price
	/// buttons are reset if the user does not own that character. A slot without a helper ends the
	/// pass.
	/// </summary>
	public void SelectCharSlot(string charTid)
	{
		var IEnum	= m_charSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_charSlotDic.Count; i < iCount; ++i)
		{
			// Character Slot 세팅
			IEnum.MoveNext();
			UINewLobby_Char_SlotHelper pCharSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Char_SlotHelper>();
			if (pCharSlot == null)
				return;
			if (IEnum.Current.Key != charTid)
			{
				if (NetManager.Instance.UserData.GetCharData(IEnum.Current.Key) == null)
					pCharSlot.ResetPriceButton();
				pCharSlot.m_selectObj.SetActive(false);
			}
			else
				pCharSlot.m_selectObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// For each character the user owns, the slot recomputes its main-character icons and buttons
	/// through CheckNetMainChar.
	/// </summary>
	public void SelectedSlot(string selectedTid)
	{
		Shared.CUserData pUserData	= NetManager.Instance.UserData;
		if (pUserData == null)
			return;
		
		var IEnum	= m_charSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_charSlotDic.Count; i < iCount; ++i)
		{
			// Character Slot 세팅
			IEnum.MoveNext();
			UINewLobby_Char_SlotHelper pCharSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Char_SlotHelper>();
			if (pCharSlot == null)
				return;
			if (pUserData.GetCharData(IEnum.Current.Key) != null)
				pCharSlot.CheckNetMainChar();
		}
	}
	
	/// <summary>
	/// Returns every slot except the one whose tid equals strCharTid to its default button state.
	/// </summary>
	public void RefreshCharButton(string strCharTid)
	{
		var IEnum	= m_charSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_charSlotDic.Count; i < iCount; ++i)
		{
			// Character Slot 세팅
			IEnum.MoveNext();
			
			UINewLobby_Char_SlotHelper pCharSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Char_SlotHelper>();
			if (pCharSlot == null)
				return;
			if (pCharSlot.GetCharTid() == strCharTid)
				continue;
			
			pCharSlot.ResetButtonstate();
		}
	}
	
	/// <summary>
	/// Re-reads each slot's table row by its stored tid and reapplies it. A missing row or helper
	/// stops the pass for the remaining slots.
	/// </summary>
	public void RefreshCharData()
	{
		Asset_Character chardt = AssetTable.Instance.m_charTable;
		if(chardt == null) {
			return;
		}
		
		Asset_CharacterData tableCharData			= null;
		var IEnum	= m_charSlotDic.GetEnumerator();
		for(int i = 0, iCount = m_charSlotDic.Count; i < iCount; ++i)
		{
			// Character Slot 세팅
			IEnum.MoveNext();
			
			UINewLobby_Char_SlotHelper pCharSlot	= IEnum.Current.Value.GetComponent<UINewLobby_Char_SlotHelper>();
			if (pCharSlot == null)
				return;
			
			tableCharData		= chardt.GetAssetData(pCharSlot.GetCharTid());
			if(tableCharData == null) {
				return;
			}
			
			pCharSlot.SetCharInfo(tableCharData);
		}
	}
}
