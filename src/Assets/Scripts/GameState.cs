/*
 * Tracks the current scene, the pending scene and the game mode in static fields, and drives
 * asynchronous scene loads. LoadLevelAsync records the target in m_NextScene and starts
 * DelayLoadLevelAsync. That coroutine optionally preloads bundles, loads the scene with activation
 * held back, waits out any minimum time, then activates the scene. m_CurrentScene changes only
 * when UpdateGameState copies m_NextScene into it, so the scene checks report the old scene until
 * that call.
 */
using UnityEngine;
using System.Collections;
using Shared;

public class GameState : MonoBehaviour
{
	/// <summary>
	/// Each value is also the scene's build index, because it is cast to int for
	/// Application.LoadLevelAsync.
	/// </summary>
	public enum SCENE_TYPE : int
    {
        Initialize = 0,
		Logo	   = 1,
        Start      = 2,
        Restart    = 3,
        Lobby      = 4,
        Play       = 5,
		MAX
    }

    static GameState instance;

    /// <summary>
    /// Starts as Start and is changed only by UpdateGameState.
    /// </summary>
    [System.NonSerialized]
    public static GameState.SCENE_TYPE m_CurrentScene = SCENE_TYPE.Start;

    /// <summary>
    /// MAX means no load is pending; UpdateGameState resets the field to it.
    /// </summary>
    [System.NonSerialized]
    public static GameState.SCENE_TYPE m_NextScene = SCENE_TYPE.MAX;

    [System.NonSerialized]
    public static CGameDefine.GameMode m_currentGameMode;

    public static GameState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameState)) as GameState;

                if (instance == null)
                {
                    instance = new GameObject("GameState", typeof(GameState)).GetComponent<GameState>();
                }
            }
            return instance;
        }
    }

    public static bool IsLoading { get; set; }
    public static bool IsLoadingExt { get; set; }
    public static bool IsPreStartSceneLoaded { get; set; }
    /// <summary>
    /// Counts Lobby loads since the last RestartGame; each LoadLevelAsync to Lobby adds one.
    /// </summary>
    public static int LobbySceneCount { get; set; }
    
    public static bool IsLogoScene()
	{
		return m_CurrentScene == SCENE_TYPE.Logo;
	}

    public static bool IsStartScene()
    {
        return m_CurrentScene == SCENE_TYPE.Start;
    }

    public static bool IsLobbyScene()
    {
        return m_CurrentScene == SCENE_TYPE.Lobby;
    }

    public static bool IsPlayScene()
    {
        return m_CurrentScene == SCENE_TYPE.Play;
    }

    public static bool IsReStartScene()
    {
        return m_CurrentScene == SCENE_TYPE.Restart;
    }

    /// <summary>
    /// True only for the first Lobby load; the second and later loads return false.
    /// </summary>
    public static bool IsFirstTimeInLobby()
    {
        return LobbySceneCount == 1;
    }

    /// <summary>
    /// True once any Lobby load has happened, including the first, so it overlaps
    /// IsFirstTimeInLobby when the count is 1.
    /// </summary>
    public static bool IsReconnect()
    {
        return (LobbySceneCount >= 1) ? true : false;
    }

    public static bool IsEqualGameMode(CGameDefine.GameMode gm)
    {
        return m_currentGameMode == gm;
    }

    public static bool IsGameMode_None()
    {
        return m_currentGameMode == CGameDefine.GameMode.eNone;
    }
    public static bool IsGameMode_Story()
    {
        return m_currentGameMode == CGameDefine.GameMode.eStage;
    }

    public static bool IsGameMode_WeekRanking()
    {
        return m_currentGameMode == CGameDefine.GameMode.eWeekRanking;
    }

    public static bool IsGameMode_DailyRanking()
    {
        return m_currentGameMode == CGameDefine.GameMode.eDailyRanking;
    }

    AsyncOperation ao;

    /// <summary>
    /// DelayLoadLevelAsync compares this value against Time.time; it is not added to Time.time.
    /// </summary>
    public float MinimumLoadTime { get; set; }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        MinimumLoadTime = 0.0f;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// The Lobby counter is bumped before loading starts. Passing _ResetList as false keeps the
    /// open-dialog list.
    /// </summary>
    public void LoadLevelAsync(SCENE_TYPE type, float minWaitTime=0.0f, bool _ResetList=true)
    {
        if (type == SCENE_TYPE.Lobby)
        {
            ++LobbySceneCount;
        }

        // Frees memory from the outgoing scene before the next one is loaded.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        if( _ResetList )
            PluginManager.Instance.ResetOpenDialogList();

        MinimumLoadTime = minWaitTime;

        m_NextScene = type;
        StartCoroutine(DelayLoadLevelAsync(type));
    }

    IEnumerator DelayLoadLevelAsync(SCENE_TYPE _Type)
    {
        IsLoading = true;
        IsLoadingExt = true;

        // Until the logo scene has run, this flag is false, so neither preloading nor bundle
        // release happens. Lobby to Play preloads the bundles the run needs; every other
        // transition releases the downloaded bundles.
        if (GameState.IsPreStartSceneLoaded)
        {
            if ((m_CurrentScene == SCENE_TYPE.Lobby && m_NextScene == SCENE_TYPE.Play))
            {
                yield return StartCoroutine(_PreLoadData());
            }
            else
            {
                Singleton<PatchManager>.GetInstance().Release();	// 다른씬으로 넘어가면 다운로드된 전체 제거
            }
        }
        

        UISlider _Slider = null;

        // Only Lobby-to-Play and Play-to-Lobby transitions drive a slider; the others load without
        // showing progress.
        if (m_CurrentScene == SCENE_TYPE.Lobby && m_NextScene == SCENE_TYPE.Play)
        {
            _Slider = UILobbyManager.Instance.m_LoadingSlider;
        }
        else if (m_CurrentScene == SCENE_TYPE.Play && m_NextScene == SCENE_TYPE.Lobby)
        {
            _Slider = UIPlayManager.Instance.m_LoadingSlider;
        }


        ao = Application.LoadLevelAsync((int)_Type);
        // With activation held back, Unity stops progress at 0.9, which is why the loop exits at
        // that value rather than waiting for isDone.
        ao.allowSceneActivation = false;
		
		while(!ao.isDone && ao.progress < 0.9f)
		{
            if (_Slider != null)
                _Slider.sliderValue = ao.progress;

			yield return null;
		}

        if (MinimumLoadTime > 0.0f)
        {
            // Waits until Time.time reaches MinimumLoadTime, plus 0.01 s. With MinimumLoadTime 5
            // and Time.time 3.2, it waits 1.81 s; if Time.time is already past it, there is no
            // wait.
            float deltaTime = MinimumLoadTime - Time.time;

			if (deltaTime > 0.0f)
			{
				yield return new WaitForSeconds(deltaTime+0.01f);
			}
			MinimumLoadTime = 0.0f;
        }
        
        if (_Slider != null)
            _Slider.sliderValue = 1.0f;

		// IsLoading clears before activation, while IsLoadingExt stays true here.
		IsLoading = false;
        ao.allowSceneActivation = true;
        // Completes once the new scene is active.
        yield return ao;
    }

    /// <summary>
    /// Stops the music and clears queued tasks first. Resetting the count makes the next Lobby load
    /// count as the first again.
    /// </summary>
    public void RestartGame()
    {
        BGMManager.Instance.Stop();
        Singleton<TaskManager>.GetInstance().Clear();
        LobbySceneCount = 0;
        LoadLevelAsync(SCENE_TYPE.Restart);
    }

    /// <summary>
    /// Call once the new scene is active; until then the scene-check methods report the previous
    /// scene.
    /// </summary>
    public void UpdateGameState()
    {
        m_CurrentScene = m_NextScene;
        m_NextScene = SCENE_TYPE.MAX;
    }

    #region Load Data

    /// <summary>
    /// Loads the character bundle and the gear bundle, then each field bot bundle whose prefab name
    /// is non-empty, one after another.
    /// </summary>
    IEnumerator _PreLoadData()
    {
        yield return StartCoroutine(Singleton<PatchManager>.GetInstance().LoadAssetBundle(PatchManager.BundleType.Characters, PlayerDataBase.Instance.m_fieldCharDB.GetCharPrefabName()));
        yield return StartCoroutine(Singleton<PatchManager>.GetInstance().LoadAssetBundle(PatchManager.BundleType.Gears, PlayerDataBase.Instance.m_fieldGearDB.GetGearPrefabName()));

        string _Bot1 = PlayerDataBase.Instance.m_fieldBotDB.GetBotPrefabName(CommonEnum.FIELDBOT_ORDER.eFieldBot1);
        if (string.IsNullOrEmpty(_Bot1) == false)
        {
            yield return StartCoroutine(Singleton<PatchManager>.GetInstance().LoadAssetBundle(PatchManager.BundleType.Bots, _Bot1));
        }

        string _Bot2 = PlayerDataBase.Instance.m_fieldBotDB.GetBotPrefabName(CommonEnum.FIELDBOT_ORDER.eFieldBot2);
        if (!string.IsNullOrEmpty(_Bot2))
        {
            yield return StartCoroutine(Singleton<PatchManager>.GetInstance().LoadAssetBundle(PatchManager.BundleType.Bots, _Bot2));
        }
    }

    #endregion

}
