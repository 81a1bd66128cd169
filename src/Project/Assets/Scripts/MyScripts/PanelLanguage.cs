using UnityEngine;

// 언어 설정창
[System.Serializable]
public class PanelLanguage : MonoBehaviour
{
	/// <summary>
	/// Applies the language of the clicked LanguageButton; only a real change reports the code
	/// through NetManager and marks the button selected.
	/// </summary>
	public void SelectLanguage(GameObject go)
	{
		LanguageButton _Item = go.GetComponent<LanguageButton>();
		if (_Item == null) return;

		LocalizeManager _Localize = LocalizeManager.Instance;
		if (_Localize.Localize(_Item.Language)) {
			NetManager.Instance.C2P_ReportLanguageCode(_Item.Language.ToString());
			_Item.Select();
		}
	}
}
