/*
 * Fills one player's detail view. SetBaseInfo writes the name and flag, SetSeasonInfo and
 * SetWeekInfo write rank, score and distance for the two columns, and SetEquipInfo shows the
 * character, bot and jetpack icons. SetEquipInfo also stores the character id and equipment
 * objects, which the Open*Detail handlers later pass to the lobby level-up panel; until it runs,
 * those handlers return without doing anything. Season info also gets a tier from percent and
 * score, sets the emblem, and passes all of it to m_SeasonInfoHelper when one is assigned.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

using Shared;

public class WorldChallenge_Detail : MonoBehaviour 
{
    //텍스트 라벨 
    public UILabel m_LabelName;
    public UILabel m_LabelLevel;
    public UILabel m_LabelFlagName;
    
    //시즌순위 텍스트
    public UILabel m_SeasonRank;
    public UILabel m_SeasonScore;
    public UILabel m_SeasonDistance;

    //이달의 챌린저 텍스트
    public UILabel m_WeekRank;
    public UILabel m_WeekScore;
    public UILabel m_WeekDistance;

    //티어 
    public UISprite m_SpriteEmblem;
    public UILabel m_LabelNumber; 

    //국기 
    public UISprite m_SpriteFlag;

    //제트팩
    public GameObject m_GameObjectJetpack;
    public UISprite m_SpriteJetpack;
    public UILabel m_LabelLevelJetpack;
    
    //봇1, 봇2
    public GameObject m_GameObjectBot1;
    public UISprite m_SpriteBot1;
    public UILabel m_LabelLevelBot1;

    public GameObject m_GameObjectBot2;
    public UISprite m_SpriteBot2;
    public UILabel m_LabelLevelBot2;

    //주인공 캐릭터 
    public UISprite m_SpriteCharacter;
    public UISprite m_SpriteCharacter_BG;

    public UIPanel m_panelSeasonInfo;
    public WorldChallenge_Season_Helper m_SeasonInfoHelper;

    //정보보기용
    private string m_CharacterTid;
    /// <summary>
    /// Set by SetEquipInfo and read by the detail-open handlers.
    /// </summary>
    private CEquipData m_JetpackData;
    private CPetData[] m_BotData = new CPetData[2];

    //대결 게임 탭
    public void SetBaseInfo(string _UserID, string _Name, int _NationCode, float _SeasonRate, int _SeasonScore)
    {
        //플레이어 닉네임
        Dictionary<string, BuddyInfo> _BuddyList = AccountManager.Instance.BuddyList;
        // A buddy's nickname takes precedence over the name passed in.
        if (_BuddyList.ContainsKey(_UserID) == true)
            m_LabelName.text = _BuddyList[_UserID].Nickname;
        else
            m_LabelName.text = _Name;

        //국기
        Asset_NationData _Data = AssetTable.Instance.m_nationTable.GetNationData(_NationCode);
        // An unknown nation code leaves the flag sprite and flag label as they were.
        if (_Data != null)
        {
            m_SpriteFlag.atlas = UILobbyManager.Instance.m_FlagAtlas;
            m_SpriteFlag.spriteName = _Data.m_iconName;
            m_LabelFlagName.text = LocalizeManager.Instance.GetText(_Data.m_nameTId);
        }
    }

    //대결 게임 탭(왼쪽)
    public void SetSeasonInfo(int _Rank, float _Percent, int _Score, int _Distance, int _Trophy)
    {
        LocalizeManager _LocalizeManager = LocalizeManager.Instance;
        
        //시즌 글로벌 순위
        string _Format = _LocalizeManager.GetText(7001024);
        // The localized text holds two "[num]" markers. The first Replace changes only the five
        // characters at the first marker's offset, putting in the rank with group separators; the
        // second fills whatever is left with the rank rate. For example, rank 12345 turns "[num]
        // ([num])" into "12,345 ([num])", and the rate then fills the second marker. If the order
        // were reversed, both markers would get the rate. If the text has no marker, IndexOf
        // returns -1 and the ranged Replace throws.
        StringBuilder _Builder = new StringBuilder(_Format);
        int _Offset = _Format.IndexOf("[num]");
        _Builder.Replace("[num]", string.Format("{0:n0}", _Rank), _Offset, 5);
        _Builder.Replace("[num]", CommonUtility.GetRankRate(_Percent));
        m_SeasonRank.text = _Builder.ToString();
        m_SeasonRank.font = _LocalizeManager.GetFont();
        
        //시즌 점수
        m_SeasonScore.text = Asset_Common.GetReplaceTextNum(LocalizeManager.Instance.GetText(7001025)
                                                            , string.Format("{0:n0}", _Score));
        m_SeasonScore.font = _LocalizeManager.GetFont();

        //시즌 거리
        m_SeasonDistance.text = string.Format("{0:n0}m", _Distance);

        //시즌 티어
        Tier_Detail _Tier_Detail = TierManager.GetInstance().GetTier(true, _Percent, _Score);
        // The tier comes from the season percent and score; the same tier object also goes to the
        // season helper below.
        TierManager.SetTierFrame(_Tier_Detail, m_SpriteEmblem, m_LabelNumber, true);

        // The helper is optional; an unassigned field skips this call.
        if (m_SeasonInfoHelper)
            m_SeasonInfoHelper.SetSeasonInfo(_Rank, _Percent, _Trophy, _Tier_Detail);
    }

    //이달의 챌린저 탭(오른쪽)
    public void SetWeekInfo(int _Rank, float _Percent, int _Score, int _Distance)
    {
        LocalizeManager _LocalizeManager = LocalizeManager.Instance;
        
        //월드 순위
        string _Format = _LocalizeManager.GetText(7001024);
        // Same two-marker substitution as the season column, but the week column has no tier.
        StringBuilder _Builder = new StringBuilder(_Format);
        int _Offset = _Format.IndexOf("[num]");
        _Builder.Replace("[num]", string.Format("{0:n0}", _Rank), _Offset, 5);
        _Builder.Replace("[num]", CommonUtility.GetRankRate(_Percent));
        m_WeekRank.text = _Builder.ToString();
        m_WeekRank.font = _LocalizeManager.GetFont();
        
        //월드 점수
        m_WeekScore.text = Asset_Common.GetReplaceTextNum(LocalizeManager.Instance.GetText(7001025)
                                                            , string.Format("{0:n0}", _Score));
        m_WeekScore.font = _LocalizeManager.GetFont();

        //월드 거리
        m_WeekDistance.text = string.Format("{0:n0}m", _Distance);
    }

    /// <summary>
    /// The method reads PetID and EquipID from the arguments, so each object must be non-null; an
    /// empty id hides that slot instead.
    /// </summary>
    public void SetEquipInfo(int _Level, string _CharID, CEquipData _Jetpack, CPetData _Bot1, CPetData _Bot2)
    {
        //캐릭터, 제트팩, 봇 정보보기용의 tid
        m_CharacterTid = _CharID;
        m_JetpackData = _Jetpack;
        m_BotData[0] = _Bot1;
        m_BotData[1] = _Bot2;

        //레벨
        m_LabelLevel.text = string.Format("Lv. {0}", _Level);

        //캐릭터
        if (string.IsNullOrEmpty(_CharID) == false)
        {
            // An unknown character id keeps the previous sprite.
            Asset_CharacterData _Data = AssetTable.Instance.m_charTable.GetAssetData(_CharID);
            if (_Data != null)
            {
                m_SpriteCharacter.spriteName = _Data.m_topIconName;
                // Resizes the widget to the new sprite's native size, since top icons can differ
                // in size.
                m_SpriteCharacter.MakePixelPerfect();	//텍스쳐 마크 정상화
            }
        }

        //봇1
        bool bShow = !(string.IsNullOrEmpty(_Bot1.PetID));
        // The slot is shown only when the id is non-empty. The level label is written even if the
        // table lookup fails, which leaves the old icon in place.
        m_GameObjectBot1.SetActive(bShow);
        if (bShow == true)
        {
            Asset_BotData _Data = AssetTable.Instance.m_botTable.GetAssetData(_Bot1.PetID);
            if (_Data != null)
            {
                m_SpriteBot1.spriteName = _Data.m_iconName;
            }
            m_LabelLevelBot1.text = _Bot1.Level.ToString();
        }

        //봇2
        bShow = !(string.IsNullOrEmpty(_Bot2.PetID));
        m_GameObjectBot2.SetActive(bShow);
        if (bShow == true)
        {
            Asset_BotData _Data = AssetTable.Instance.m_botTable.GetAssetData(_Bot2.PetID);
            if (_Data != null)
            {
                m_SpriteBot2.spriteName = _Data.m_iconName;
            }
            m_LabelLevelBot2.text = _Bot2.Level.ToString();
        }

        //제트팩
        bShow = !(string.IsNullOrEmpty(_Jetpack.EquipID));
        m_GameObjectJetpack.SetActive(bShow);
        if (bShow == true)
        {
            Asset_GearData _Data = AssetTable.Instance.m_gearTable.GetAssetData(_Jetpack.EquipID);
            if (_Data != null)
            {
                m_SpriteJetpack.spriteName = _Data.m_iconName;
            }
            m_LabelLevelJetpack.text = _Jetpack.Level.ToString();
        }
    }

    //장비 상세정보 보기
    public void OpenBotDetail1()
    {
        //봇이 없으면 패스
        if (m_BotData[0] == null)
            return;

        // The panel is opened first and then filled with the stored object; the same order is used
        // in each handler below.
        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailBot(m_BotData[0]);
    }

    public void OpenBotDetail2()
    {
        //봇이 없으면 패스
        if (m_BotData[1] == null)
            return;

        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailBot(m_BotData[1]);
    }

    public void OpenJetpackDetail()
    {
        //제트팩이 없으면 패스
        if (m_JetpackData == null)
            return;

        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailGear(m_JetpackData);
    }

    public void OpenCharacterDetail()
    {
        //캐릭터 없으면 패스
        if (string.IsNullOrEmpty(m_CharacterTid) == true)
            return;

        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailCharacter(m_CharacterTid);
    }

    private void ShowSeasonInfo()
    {
        // Fades the season panel to full alpha over 0.1 seconds; HideSeasonInfo fades it to zero
        // the same way.
        TweenAlpha.Begin(m_panelSeasonInfo.gameObject, 0.1f, 1.0f);
    }

    private void HideSeasonInfo()
    {
        TweenAlpha.Begin(m_panelSeasonInfo.gameObject, 0.1f, 0.0f);
    }
}
