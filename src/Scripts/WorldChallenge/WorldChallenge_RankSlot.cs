/*
 * Fills one ranking row. SetInfo writes the rank, name and score, then shows a profile texture in
 * friend ranking or a nation flag otherwise, a medal for ranks 1 to 3, and own-row styling when
 * the user id matches the logged-in key. SelectSlot toggles m_bSelect and the highlight.
 * OnSelectRankInfo uses that flag to choose between showing cached info through the active
 * challenge panel and requesting it from the server, passing 1 when the past challenge panel is
 * active and 0 otherwise.
 */
using UnityEngine;

using Shared;

public class WorldChallenge_RankSlot : MonoBehaviour
{
    //유저 ID
    protected string m_UserID;

    //텍스트
    public UILabel m_LabelRank;
    public UILabel m_LabelName;
    public UILabel m_LabelScore;

    //메달 이미지 3등까지 출력 
    public UISprite m_SpriteMedal;
    //내 정보칸 출력 체크용
    public UISprite m_SpriteSlot;
    //내 정보칸 터치를 막기 위해서. 국기텍스쳐보다 상위
    public Collider m_Collider;

    //국기/친구 텍스쳐
    public UISprite m_SpriteFlag;
    public SNSTexture m_Texture;

    //슬롯 선택 여부
    public UISprite m_Button;
    private bool m_bSelect;

    //메달 텍스쳐
    private string[] m_MedalName = new string[] { "UI_Rank_GoldMedal", "UI_Rank_SilverMedal", "UI_Rank_BronzeMedal" };

    public void SetInfo(string _UserID, int _Rank, string _Name, int _Score, int _NationCode, bool _FriendRank, int _UserCount)
    {
        AccountManager _AccountManager = AccountManager.Instance;

        //유저 ID
        m_UserID = _UserID;

        //이름, 점수
        m_LabelName.font = LocalizeManager.Instance.GetFont();
        m_LabelName.text = _Name;
        m_LabelScore.text = string.Format("{0:n0}", _Score);

        //플래그
        if (_FriendRank == true)
        {
            m_LabelRank.text = _Rank.ToString();

            //텍스쳐 출력
            m_Texture.gameObject.SetActive(true);

            //프로필 이미지 URL 찾기
            string _ImageURL = string.Empty;
            // The player's own row uses the account's own image. Other rows use the buddy's image,
            // and when none is found, no texture is loaded even though the texture object is
            // active.
            if (string.Compare(_AccountManager.User.userKey, _UserID) == 0)
                _ImageURL = _AccountManager.User.profileImageUrl;
            else
            {
                if (_AccountManager.BuddyList.ContainsKey(_UserID) == true)
                    _ImageURL = _AccountManager.BuddyList[_UserID].ProfileImageUrl;
            }

            //텍스쳐 로드
            if (string.IsNullOrEmpty(_ImageURL) == false)
                m_Texture.SetTexture(_UserID, _ImageURL);
        }
        else
        {
            m_LabelRank.text = _Rank.ToString();

            //슬롯 국기 설정
            m_SpriteFlag.gameObject.SetActive(true);
            Asset_NationData _Data = AssetTable.Instance.m_nationTable.GetNationData(_NationCode);
            if (_Data != null)
            {
                m_SpriteFlag.atlas = UILobbyManager.Instance.m_FlagAtlas;
                m_SpriteFlag.spriteName = _Data.m_iconName;
            }
        }

        //앞에서 3등이면 메달 출력 (1,2,3)
        if (_Rank > 0 && (_Rank)  <= m_MedalName.Length)
        {
            m_SpriteMedal.gameObject.SetActive(true);
            m_SpriteMedal.spriteName = m_MedalName[_Rank - 1];
        }
        
        //UserKey와 비교해서 일치하면 내 정보 표시           
        if (_AccountManager.User.userKey == _UserID)
        {
            // The collider is switched on only for the player's own row; SetInfo never disables
            // it.
            if(m_Collider != null)
                m_Collider.enabled = true;
            //내칸 텍스쳐변경
            m_SpriteSlot.spriteName = "UI_Ranking_List_Slice_Me_bg";
            // The player's own row gets one text colour on name, rank and score.
            SetColor(new Color(86 / 256.0f, 72 / 256.0f, 33 / 256.0f));
        }

        //이름 늘리기 지원 함수
        m_LabelName.MakeEllipse();
    }

    void SetColor(Color _Color)
    {
        m_LabelName.color = _Color;
        m_LabelRank.color = _Color;
        m_LabelScore.color = _Color;
    }

    void OnSelectRankInfo()
    {
        // The flag changes only through SelectSlot.
        if (m_bSelect == true)
        {
            //슬롯이 선택되어있으면 -> 캐시정보 표시(통신없음)
            if (PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_PastWorldChallenge) == true)
                UILobbyManager.Instance.m_WorldChallenge_Past.SelectSlot(m_UserID);
            else
                UILobbyManager.Instance.m_WorldChallenge.SelectSlot(m_UserID);
        }
        else
        {
            //슬롯선택이 안되어있으면, 서버에 요청해서 정보를 받은 후에 정보 표시
            if (PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_PastWorldChallenge) == true)
                NetManager.Instance.C2P_RequestGetTempRankInfo(m_UserID, 1);
            else
                NetManager.Instance.C2P_RequestGetTempRankInfo(m_UserID, 0);
        }
    }

    //슬롯 선택
    public void SelectSlot()
    {
        // Each call flips the state, so two calls restore it.
        m_bSelect = !m_bSelect;

        m_Button.color = m_bSelect == true ? new Color(255 / 255.0f, 127 / 255.0f, 81 / 255.0f, 1.0f) : Color.white;

        // The player's own row is tinted by colour, while other rows swap sprites; deselecting
        // another row always sets the All_bg sprite, whatever it showed before.
        if (AccountManager.Instance.User.userKey == this.m_UserID)
            m_SpriteSlot.color = m_bSelect == true ? new Color(255 / 255.0f, 246 / 255.0f, 175 / 255.0f, 1.0f) : Color.white;
        else
            m_SpriteSlot.spriteName = m_bSelect == true ? "UI_Ranking_List_Slice_1st_bg" : "UI_Ranking_List_Slice_All_bg";
    }
}
