/*
 * Downloads a patch list, records each listed asset bundle by type, then downloads those bundles
 * and serves objects from them. Start must finish first, because it builds m_BundleList and
 * m_RootPath, which LoadData, LoadAssetBundle, GetObject and both Release overloads read. Start
 * also sets m_bPatch when any listed file is new or has a changed version. LoadData then fetches
 * each file of a type, saves its version, and may unload it at once. GetObject reads loaded
 * bundles only after the pre-start scene has loaded, and reads project asset paths before that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PatchManager : Singleton<PatchManager>
{
    public enum BundleType
    {
        Tables,
        Texture,
        Dialog,
        Bots,
        Gears,
        Characters,
        /// <summary>
        /// Used only for the progress label's total: MAX - 1 gives 5.
        /// </summary>
        MAX
    }

    /// <summary>
    /// One downloadable bundle file as described by the patch list.
    /// </summary>
    public class BundleInfo
    {
        /// <summary>
        /// The root "date" attribute, shared by every bundle and used as a folder in its download
        /// URL.
        /// </summary>
        public string Date;

        public string FileName;

        public int Version;

        public int TextID;

        /// <summary>
        /// Taken from the group node, so every file of one type shares it; flagged bundles are
        /// unloaded after LoadData and by Release.
        /// </summary>
        public bool Unload;

        /// <summary>
        /// The loaded bundle; null until loaded, and null again once unloaded.
        /// </summary>
        public AssetBundle CacheData;
    }

    /// <summary>
    /// Becomes true when any listed file is unseen or has a changed version; nothing here resets
    /// it.
    /// </summary>
    public bool m_bPatch;

    /// <summary>
    /// Set at the end of Start only when m_bPatch is true; LoadData(Characters) measures the patch
    /// time from it.
    /// </summary>
    private DateTime m_PatchDate;

    private string m_RootPath;

    /// <summary>
    /// Each type's list keeps the order of the patch list; a type that repeats there makes
    /// Dictionary.Add throw.
    /// </summary>
    private Dictionary<PatchManager.BundleType, List<PatchManager.BundleInfo>> m_BundleList = new Dictionary<PatchManager.BundleType, List<PatchManager.BundleInfo>>();

    public IEnumerator Start()
    {
        this.m_RootPath = string.Format("http://patch.cdn.example/game/patch/{0}/aos", GameConfig.Instance.m_cdnDir);
        WWW www;
        while (true)
        {
            // The timestamp query makes each attempt's URL different, so a cached copy of the list
            // is not returned.
            www = new WWW(string.Format("{0}/patchlist.unity3d?{1}", this.m_RootPath, DateTime.Now.ToString("yyyyMMddHHmmss")).ToLower());
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                break;
            }
            UIModalControl.Instance.MessageOK("Notice", LocalizeManager.Instance.GetText(17036, false), null, string.Empty, true, true, false);
            Debug.LogError(string.Format("PatchManager.Start() : Error Message ({0})", www.error));
            // Waits until the player closes the notice, then the outer loop tries again, with no
            // limit on attempts.
            while (UIModalControl.Instance.IsActive)
            {
                yield return null;
            }
        }
        var _PatchText = www.assetBundle.mainAsset as TextAsset;
        var _Doc = RyXmlTools.loadXml(_PatchText);
        if (_Doc == null)
        {
            yield break;
        }
        var _RootNode = _Doc["Patch"];
        var _Date = _RootNode.Attributes["date"].Value;
        var _Version = int.Parse(_RootNode.Attributes["version"].Value);
        // A changed overall version clears Unity's whole bundle cache; on a first run, with no key
        // stored, nothing is cleared.
        if (PlayerPrefs.HasKey("version") && _Version != PlayerPrefs.GetInt("version"))
        {
            Caching.CleanCache();
        }
        CommonUtility.SaveCache<int>("version", _Version);
        // Each child of the root is one bundle type with "type" and "unload" attributes; its
        // children are the files.
        for (int i = 0; i < _RootNode.ChildNodes.Count; i++)
        {
            var _BundleNode = _RootNode.ChildNodes[i];
            var _BundleList = new List<BundleInfo>();
            for (int j = 0; j < _BundleNode.ChildNodes.Count; j++)
            {
                var _InfoNode = _BundleNode.ChildNodes[j];
                var _BundleInfo = new BundleInfo();
                _BundleInfo.Date = _Date;
                _BundleInfo.FileName = _InfoNode.Attributes["name"].Value;
                _BundleInfo.Version = int.Parse(_InfoNode.Attributes["version"].Value);
                _BundleInfo.TextID = int.Parse(_InfoNode.Attributes["tid"].Value);
                _BundleInfo.Unload = bool.Parse(_BundleNode.Attributes["unload"].Value);
                // Runs before the file is added, so m_bPatch reflects every file by the end of the
                // loop.
                this._CheckBundle(_BundleInfo);
                _BundleList.Add(_BundleInfo);
            }
            this.m_BundleList.Add((BundleType)(int.Parse(_BundleNode.Attributes["type"].Value)), _BundleList);
        }
        // The patch list bundle is released once parsed; only the BundleInfo data is kept.
        www.assetBundle.Unload(true);
        www.Dispose();
        www = null;
        if (this.m_bPatch)
        {
            this.m_PatchDate = DateTime.Now;
        }
    }

    /// <summary>
    /// Unloads every cached bundle flagged Unload, across all types; unflagged bundles stay loaded.
    /// </summary>
    public void Release()
    {
        Dictionary<BundleType, List<BundleInfo>>.Enumerator _Enumerator = this.m_BundleList.GetEnumerator();
        for (int i = 0; i < this.m_BundleList.Count; i++)
        {
            _Enumerator.MoveNext();
            var _BundleList = _Enumerator.Current.Value;
            for (int j = 0; j < _BundleList.Count; j++)
            { 
                if (_BundleList[j].Unload)
                {
                    if (_BundleList[j].CacheData != null)
                    {
                        _BundleList[j].CacheData.Unload(true);
                        _BundleList[j].CacheData = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as Release() for one type; the dictionary indexer throws if that type was never listed.
    /// </summary>
    public void Release(BundleType _Type)
    {
        var _BundleList = this.m_BundleList[_Type];
        for (int i = 0; i < _BundleList.Count; i++)
        {
            if (_BundleList[i].Unload && _BundleList[i].CacheData != null)
            {
                _BundleList[i].CacheData.Unload(true);
                _BundleList[i].CacheData = null;
            }
        }
    }

    /// <summary>
    /// Compares the listed version with the one stored under the file name after an earlier load.
    /// </summary>
    private void _CheckBundle(BundleInfo _Bundle)
    {
        int num = 0;
        if (PlayerPrefs.HasKey(_Bundle.FileName))
        {
            num = PlayerPrefs.GetInt(_Bundle.FileName);
            if (_Bundle.Version != num)
            {
                this.m_bPatch = true;
            }
        }
        else
        {
            this.m_bPatch = true;
        }
    }

    /// <summary>
    /// Downloads or loads from cache every file of one type in list order, updating the start
    /// screen's label and slider.
    /// </summary>
    public IEnumerator LoadData(BundleType _Type)
    {
        if (!this.m_BundleList.ContainsKey(_Type))
        {
            yield break;
        }
        var _BundleList = this.m_BundleList[_Type];
        // LoadFromCacheOrDownload is used below, so this waits until the cache system is ready.
        while (!Caching.ready)
        {
            yield return null;
        }
        int _Index = 0;
        while (_Index < _BundleList.Count)
        {
            var _BundleInfo = _BundleList[_Index];
            LocalizeManager.Instance.SetLabel(UIStartManager.Instance.m_LabelProgressText, _BundleInfo.TextID);
            WWW www = null;
            var _URL = string.Format("{0}/{1}/{2}.unity3d", this.m_RootPath, _BundleInfo.Date, _BundleInfo.FileName);
            bool _Retry = true;
            // On an error the player sees a notice, and after closing it the same file is
            // requested again.
            while (_Retry)
            {
                _Retry = false;
                www = WWW.LoadFromCacheOrDownload(_URL.ToLower(), _BundleInfo.Version);
                while (!www.isDone || !string.IsNullOrEmpty(www.error))
                {
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        UIModalControl.Instance.MessageOK("Notice", LocalizeManager.Instance.GetText(17036, false), null, string.Empty, true, true, false);
                        Debug.LogError(string.Format("PatchManager.LoadData({0}) : URL ({1}) Error Message ({2})", _Type.ToString(), _URL, www.error));
                        while (UIModalControl.Instance.IsActive)
                        {
                            yield return null;
                        }
                        _Retry = true;
                        break;
                    }
                    // Each file fills an equal share of the slider: with 2 files, index 1 and
                    // progress 0.5, the value is 0.5 + 0.25 = 0.75.
                    UIStartManager.Instance.m_ProgressSlider.sliderValue = ((float)_Index / (float)_BundleList.Count) + (www.progress / (float)_BundleList.Count);
                    yield return null;
                }
            }
            UIStartManager.Instance.m_ProgressSlider.sliderValue = 1.0f;
            if (www.assetBundle != null)
            {
                _BundleInfo.CacheData = www.assetBundle;
            }
            // Flagged bundles are released right after loading, so GetObject finds them null until
            // LoadAssetBundle loads them again.
            if (_BundleInfo.Unload && _BundleInfo.CacheData != null)
            {
                _BundleInfo.CacheData.Unload(true);
                _BundleInfo.CacheData = null;
            }
            www.Dispose();
            www = null;
            // Saves the version under the file name, the key _CheckBundle looks up on the next
            // start.
            CommonUtility.SaveCache<int>(_BundleInfo.FileName, _BundleInfo.Version);
            _Index++;
        }
        // Shows which step of the load sequence finished, e.g. Gears gives "4/5" and Characters
        // "5/5".
        UIStartManager.Instance.m_LabelProgressPercent.text = string.Format("{0}/{1}", (int)_Type, (int)BundleType.MAX - 1);
        // Characters is the last type, so the patch log is sent once, and only when a patch was
        // needed.
        if (this.m_bPatch && _Type == BundleType.Characters)
        {
            var _Elapsed = DateTime.Now - this.m_PatchDate;
            UserInfo user = AccountManager.Instance.User;
            PluginManager instance = PluginManager.Instance;
            Dictionary<string, object> jsonLogData = instance.JsonLogData;
            jsonLogData.Clear();
            jsonLogData.Add("Now", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss:ff"));
            jsonLogData.Add("LanguageCD", LocalizeManager.Instance.GetCurrentSystemLanguage().ToString());
            jsonLogData.Add("OS", (Application.platform == RuntimePlatform.Android) ? 1 : 0);
            // Sends the stored count plus one; the count itself is not changed here.
            jsonLogData.Add("PatchCount", PlayerPrefs.GetInt("patchCount", 0) + 1);
            jsonLogData.Add("PatchTime", (int)_Elapsed.TotalSeconds);
            PluginManager.Instance.SendGameLog(1, 7, user.userKey, MiniJSON.Json.Serialize(jsonLogData));
        }
    }

    /// <summary>
    /// Loads one bundle on demand, such as one that LoadData unloaded; a type with several files is
    /// matched by exact file name.
    /// </summary>
    public IEnumerator LoadAssetBundle(PatchManager.BundleType _Type, string _Name = "")
    {
        if (!this.m_BundleList.ContainsKey(_Type))
        {
            yield break;
        }
        PatchManager.BundleInfo _BundleInfo = null;
        var _List = this.m_BundleList[_Type];
        if (_List.Count > 1)
        {
            if (!_List.Exists((PatchManager.BundleInfo e) => e.FileName == _Name))
            {
                yield break;
            }
            _BundleInfo = _List.Find((PatchManager.BundleInfo e) => e.FileName == _Name);
        }
        else
        {
            // A type with one file ignores _Name; an empty list would throw here.
            _BundleInfo = _List[0];
        }
        // A bundle that is already loaded is not requested again.
        if (_BundleInfo.CacheData != null)
        {
            yield break;
        }
        string _URL = string.Format("{0}/{1}/{2}.unity3d", this.m_RootPath, _BundleInfo.Date, _BundleInfo.FileName);
        WWW www = WWW.LoadFromCacheOrDownload(_URL.ToLower(), _BundleInfo.Version);
        yield return www;
        _BundleInfo.CacheData = www.assetBundle;
    }

    /// <summary>
    /// Returns the named asset as T, or null when the type, file or asset is not found.
    /// </summary>
    public T GetObject<T>(PatchManager.BundleType _eType, string _Name) where T : UnityEngine.Object
    {
        UnityEngine.Object obj = null;
        if (GameState.IsPreStartSceneLoaded)
        {
            if (!this.m_BundleList.ContainsKey(_eType))
            {
                return null;
            }
            List<BundleInfo> list = this.m_BundleList[_eType];
            // With several files, each file is one asset: the lowercased name picks the file and
            // its main asset is returned.
            if (list.Count > 1)
            {
                PatchManager.BundleInfo bundleInfo = list.Find((PatchManager.BundleInfo e) => e.FileName == _Name.ToLower());
                if (bundleInfo != null)
                {
                    obj = bundleInfo.CacheData.mainAsset;
                }
            }
            else
            {
                // With one file, the lowercased name is loaded from inside it; the bundle must
                // already be loaded.
                obj = list[0].CacheData.Load(_Name.ToLower());
            }
            if (obj == null)
            {
                return null;
            }
        }
        else
        {
            // Before the pre-start scene, assets come from project paths by type, e.g. Tables and
            // "item" give "Assets/YE/Patch/Tables/item.xml".
            switch (_eType)
            {
                case BundleType.Tables:
                    obj = Resources.LoadAssetAtPath(string.Format("Assets/YE/Patch/{0}/{1}.xml", _eType.ToString(), _Name), typeof(T));
                    break;
                case BundleType.Texture:
                    obj = Resources.LoadAssetAtPath(string.Format("Assets/YE/Patch/{0}/{1}.png", _eType.ToString(), _Name), typeof(T));
                    break;
                default:
                    obj = Resources.LoadAssetAtPath(string.Format("Assets/YE/Patch/{0}/{1}.prefab", _eType.ToString(), _Name), typeof(T));
                    break;
            }
        }
        // An asset of another type yields null through the as cast.
        return obj as T;
    }
}
