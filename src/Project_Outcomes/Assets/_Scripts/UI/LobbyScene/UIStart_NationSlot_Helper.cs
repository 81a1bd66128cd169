/*
 * One nation entry: SetData binds a nation id and shows its localized name and icon,
 * SetCheckBoxRoot joins the grid's radio group with events sent here, and OnCheck forwards checks
 * and also unchecks, which clear the selector's choice.
 */
using UnityEngine;

public class UIStart_NationSlot_Helper : MonoBehaviour
{
	public UIStart_NationSelect_Helper	m_helper;
	
	public UILabel		m_labelName;
	public UISprite		m_spriteIcon;
	public UICheckbox	m_checkBox;
	private int			m_tid;
	
	public void SetData(UIStart_NationSelect_Helper helper, int tid)
	{
		m_helper = helper;
		m_tid = tid;
		
		Asset_NationData iconData = AssetTable.Instance.m_nationTable.GetNationData(m_tid);
		if( iconData == null ) {
			return;
		}
		
		LocalizeManager.Instance.SetLabel(m_labelName, iconData.m_nameTId);
		if(m_spriteIcon != null) {
			m_spriteIcon.spriteName = iconData.m_iconName;
		}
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
		if(m_helper == null) {
			return;
		}
		
		m_helper.SetCheckNation(check, m_tid);
	}
}
