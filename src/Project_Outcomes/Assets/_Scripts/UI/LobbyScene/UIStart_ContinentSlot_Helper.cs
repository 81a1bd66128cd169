/*
 * One continent entry in the nation picker: SetData stores the continent id and puts its localized
 * name on both the on and off labels, SetCheckBoxRoot joins the checkbox to a radio group and
 * routes its events here, and a check reports the id to the owning selector.
 */
using UnityEngine;

public class UIStart_ContinentSlot_Helper : MonoBehaviour
{
	public UIStart_NationSelect_Helper	m_helper;

	public UILabel		m_labelNameOn;
	public UILabel		m_labelNameOff;
	public UICheckbox	m_checkBox;
	private int			m_tid;
	
	public void SetData(UIStart_NationSelect_Helper helper, int tid)
	{
		m_helper = helper;
		m_tid = tid;
		
		Asset_ContinentData iconData = AssetTable.Instance.m_nationTable.GetContinentData(m_tid);
		if( iconData == null ) {
			return;
		}
		
		LocalizeManager.Instance.SetLabel(m_labelNameOn, iconData.m_nameTid);
		LocalizeManager.Instance.SetLabel(m_labelNameOff, iconData.m_nameTid);
	}
	
	public void SetCheckBoxRoot(Transform transform)
	{
		if(m_checkBox == null) {
			return;
		}
		
		m_checkBox.eventReceiver = gameObject;
		m_checkBox.radioButtonRoot = transform;
	}
	
	public void SetCheck(bool check)
	{
		if(m_checkBox == null) {
			return;
		}
		
		m_checkBox.isChecked = check;
	}
	
	public void OnCheck(bool check)
	{
		// Unchecks are ignored, so only the newly checked slot notifies the selector.
		if(check == false || m_helper == null) {
			return;
		}
		
		m_helper.SetCheckContinent(m_tid);
	}
}
