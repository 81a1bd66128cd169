using UnityEngine;

/// <summary>
/// 시작 씬의 약관 동의 창 (한국 첫 설치 때만 띄운다)
///  이용약관 / 개인정보 취급방침에 모두 동의하면 넘어간다 (GetSkip)
/// </summary>
public class Clause_Controller : MonoBehaviour
{
	private const string KEY_INSTALL = "Install";

	public UICheckbox	m_CheckboxService;		// 이용약관 동의
	public UICheckbox	m_CheckboxPrivacy;		// 개인정보 취급방침 동의

	private bool		m_bSkip = false;

	public bool GetSkip()
	{
		return m_bSkip;
	}

	/// <summary>
	/// 동의 버튼
	/// </summary>
	public void OnButtonAgree()
	{
		if (m_CheckboxService != null && !m_CheckboxService.isChecked)
		{
			return;
		}
		if (m_CheckboxPrivacy != null && !m_CheckboxPrivacy.isChecked)
		{
			return;
		}

		CommonUtility.SaveCache<int>(KEY_INSTALL, 1);
		m_bSkip = true;

		PanelManager.GetInstance().Active(PanelManager.PanelType.Start_Clause, false);
	}
}
