/*
 * Holds every configured CLanguage and the one in use, and serves text, font and size ratio from
 * it. Awake loads the tables and then picks the start language, the saved option if present, else
 * the system language, else English. Localize switches language, saves the choice and broadcasts
 * OnLocalize so labels refresh; SetLabel ties a UILabel to a text ID through a ChangeLanguage
 * component.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizeManager : MonoBehaviour
{
    private static LocalizeManager m_instance;
    /// <summary>
    /// Found lazily in the scene and cached; OnDestroy clears the cache so the next access searches
    /// again.
    /// </summary>
    public static LocalizeManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(LocalizeManager)) as LocalizeManager;
            }
            return m_instance;
        }
    }

    public CLanguage[] LanguageList;

    private CLanguage m_CurrentLanguage;
    /// <summary>
    /// Keyed by each CLanguage's m_Language, filled by LoadTable.
    /// </summary>
    private Dictionary<SystemLanguage, CLanguage> m_LanguageList = new Dictionary<SystemLanguage, CLanguage>();

    private void OnDestroy()
    {
        m_instance = null;
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Tables must be loaded before _SetLanguage, which looks the language up in
        // m_LanguageList.
        LoadTable(true);
        _SetLanguage();
    }

    public void LoadTable(bool _SystemTable = false)
    {
        CLanguage _Language = null;
        // Every entry reloads its table on each call, but only the first entry per language is
        // kept in the map, so later duplicates are ignored for lookups.
        for (int i = 0, max = LanguageList.Length; i < max; i++)
        {
            _Language = LanguageList[i];
            _Language.LoadTable(_SystemTable);
            if (!m_LanguageList.ContainsKey(_Language.m_Language))
                m_LanguageList.Add(_Language.m_Language, _Language);
        }
    }

    private void _SetLanguage()
    {
        SystemLanguage _eDefaultLanguage = Application.systemLanguage;
        string _Key = Asset_Common.Option.eLanguage.ToString();
        if (PlayerPrefs.HasKey(_Key))
        {
            _eDefaultLanguage = (SystemLanguage)PlayerPrefs.GetInt(_Key);
        }

        // English must be in LanguageList, since an unknown saved or system language falls back to
        // it and the indexer below requires the key.
        if (!m_LanguageList.ContainsKey(_eDefaultLanguage))
        {
            _eDefaultLanguage = SystemLanguage.English;
        }

        m_CurrentLanguage = m_LanguageList[_eDefaultLanguage];
    }

    public bool Localize(SystemLanguage _eLanguage)
    {
        // Did you select the same language?
        if (m_CurrentLanguage.m_Language == _eLanguage)
        {
            return false; // No Changes language.
        }

        if (m_LanguageList.ContainsKey(_eLanguage))
        {
            m_CurrentLanguage = m_LanguageList[_eLanguage];
            // The saved value is the same key _SetLanguage reads at the next start.
            CommonUtility.SaveCache<int>(Asset_Common.Option.eLanguage.ToString(), (int)_eLanguage);
            UIRoot.Broadcast("OnLocalize");
            UINoticeManager.Instance.Reset();

            // Plugin
            PluginManager.Instance.SetLanguage(_eLanguage);

            return true; // OK Changes language.
        }

        // Languages missing from the map leave the current one unchanged.
        return false; // No Changes language.
    }

    public string GetText(int nID, bool simple = false)
    {
        // Before a language is set, text lookups yield an empty string instead of failing.
        if (m_CurrentLanguage == null)
        {
            return string.Empty;
        }

        return m_CurrentLanguage.GetText(nID, simple);
    }

    public string GetText2(int nID)
    {
        if (m_CurrentLanguage == null)
        {
            return string.Empty;
        }

        return m_CurrentLanguage.GetText2(nID);
    }

    public UIFont GetFont()
    {
        return m_CurrentLanguage.m_Font;
    }

    public float GetSizeRatio()
    {
        if (m_CurrentLanguage == null)
        {
            // A ratio of 0 means no language has been set yet.
            return 0.0f;
        }

        return m_CurrentLanguage.m_SizeRatio;
    }

    public void SetLabel(UILabel _Label, int _ID = -1)
    {
        if (_Label == null)
            return;

        // The ChangeLanguage component is added only once per label and reused on later calls.
        ChangeLanguage _com = _Label.gameObject.GetComponent<ChangeLanguage>();
        if (_com == null)
            _com = _Label.gameObject.AddComponent<ChangeLanguage>();

        _com.ID = _ID;
        // Refreshing right away shows the new text without waiting for the next OnLocalize
        // broadcast.
        _com.OnLocalize();
    }

    public SystemLanguage GetCurrentSystemLanguage()
    {
        if (m_CurrentLanguage == null)
        {
            // English is reported while no language is set, matching the startup fallback.
            return SystemLanguage.English;
        }

        return m_CurrentLanguage.m_Language;
    }
}
