/*
 * Maps a character and an animation ID to an animation file name through two index lookups, and
 * exposes the table as a scene singleton. The inspector-filled PlayerAnimationNameController holds
 * the file-name array and one PlayerAnimationIndex per character. AnimationManager initializes
 * every character entry in Start, so lookups are meant to follow Start. PlayerAnimationID names
 * the animation slots that serve as the second index.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAnimationNameController
{
    /// <summary>
    /// A shared pool of file names; several characters can point at the same entry by index.
    /// </summary>
    public string[] m_playerAnimationFileNameList;

    public PlayerAnimationIndex[] m_playerList;

    public void Init()
    {
        for (int i = 0, max = m_playerList.Length; i < max; ++i)
        {
            m_playerList[i].Init();
        }
    }

    /// <summary>
    /// playerID selects the character entry, whose m_aminNameIndexList maps the animation ID to a
    /// slot in the file-name array. For example, with playerID 1 and CASE_LAND (4), if
    /// m_playerList[1].m_aminNameIndexList[4] holds 7, the result is
    /// m_playerAnimationFileNameList[7]. An out-of-range playerID or stored index throws
    /// IndexOutOfRangeException.
    /// </summary>
    public string GetAnimationName(int playerID, int playerAnimID)
    {
        int filenameIndex = m_playerList[playerID].m_aminNameIndexList[playerAnimID];
        return m_playerAnimationFileNameList[filenameIndex];
    }
}

public class AnimationManager : MonoBehaviour
{
    public PlayerAnimationNameController m_playerAnimationNameController;

    #region Singleton
    private static AnimationManager instance = null;
    /// <summary>
    /// Returns the scene's existing AnimationManager if one is found; otherwise it creates a new
    /// GameObject that carries one. The cached reference is reused until OnDestroy clears it.
    /// </summary>
    public static AnimationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(AnimationManager)) as AnimationManager;
                
				if (instance == null)
				{
                    instance = new GameObject("AnimationManager", typeof(AnimationManager)).GetComponent<AnimationManager>();
				}
			}

			return instance;
		}
    }
    #endregion

    void Start()
    {
        m_playerAnimationNameController.Init();
    }

    /// <summary>
    /// Clearing the cache makes the next Instance access search or create again, instead of
    /// returning a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// 캐릭터 애니메이션 ID
    /// </summary>
    public enum PlayerAnimationID : int
    {
        /// <summary>
        /// Marks "no animation" and lies outside the 0-based slots used for lookups.
        /// </summary>
        CASE_NONE                   = -1,

        CASE_RUN                    = 0,
        CASE_JUMP1                  = 1,
        CASE_JUMP2                  = 2,
        CASE_JUMP3                  = 3,
        CASE_LAND                   = 4,
        CASE_FALL                   = 5,
        CASE_DIVING                 = 6,
        CASE_DIVING_LOOP            = 7,
        CASE_DIVING_LAND            = 8,
        CASE_CRASH_LAND             = 9,
        CASE_CRASH_RUN              = 10,
        CASE_CRASH_AIR              = 11,
        CASE_CATCH                  = 12,
        CASE_CATCH_JUMP             = 13,
        CASE_SLIDING_START          = 14,
        CASE_SLIDING_LOOP           = 15,
        CASE_SLIDING_END            = 16,
        CASE_RIDE_GLIDER            = 17,
        CASE_RIDE_PROPELLER_U       = 18,
        CASE_RIDE_PROPELLER_D       = 19,
        CASE_RIDE_ROCKET_U          = 20,
        CASE_RIDE_ROCKET_D          = 21,
        CASE_DEATH                  = 22,
        CASE_PASSJUMP               = 23,
        CASE_STANDUPRUN             = 24,
        CASE_THROW_DELIVERY         = 25,
        CASE_THROW_DELIVERY_JUMP    = 26,
        CASE_RIDE_BOOSTER2          = 27,

        CASE_CLIMB_START            = 28,
        CASE_CLIMB_END              = 29,
        CASE_DROWN                  = 30,
        CASE_SHIELD_RUN             = 31,
        CASE_SHIELD_JUMP            = 32,
        CASE_SHIELD_FALL            = 33,
        CASE_STAND_JUMP             = 34,
        CASE_STAND_LAND             = 35,
        CASE_STAND_LOOP             = 36,
        CASE_REVIVAL                = 37,

        CASE_ENDING_PLAY_CLEAR      = 38,
        CASE_ENDING_PLAY_CLEAR_AIR  = 39,
        CASE_ENDING_PLAY_FAIL       = 40,
        CASE_ENDING_PLAY_FAIL_AIR   = 41,
        CASE_STAND_UP               = 42,


        /// <summary>
        /// Equals the number of real slots, 0 through 42, so it can size per-character tables.
        /// </summary>
        CASE_MAX                    = 43,
    };
}
