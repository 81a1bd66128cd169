/*
 * Fills a character detail view from the character asset table. SetDataDetail looks up the entry
 * by ID, sets and scales the portrait, writes the localized name and description, and fades the
 * panel in. The open and close methods fade the panel alpha to 1 or 0 over 0.1 seconds.
 */
using UnityEngine;

public class UILevelup_CharacterHelper : MonoBehaviour {
	public UILabel m_textName;			// 名前
	public UISprite m_imgCharacter;		// メイン写真

	/// <summary>
	/// Indexed by the character's slot cast to int, so it needs an entry for every slot value used.
	/// </summary>
	public float[] m_CharacterRatio;	// 立ち絵倍率

	public UIPanel m_detailContentPanel;// 詳細パネル
	public UILabel m_textDetail;		// 詳細の文言

	/// <summary>
	/// 詳細パネルを開く
	/// </summary>
	public void OpenPanelDetail(){
		if (m_detailContentPanel != null) {
			TweenAlpha.Begin(m_detailContentPanel.gameObject, 0.1f, 1.0f );
		}
	}

	/// <summary>
	/// 詳細パネルを閉じる
	/// </summary>
	public void ClosePanelDetail(){
		if (m_detailContentPanel != null) {
			TweenAlpha.Begin(m_detailContentPanel.gameObject, 0.1f, 0.0f );
		}
	}

	//! キャラクター詳細を設定する
	public void SetDataDetail( string strTid )
	{

		// キャラクターアセットデータの取得
		Asset_Character assetChar = AssetTable.Instance.m_charTable;
		if (assetChar == null)
			return;
		// A missing table or entry returns early and leaves the current content unchanged.
		Asset_CharacterData charData = assetChar.GetAssetData( strTid );
		if (charData == null) {
			return;
		}

		if (m_imgCharacter != null) {
			m_imgCharacter.spriteName = charData.m_mainIconName;
			m_imgCharacter.MakePixelPerfect();
			// The ratio multiplies the current scale; a ratio of 1.5 on a scale of 1 gives 1.5.
			m_imgCharacter.transform.localScale *= m_CharacterRatio[(int)charData.m_slot];
		}

		LocalizeManager localize = LocalizeManager.Instance;
		if (m_textName != null) {
			localize.SetLabel (m_textName, charData.m_nameTid);
		}

		OpenPanelDetail ();

		if (m_textDetail != null) {
			localize.SetLabel (m_textDetail, charData.m_textTID);
		}

	}




}
