/*
 * Keeps per-session game data objects on one GameObject that survives scene loads. The result and
 * reward objects are created together with the component and released in OnDestroy; the other
 * references are not created here. Reset_StartPlay zeroes the accumulated buffs.
 */
using UnityEngine;
using Shared;

public class GameDataBase : MonoBehaviour
{
    public GameData_Result			m_resultGameData = new GameData_Result();
    public GameData_Bouns			m_bounsData;
    public GameData_BonusGold		m_bonusGoldData;
    public GameData_BonusExp		m_bonusExpData;
    public GameDataBase_Rewards		m_rewardData = new GameDataBase_Rewards();
    public GameData_LoadingTutorial m_loadingTutorialData;
    public GameData_Buff			m_buffData;
    public GameDataBase_UserLevel	m_userLevelFormula;



    // 인스턴스 생성
    #region Singleton

    private static GameDataBase instance = null;
    /// <summary>
    /// Finds an existing component in the loaded scenes; otherwise it creates a GameObject named
    /// GameDataBase that carries one.
    /// </summary>
    public static GameDataBase Instance
    {
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(GameDataBase)) as GameDataBase;
                
				if (instance == null)
				{
                    instance = new GameObject ("GameDataBase", typeof(GameDataBase)).GetComponent<GameDataBase>();
				}
			}

			return instance;
		}
    }

    #endregion

    #region Property

    public GameData_Result ResultGameData
    {
        get { return m_resultGameData; }
    }

    public GameDataBase_Rewards RewardData
    {
        get { return m_rewardData; }
    }

    public GameDataBase_UserLevel UserLevelFormula
    {
        get { return m_userLevelFormula; }
    }

    #endregion


    void Awake()
    {
        // Keeps this object, and so the data it holds, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        int iExp = CGameDefine.GetGameExp(16, true);
        iExp = (int)(iExp * 1.5f);
    }

    void OnDestroy()
    {
        // Release frees the handles behind the reward values. After this, the two properties
        // return null.
        if (m_resultGameData != null)
            m_resultGameData.Release();

        m_resultGameData = null;

        if (m_rewardData != null)
            m_rewardData.Release();

        m_rewardData = null;
        // Lets the next Instance access find or create a fresh object.
        instance = null;
    }

    /// <summary>
    /// 플레이 시작시 초기화 할것
    /// </summary>
    public void Reset_StartPlay()
    {
        // Buff data may be unset, in which case nothing is cleared.
        if (m_buffData != null)
            m_buffData.Clear();
    }
}
