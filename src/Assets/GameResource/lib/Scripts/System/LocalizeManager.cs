/*
 * Applies the current language to NGUI labels and holds the per-language tables. ChangeLanguage
 * gets its font, text by ID, letter case and size ratio from LocalizeManager when it is enabled or
 * when OnLocalize is called, and it can shift a parent to make up for the change in width.
 * CLanguage holds one language's settings and loads an XML text table into a map from tid to
 * DescText. LanguageButton moves a shared selection marker under itself when its language is the
 * current one.
 */
using UnityEngine;

using System.Xml;
using PathologicalGames;
using System.Collections.Generic;

public class ChangeLanguage : MonoBehaviour
{
	/// <summary>
	/// A value of -1 keeps the label's own text and changes only its font, case and scale.
	/// </summary>
	public int ID = -1;
	
	public enum LetterType
	{
		eDefault,			// 変更しない
		eUpperCase,			// 大文字に
		eLowerCase,			// 小文字に
	}
	
	/// <summary>
	/// Holds the base scale, so SetScale multiplies from this value and repeated calls do not
	/// compound.
	/// </summary>
	Vector3 m_Scale;
	
	public LetterType m_letterType;


#region Cache

	private Transform m_transform;			// キャッシュ用

	public Transform cachedTransform { get { if(m_transform == null) m_transform = this.transform; return m_transform; } }
#endregion
	
	/// <summary>
	/// Awake captures this width and the parent position from the label's initial text, and
	/// _Reposition measures against them.
	/// </summary>
	private float m_StandardLength;
	
	private Vector3 m_StandardPos;
	
	public Transform m_ParentTransform;
	

	void Awake()
	{
		if(m_ParentTransform != null)
		{		
			m_StandardLength  = _GetPixel_Width();
			m_StandardPos = m_ParentTransform.localPosition;
		}
		
		m_Scale = cachedTransform.localScale;
	}
	

	void OnEnable()
	{
		OnLocalize();
		
		if(m_ParentTransform != null)
		{
			_Reposition();
		}
	}
	
	// 言語が変わった時に呼ぶ
	public void OnLocalize()
	{
		// 表示されていない場合はULabelがないことがあるので、強制処理終了する
		if (!gameObject.activeInHierarchy) {
			return;
		}

		UILabel tmpLabel = GetComponent<UIWidget>() as UILabel;
		if (tmpLabel == null) return;
		
		LocalizeManager tmp_localize = LocalizeManager.Instance;
		tmpLabel.font				 = tmp_localize.GetFont();
		
		if (ID == -1)
		{
			// The text is assigned to itself, so only the font set above changes.
			tmpLabel.text			 = tmpLabel.text;
		}
		else
		{
			tmpLabel.text			 = tmp_localize.GetText(ID);	
		}
		
		ChangeLetter(tmpLabel);
		
		SetScale(tmp_localize);
		
	}

	private void _Reposition()
	{
		float tmp_width = this._GetPixel_Width();
		
		// Example: a standard width of 200 and a new width of 160 give a delta of 20, so the
		// parent moves 20 toward +x.
		float tmp_DeltaWidth = (m_StandardLength - tmp_width) / 2;
		
		Vector3 tmp_Pos = m_StandardPos;
		
		tmp_Pos.x += tmp_DeltaWidth;
		
		m_ParentTransform.localPosition = tmp_Pos;
	}
	
	// 拡大率の変更
	private void SetScale(LocalizeManager Localize)
	{
		// A zero scale is treated as not captured yet and is read again here.
		if(m_Scale == Vector3.zero)
		{
			m_Scale = cachedTransform.localScale;
		}
		
		cachedTransform.localScale = m_Scale * Localize.GetSizeRatio();
	}
	
	// 大文字・小文字の変更
	private void ChangeLetter(UILabel label)
	{
		// アルファベット以外を使う国は大文字にしない
		if (m_letterType == LetterType.eDefault)	return;

		// Japanese, Chinese and Korean return here and keep their case.
		switch (LocalizeManager.Instance.GetCurrentSystemLanguage()) {
		case SystemLanguage.Japanese:
		case SystemLanguage.Chinese: 
		case SystemLanguage.Korean:
			return;
		}
		
		switch (m_letterType)
		{
			// 大文字に
		case LetterType.eUpperCase:
			label.text = label.text.ToUpper(); 
			break;
			// 小文字に
		case LetterType.eLowerCase:
			label.text = label.text.ToLower(); 
			break;
		}
	}

	private float _GetPixel_Width()
	{
		UILabel tmpLabel = GetComponent<UIWidget>() as UILabel;
		if (tmpLabel == null) return 0.0f;

		int tmpLine = tmpLabel.lineWidth;
		// The lineWidth is set to 0 for a moment so relativeSize gives the width without wrapping,
		// then the original value is restored.
		tmpLabel.lineWidth = 0;
		float tmpWidth = tmpLabel.transform.localScale.x * tmpLabel.relativeSize.x;
		tmpLabel.lineWidth = tmpLine;

		return (tmpWidth);
	}
}

[System.Serializable]
public class CLanguage
{
	public SystemLanguage	m_Language;
	
	public TextAsset		m_SystemTable;

	public string 			m_TableFileName;

	public UIFont			m_Font;
	
	public float			m_SizeRatio = 1.0f;

	
	private Dictionary<int, DescText>	m_TextList = new Dictionary<int, DescText>();
	

	public void LoadTable(bool _SystemTable)
	{
		XmlDocument	XmlDoc = null;
		
		if(_SystemTable)
		{
			XmlDoc = RyXmlTools.loadXml(m_SystemTable);
		}
		else
		{
			// Other tables are read from the patch bundle by file name, and only system tables
			// come from the assigned TextAsset.
			XmlDoc = RyXmlTools.loadXml(Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, m_TableFileName));
		}
		
		// A null document leaves the existing table unchanged.
		if(XmlDoc == null) return;
		
		_ReadXML(XmlDoc);
	}
	
	private void _ReadXML(XmlDocument xmlDoc)
	{
		// The root element must be TextList.
		XmlNode TextListNode = xmlDoc["TextList"];
		
		for(int i = 0, c = TextListNode.ChildNodes.Count; i < c; i++)
		{
			_GetAttribute(TextListNode.ChildNodes[i]);
		}
	}
	
	/// <summary>
	/// Walks the nodes recursively and reads only leaf nodes as entries. Each entry needs an
	/// integer tid and a text attribute, while text2 and simple_text are optional and keep
	/// DescText's defaults when missing.
	/// </summary>
	private void _GetAttribute(XmlNode node)
	{
		// 子があれば
		if(node.HasChildNodes == true)
		{
			// 子ノードを探る
			for(int i = 0, c = node.ChildNodes.Count; i < c; i++)
			{
				_GetAttribute(node.ChildNodes[i]);
			}
		}
		else
		{
			int	Cache = int.Parse(node.Attributes["tid"].Value);
			
			// データをキャッシュ化
			DescText	PosCache;

			PosCache = new DescText();
			
			{
				PosCache.m_text				= node.Attributes["text"].Value;
				
				if(node.Attributes["text2"] != null)
				{
					PosCache.m_text2		= node.Attributes["text2"].Value;
				}
				
				if(node.Attributes["simple_text"] != null)
				{
					PosCache.m_text_simple	= node.Attributes["simple_text"].Value;
				}
				
				
				// Dictionary.Add throws on a duplicate tid, which includes loading the same table
				// twice into one instance.
				m_TextList.Add(Cache, PosCache);
			}

		}
	}
	
	//! 文字列の取得
	public string GetText(int nID, bool bSimple = false)
	{
		// An unknown ID gives an empty string.
		if (!m_TextList.ContainsKey(nID))
		{
			return (string.Empty);
		}
		
		// 略式かどうかで返り値を変える
		if (bSimple)
		{
			// Returns whatever simple_text set, without falling back to m_text.
			return m_TextList[nID].m_text_simple;
		}
		
		// 無ければデフォルトのテキストを返す
		return m_TextList[nID].m_text;
	}
	
	//! 文字列の取得
	public string GetText2(int nID)
	{
		if (!m_TextList.ContainsKey(nID))
		{
			return (string.Empty);
		}

		return m_TextList[nID].m_text2;
	}
}


public class LanguageButton : MonoBehaviour
{
	public Transform m_Select;
	
	public SystemLanguage Language;
	
	void Start()
	{
		LocalizeManager tmpLocalize = LocalizeManager.Instance;
		
		if(tmpLocalize.GetCurrentSystemLanguage() != Language) return;
		
		Select();
	}
	
	public void Select()
	{
		// The marker is reparented and its local transform reset so it sits at this button's
		// origin. The last button to call Select holds it.
		m_Select.parent = this.gameObject.transform;
		
		m_Select.localPosition = Vector3.zero;
		
		m_Select.localRotation = Quaternion.identity;
		
		m_Select.localScale	   = Vector3.one;
	}
}
