/*
 * Holds the widgets of one rank row and sets its background and medal; callers fill the labels and
 * pictures directly. Awake hides both picture widgets and every medal, so a row shows no picture
 * or medal until a caller enables one.
 */
using UnityEngine;

public class UIPlay_Result_Rank_Slot : MonoBehaviour
{
    private enum MedalMarkType
    {
        eGold,
        eSilver,
        eBronze,
        eMax,
    }

    public UILabel m_labelRank                      = null;
    public UILabel m_labelScore                     = null;
    public UILabel m_labelUserName                  = null;
    public UITexture m_texUserPhoto                 = null;
    public UISprite m_sprCharPhoto                  = null;
    public UISprite m_sprBackground                 = null;
    public SNSTexture m_SNSTexture                  = null;
    /// <summary>
    /// Indexed by rank minus one in MedalMarkType order, so it needs at least three entries for
    /// ranks 1 to 3.
    /// </summary>
    public GameObject[] m_goMedalMarkArray          = null;        // 메달마크 오브젝트 배열

    /// <summary>
    /// Empty for NPC and guest rows; the rank-up popup checks it before sending a push.
    /// </summary>
    [System.NonSerialized]
    public string m_userKey                         = string.Empty;
    [System.NonSerialized]
    public bool m_isNpc                             = false;

    private static string m_mySlotBG = "01_RankBG02";             // 내 랭크 슬롯 배경
    private static string m_otherSlotBG = "01_RankBG01";          // 남 랭크 슬롯 배경

    public void OnDestroy()
    {
        m_labelRank.text = string.Empty;
        m_labelScore.text = string.Empty;
        m_labelUserName.text = string.Empty;

        m_texUserPhoto = null;
        m_sprCharPhoto = null;
        m_sprBackground = null;
        m_SNSTexture = null;
        m_userKey = string.Empty;
        m_isNpc = false;
    }

	public void Awake()
    {
        m_texUserPhoto.enabled = false;
        m_sprCharPhoto.enabled = false;

        for (int i=0; i<m_goMedalMarkArray.Length; i ++)
        {
            m_goMedalMarkArray[i].SetActive(false);
        }
	}

    public void SetBackgroundName(bool me)
    {
        if (me)
        {
            m_sprBackground.spriteName = m_mySlotBG;
        }
        else
        {
            m_sprBackground.spriteName = m_otherSlotBG;
        }
    }

    public void SetTexture(string _UserKey, string _URL)
    {
        // The photo request is skipped when no SNSTexture is assigned.
        if (m_SNSTexture)
        {
            m_SNSTexture.SetTexture(_UserKey, _URL);
        }
    }

    // 랭크에 따라 메달 마크 갱신
    public void SetupMedalMark(int rank)
    {
        for (int i=0; i<m_goMedalMarkArray.Length; i ++)
        {
            m_goMedalMarkArray[i].SetActive(false);
        }

        // e.g. rank 2 gives index 1 (eSilver). Rank 4 gives index 3, which equals eMax and shows
        // nothing, and int.MaxValue also shows nothing.
        int imgIndex = rank - 1;
        if (imgIndex >= (int)MedalMarkType.eMax)
        {
            return;
        }

        m_goMedalMarkArray[imgIndex].SetActive(true);
    }
}
