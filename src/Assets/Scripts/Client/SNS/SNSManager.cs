/*
 * Keeps one persistent component that signs in to Facebook, downloads and caches user pictures,
 * and posts status updates built from templates. Start sets the cache folder and reads the post
 * table into m_PostData. Post later picks one image, one title and one content entry from that
 * table, fills their placeholders, posts them, and sends a game log. LoadTexture puts a null entry
 * in m_TextureList and starts a coroutine that fills it from the disk cache or the URL. Callers
 * poll LoadTexture until it returns true, then read the picture with GetTexture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class SNSManager : MonoBehaviour
{
//Type Def
    public enum PostType
    {
        /// <summary>
        /// Post table ids are cast straight to this enum, so the order here fixes each value:
        /// GateWay is 0 and Achievement_Score is 5.
        /// </summary>
        GateWay,
        Stage,
        NewRecord,
        Achievement_Delivery,
        Achievement_Jetpack,
        Achievement_Score,
    }

    /// <summary>
    /// Holds the choices for one post type. Post picks one entry from each list at random, so no
    /// list may be empty.
    /// </summary>
    public struct PostData
    {
        public List< string >   ImageList;
        public List< int >      TitleList;
        public List< int >      ContentList;

        /// <summary>
        /// A struct's default value leaves the lists null, so Init must run before anything is
        /// added.
        /// </summary>
        public void Init()
        {
            ImageList       = new List<string>();
            TitleList       = new List<int>();
            ContentList     = new List<int>();
        }

    }
//Data Field
    static private SNSManager m_Instance = null;         // singleton

    private string m_Path;
    /// <summary>
    /// Keyed by user key. A null value means the load was started but has not finished, or has
    /// failed.
    /// </summary>
    private Dictionary< string, Texture2D > m_TextureList = new Dictionary< string, Texture2D >();
    private Dictionary< PostType, PostData > m_PostData = new Dictionary<PostType, PostData>();
  
	static public SNSManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Reuses a component that already exists in the scene before creating a new object
                // for it.
                m_Instance = FindObjectOfType(typeof(SNSManager)) as SNSManager;
                if (m_Instance == null)
                {
                    GameObject go = new GameObject("Manager SNS", typeof(SNSManager));
                    m_Instance = go.GetComponent< SNSManager >();
                }
            }
            return m_Instance;
        }
    }


    void Awake()
    {
        // Keeps the manager and its caches across scene loads.
        DontDestroyOnLoad(gameObject);    
    }

    void Start()
    {
        // The path must be set before any LoadTexture call, because _LoadImage and _SaveImage
        // build file names from m_Path.
        _SetPath();
        _LoadPostData();
    }

    void OnDestroy()
    {
        // Clears the static reference, so the next Instance access finds or creates a new
        // component.
        m_Instance = null;
    }

	public void FacebookLogin()
	{
        PluginManager.Instance.ConnectToFacebook();
	}

    public void FacebookLogout()
    {
        PluginManager.Instance.DisconnectToFacebook();
    }
    
    //Setup
    void _SetPath()
    {
        // Example: a cache path of "/cache" gives "/cache/SNSTexture/", which ends in a slash so
        // file names can be appended directly.
        m_Path = string.Format("{0}/{1}/", Application.temporaryCachePath, "SNSTexture");
    }

    /// <summary>
    /// Returns true only once the picture is in memory. The first call for a key stores a null
    /// entry and starts the load. Later calls return false until the coroutine replaces the null.
    /// </summary>
    public bool LoadTexture( string _Userkey, string _URL )
    {
        if (m_TextureList.ContainsKey(_Userkey) == true)
        {
            if (m_TextureList[_Userkey] == null)
            {
                return false;
            }

            return true;
        }

        // The null entry stops repeated calls from starting more downloads. A failed load leaves
        // it null, so this key keeps returning false and is not fetched again.
        m_TextureList.Add(_Userkey, null);
        StartCoroutine( _LoadImage( _Userkey, _URL ) );
        return false;
    }
    
    IEnumerator _LoadImage( string _Userkey, string _URL )
    {
        //파일명 가져오기.
        string _FileName = _GetFileName(_Userkey);

        //파일 존재유무 판단.
        FileInfo _File = new FileInfo(string.Format("{0}{1}", m_Path, _FileName));

        //파일이 있다면 로컬을 쓰고, 없다면 Facebook.
        if (_File.Exists == true)
        {
            
            _URL = string.Format("file://{0}{1}", m_Path, _FileName );

        }

        //텍스쳐 로딩.
        WWW www = new WWW(_URL);
        // Waits here until the request completes or fails.
        yield return www;

        //로딩 실패시 저장하지 않음.
        if (string.IsNullOrEmpty(www.error) == false)
        {
            www.Dispose();
            // On error the entry stays null and nothing is written to disk.
            yield break;
        }

        //파일이 없다면 저장하는걸로.
        if (_File.Exists == false)
        {
            // Only pictures that came from the network are saved. A cached file is not written
            // again.
            _SaveImage(www.texture, _FileName);
        }

        // Replacing the null entry is what lets LoadTexture return true.
        m_TextureList[_Userkey] = www.texture;
        www.Dispose();
    }

    /// <summary>
    /// Creates the cache folder if needed, then overwrites any file with that name with the
    /// texture's PNG bytes. Any exception is only logged as a warning.
    /// </summary>
    void _SaveImage( Texture2D _Texture, string _FileName )
    {
        DirectoryInfo _Info = new DirectoryInfo(m_Path);
        
        //Directory 생성.
        if (_Info.Exists == false)
        {
            _Info.Create();
        }
        
        //File 쓰기
        FileStream _FileStream = null;
        BinaryWriter _Writer = null;
        try
        {
            _FileStream = new FileStream(string.Format("{0}{1}", m_Path, _FileName), System.IO.FileMode.Create, System.IO.FileAccess.Write);
            _Writer = new BinaryWriter(_FileStream);
            _Writer.Write(_Texture.EncodeToPNG());
            _Writer.Close();
            _FileStream.Close();
        }
        catch (System.Exception)
        {
            DebugLog.GetInstance().Write(DebugLog.Type.Warning, "Save Image Fail");
        }
    }

    string _GetFileName( string _FileName )
    {
        // Example: user key "123" gives "123.png".
        return string.Format( "{0}{1}", _FileName, ".png"); 
    }

    public Texture2D GetTexture( string _Key )
    {
        // The dictionary indexer throws for a key that LoadTexture never added. It returns null
        // while a load is pending.
        return m_TextureList[_Key];
    }

    /// <summary>
    /// Attach Texture
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_UserKey"></param>
    /// <param name="_URL"></param>
    public void AttachTexture( GameObject go, string _UserKey, string _URL )
    {
        SNSTexture Texture = go.GetComponent< SNSTexture >();
        if (Texture)
        {
            // Hands the key and URL to the SNSTexture component, if the object has one.
            Texture.SetTexture( _UserKey, _URL);
        }
    }

    void _LoadPostData()
    {
        // Reads the PostTable text asset from the patch bundle. If parsing returns null, the table
        // stays empty.
        XmlDocument xmlDoc = RyXmlTools.loadXml(Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "PostTable"));
        if (xmlDoc == null)
        {
            return;
        }

        XmlNode xmlPost = xmlDoc["Post"];
        // Each child of Post is one post type. Its children are Image, Title or Content groups,
        // each holding value nodes.
        for (int i = 0; i < xmlPost.ChildNodes.Count; ++i)
        {
            XmlNode xmlNode = xmlPost.ChildNodes[i];
            // The id must parse as an int. Otherwise int.Parse throws and the rest of the table is
            // not loaded.
            PostType eType = (PostType)int.Parse(xmlNode.Attributes["id"].Value);
            PostData cData = new PostData();
            cData.Init();

            for (int j = 0; j < xmlNode.ChildNodes.Count; ++j)
            {
                XmlNode xmlSub = xmlNode.ChildNodes[j];
               
                for (int k = 0; k < xmlSub.ChildNodes.Count; ++k )
                {
                    XmlNode xmlValue = xmlSub.ChildNodes[k];
                    // Groups with other names are skipped. Image values carry a file name; Title
                    // and Content values carry a text id in tid.
                    if (xmlSub.Name.CompareTo("Image") == 0)
                    {
                        cData.ImageList.Add(xmlValue.Attributes["name"].Value);
                    }
                    else if (xmlSub.Name.CompareTo("Title") == 0)
                    {
                        cData.TitleList.Add(int.Parse(xmlValue.Attributes["tid"].Value));
                    }
                    else if (xmlSub.Name.CompareTo("Content") == 0)
                    {
                        cData.ContentList.Add(int.Parse(xmlValue.Attributes["tid"].Value));
                    }
                }
            }

            // Dictionary.Add throws if two entries share an id.
            m_PostData.Add(eType, cData);
        }

    }

    public void Post(PostType _Type, string _TextTitle, string _TextContent)
    {
        //페이스북에서 연결했는가?
        if (AccountManager.Instance.IsFacebookId == false)
        {
            // Posts only when the account is linked to Facebook.
            return;
        }

        // Throws if the table had no entry for this type.
        PostData Data = m_PostData[_Type];

        //이미지.
        int nIndexImage = Random.Range(0, Data.ImageList.Count);
        // Random.Range with ints excludes the maximum, so a count of 3 gives index 0, 1 or 2.
        string ImageURL = string.Format("{0}/{1}", "http://cdn.publisher.example/game/image", Data.ImageList[nIndexImage]);

        //타이틀.
        int nIndexTitle = Random.Range(0, Data.TitleList.Count);
        // The title and content lists hold text ids, and LocalizeManager turns them into text.
        string PostTitle = LocalizeManager.Instance.GetText(Data.TitleList[nIndexTitle]);

        //내용.
        int nIndexContent = Random.Range(0, Data.ContentList.Count);
        string PostContent = LocalizeManager.Instance.GetText(Data.ContentList[nIndexContent]);

        //내용 및 타이틀 변경.
        switch (_Type)
        {
            // _TextTitle fills the title placeholder for every type. _TextContent is used only by
            // the Achievement types.
            case PostType.GateWay:
                PostTitle = PostTitle.Replace("[Zone]", _TextTitle);
                break;

            case PostType.Stage:
                PostTitle = PostTitle.Replace("[Stage]", _TextTitle);
                break;

            case PostType.NewRecord:
                    // The [mode] text depends on the current game mode.
                    if (GameState.m_currentGameMode == Shared.CGameDefine.GameMode.eWeekRanking)
                    {
                        PostTitle = PostTitle.Replace("[mode]", LocalizeManager.Instance.GetText(7001032));
                    }
                    else
                    {
                        PostTitle = PostTitle.Replace("[mode]", LocalizeManager.Instance.GetText(7001029));
                    }
                    PostTitle = PostTitle.Replace("[score]", _TextTitle);
                break;

            case PostType.Achievement_Delivery:
                    PostTitle = PostTitle.Replace("[mode]", LocalizeManager.Instance.GetText(7001032));
                    PostTitle = PostTitle.Replace("[num]", _TextTitle);

                    // Content placeholders get a localized name and the caller's number.
                    PostContent = PostContent.Replace("[name]", LocalizeManager.Instance.GetText(7001051));
                    PostContent = PostContent.Replace("[num]", _TextContent);

                break;

            case PostType.Achievement_Jetpack:
                    PostTitle = PostTitle.Replace("[mode]", LocalizeManager.Instance.GetText(7001032));
                    PostTitle = PostTitle.Replace("[name]", _TextTitle);

                    PostContent = PostContent.Replace("[name]", LocalizeManager.Instance.GetText(7001051));
                    PostContent = PostContent.Replace("[num]", _TextContent);

                break;

            case PostType.Achievement_Score:
                    PostTitle = PostTitle.Replace("[mode]", LocalizeManager.Instance.GetText(7001032));
                    PostTitle = PostTitle.Replace("[score]", _TextTitle);

                    PostContent = PostContent.Replace("[name]", LocalizeManager.Instance.GetText(3020));
                    PostContent = PostContent.Replace("[num]", _TextContent);
                    //Ex) 1주차 게임모드에서 [name]을(를) 2000달성!

                break;
        }
     
        //포스팅.
        PluginManager.Instance.PostFacebookStatusUpdate("", PostTitle, ImageURL, "http://www.publisher.example", "QuickBoy", PostContent);
        
        //로그 쏘기
        UserInfo cLoginUser = AccountManager.Instance.User;
        Shared.CUserData cUserData = NetManager.Instance.UserData;
        PluginManager cPluginMng = PluginManager.Instance;

        // PluginManager's shared log dictionary is cleared before use, so no keys are left from an
        // earlier log.
        Dictionary<string, object> logDic = cPluginMng.JsonLogData;
        logDic.Clear();
        // The time is in UTC and includes hundredths of a second.
        logDic.Add("Now", System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss:ff"));
        logDic.Add("LanguageCD", LocalizeManager.Instance.GetCurrentSystemLanguage().ToString());
        logDic.Add("MyUserLevel", (int)cUserData.Level);
        logDic.Add("CharacterID", cUserData.MainCharID);
        // The dictionary is serialized to JSON and sent with the share log code and the user key.
        cPluginMng.SendGameLog(Shared.CMiscDefine.LogCode.LOG_CODE_PLANET_SHARE, (int)Shared.CMiscDefine.PlanetCategory.PLANET_CATEGORY_INGAME, cLoginUser.userKey, MiniJSON.Json.Serialize(logDic));
    }
}
