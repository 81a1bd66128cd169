/*
 * Drives a two-level picker in which continent slots are built from the nation table, and choosing
 * a continent fills the nation list for it. Slot helpers call back SetCheckContinent and
 * SetCheckNation, and the chosen ids are kept in m_checkContinentTId and m_checkNationTId. Spawned
 * slots are kept in two lists: nation slots are reused when the continent changes, and all slots
 * are destroyed when this object is disabled. Choosing a nation shows the apply button, which
 * sends the nation id to the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIStart_NationSelect_Helper : MonoBehaviour
{
	public Transform			m_transContinent;
	public UIDraggablePanel		m_dragPanelContinent;
	public UIGrid				m_gridContinent;	
	/// <summary>
	/// Slot count at which dragging is turned on; a smaller count disables the draggable panel.
	/// </summary>
	public int					m_dragCountContinent;
	
	public Transform			m_transNation;
	public UIDraggablePanel		m_dragPanelNation;
	public UIGrid				m_gridNation;		
	public int					m_dragCountNation;
	
	public GameObject			m_buttonApply;
	
	private List<UIStart_ContinentSlot_Helper> m_listContinentHelper = new List<UIStart_ContinentSlot_Helper>();
	private List<UIStart_NationSlot_Helper> m_listNationHelper = new List<UIStart_NationSlot_Helper>();
	
	private bool	m_request;
	private int		m_checkNationTId;
	/// <summary>
	/// Seconds after an apply before ClearRequest shows the button again.
	/// </summary>
	private float	m_requestCheckTime = 1.0f;
	
	/// <summary>
	/// Continent 1 is the slot checked when the continent list is built.
	/// </summary>
	private int		m_checkContinentTId = 1;
	
	public void Open()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_NationSelect, true);
		MakeContinentSlot();
	}
	
	public void Close()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_NationSelect, false);
	}
	
	public void OnEnable()
	{
		// Apply stays hidden until a nation is chosen.
		Asset_Common.SetActivityChildUI( m_buttonApply, false);
	}
	
	public void OnDestroy()
	{
		CancelInvoke();
		StopAllCoroutines();
		
		if(m_listContinentHelper != null) {
			m_listContinentHelper.Clear();
			m_listContinentHelper = null;
		}
		
		if(m_listNationHelper != null) {
			m_listNationHelper.Clear();
			m_listNationHelper = null;
		}
	}
	
	public void OnDisable()
	{
		StopAllCoroutines();
		
		// Slots are unparented before DestroyObject, because Unity destroys objects only at the
		// end of the frame and the grid would otherwise still contain them.
		if(m_listContinentHelper != null) {
			int Count = m_listContinentHelper.Count;
			for(int i = 0; i < Count; ++i) {
				m_listContinentHelper[i].transform.parent = null;
				DestroyObject(m_listContinentHelper[i].gameObject);
			}
			m_listContinentHelper.Clear();
		}

		if(m_listNationHelper != null) {
			int Count = m_listNationHelper.Count;
			for(int i = 0; i < Count; ++i) {
				m_listNationHelper[i].transform.parent = null;
				DestroyObject(m_listNationHelper[i].gameObject);
			}
			m_listNationHelper.Clear();
		}
	}
	
	public void ClearRequest()
	{
		m_request = false;
		CancelInvoke();
		Asset_Common.SetActivityChildUI( m_buttonApply, true);
	}
	
	public void OpenWorldChallenge()
	{
		UILobbyManager uiLobbyManager = UILobbyManager.Instance;
		if(uiLobbyManager.connectWorldChallenge == false) {
			return;
		}
		
		uiLobbyManager.m_StageReadyHelper.OpenPanels();
		PluginManager.Instance.AddOpenDialog(uiLobbyManager.m_StageReadyHelper.m_Selector.gameObject);
	}
	
	// 최초 1회
	public void MakeContinentSlot()
	{
		if(m_transContinent == null || m_dragPanelContinent == null || m_gridContinent == null) {
			return;
		}
		
		AssetTable_Nation table = AssetTable.Instance.m_nationTable;
		if(table == null) {
			return;
		}
		
		Transform trans = null;
		Transform root = m_gridContinent.transform;
		
		Asset_ContinentData data = null;
		int tid = 0;
		int count = 0;
		// Ids are read from 1 upward until the first missing one, e.g. with 1, 2 and 3 present and
		// 4 missing, three slots are made, and a gap ends the list.
		while(true) {
			data = table.GetContinentData( ++tid );
			if(data == null) {
				break;
			}
			
			GameObject go = Instantiate(m_transContinent.gameObject) as GameObject;
			if(go == null) {
				continue;
			}
								
			trans = go.transform;
			trans.parent = root;
			trans.localPosition = Vector3.zero;
			trans.localRotation = Quaternion.identity;
			trans.localScale = Vector3.one;
			
			UIStart_ContinentSlot_Helper helper = go.GetComponent<UIStart_ContinentSlot_Helper>();
			if(helper != null) {
				helper.SetData(this, tid);
				helper.SetCheckBoxRoot(root);
				if( tid == m_checkContinentTId) {
					helper.SetCheck(true);
				}
			}
			
			SetupDragPanelContents(go, m_dragPanelContinent);
			// Any UIPanel copied from the template is removed so the slot is drawn by the
			// draggable panel.
			UIPanel panel = go.GetComponent<UIPanel>();
			if(panel != null) {
				DestroyObject(panel);
			}
			
			m_listContinentHelper.Add(helper);
			count++;
		}
		
		// Restarting by name leaves a single layout pass pending.
		StopCoroutine("UpdateContinentdraggablePanel");
		StartCoroutine("UpdateContinentdraggablePanel", count);
	}
		      
	IEnumerator UpdateContinentdraggablePanel(int listCount)
	{   
		// Waits one frame so the new children exist, then repositions the grid, resets the scroll,
		// and compares the count with the drag threshold: 3 slots with a threshold of 5 leave
		// dragging off.
		yield return null;    
		m_gridContinent.repositionNow = true;   
        if(m_dragPanelContinent == null) {
            yield break;
        }
		m_dragPanelContinent.ResetPosition();	
		
		if( listCount < m_dragCountContinent) {
			m_dragPanelContinent.enabled = false;
		} else {
			m_dragPanelContinent.enabled = true;
		}
	}	
	
	// Continent TId 최초 1회, 대륙 클릭시마다 TId 변경시 
	public void MakeNationSlot()
	{
		if(m_transNation == null || m_dragPanelNation == null || m_gridNation == null) {
			return;
		}
		
		AssetTable_Nation table = AssetTable.Instance.m_nationTable;
		if(table == null) {
			return;
		}
		
		Transform trans = null;
		Transform root = m_gridNation.transform;
		
		Asset_NationData data = null;
		// Nation ids are the continent id times 1000 plus 1, 2, and so on: continent 2 reads 2001,
		// 2002 and onward until one is missing.
		int tid = m_checkContinentTId * 1000;
		int count = -1;
		int itorCount = 0;
		while(true) {
			data = table.GetNationData( ++tid );
			if(data == null) {
				// count indexes the pooled slot for the current id. Once ids run out, leftover
				// slots are hidden one per pass: with 5 old slots and 3 new nations, slots 0 to 2
				// are rebound and slots 3 and 4 are hidden.
				if(m_listNationHelper.Count > ++count) {
					m_listNationHelper[count].gameObject.SetActive(false);
					continue;
				}
				break;
			}
			
			if(m_listNationHelper.Count > ++count) {
				m_listNationHelper[count].gameObject.SetActive(true);
				m_listNationHelper[count].SetData(this, tid);
				m_listNationHelper[count].SetCheck(false);
				itorCount++;
			} else {
				GameObject go = Instantiate(m_transNation.gameObject) as GameObject;
				if(go == null) {
					continue;
				}				
				
				trans = go.transform;
				trans.parent = root;
				trans.localPosition = Vector3.zero;
				trans.localRotation = Quaternion.identity;
				trans.localScale = Vector3.one;
				
				UIStart_NationSlot_Helper helper = go.GetComponent<UIStart_NationSlot_Helper>();
				if(helper != null) {
					helper.SetData(this, tid);
					helper.SetCheckBoxRoot(root);
				}
				
				SetupDragPanelContents(go, m_dragPanelNation);
				UIPanel panel = go.GetComponent<UIPanel>();
				if(panel != null) {
					DestroyObject(panel);
				}
				
				m_listNationHelper.Add(helper);
				itorCount++;
			}
		}
		
		StopCoroutine("UpdateNationdraggablePanel");
		// itorCount holds only the shown slots, so hidden pooled ones do not count toward the drag
		// threshold.
		StartCoroutine("UpdateNationdraggablePanel", itorCount);
	}
		      
	IEnumerator UpdateNationdraggablePanel(int listCount)
	{   
		yield return null;    
		m_gridNation.repositionNow = true;   
        if(m_dragPanelNation == null) {
            yield break;
        }
		m_dragPanelNation.ResetPosition();	
		
		if( listCount < m_dragCountNation) {
			m_dragPanelNation.enabled = false;
		} else {
			m_dragPanelNation.enabled = true;
		}
	}
	
  	/// <summary>
  	/// Makes dragging a slot scroll the given panel, adding UIDragPanelContents when the slot lacks
  	/// one.
  	/// </summary>
  	private void SetupDragPanelContents(GameObject goSlot, UIDraggablePanel dragPanel)
    {
        UIDragPanelContents item = goSlot.GetComponent<UIDragPanelContents>();
        if (item == null)
        {
            item = goSlot.AddComponent<UIDragPanelContents>();
            if (item == null)
                return;
        }

        item.draggablePanel = dragPanel;
    }	
	
	public void SetCheckContinent(int tid)
	{
		m_checkContinentTId = tid;
		// A new continent clears the nation choice and hides apply until a nation is checked
		// again.
		m_checkNationTId = 0;
		MakeNationSlot();
		
		Asset_Common.SetActivityChildUI( m_buttonApply, false);
	}
	
	public void SetCheckNation(bool check, int tid)
	{
		if(check == false) {
			m_checkNationTId = 0;
			Asset_Common.SetActivityChildUI( m_buttonApply, false);
			return;
		}			
		
		// Re-checking the nation already chosen changes nothing.
		if(m_checkNationTId == tid) {
			return;
		}
		
		m_checkNationTId = tid;
		Asset_Common.SetActivityChildUI( m_buttonApply, true);
	}
	
	public void ButtonApply()
	{
		if(m_request == true) {
			return;
		}

		NetManager.Instance.C2P_RequestNation(m_checkNationTId);
		Asset_Common.SetActivityChildUI( m_buttonApply, false);

		// ClearRequest also cancels any other pending Invoke on this object.
		Invoke("ClearRequest", m_requestCheckTime);
	}
}
