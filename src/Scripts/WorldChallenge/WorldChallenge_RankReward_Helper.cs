/*
 * On Awake, fills the rank and reward labels from the manager's rank reward list, using the list
 * position as the label index, so both arrays need at least as many elements as there are table
 * rows. Rows whose begin and end percent are both zero show a rank range; the others show a
 * percent range.
 */
using UnityEngine;

public class WorldChallenge_RankReward_Helper : MonoBehaviour
{
    //순위
    public UILabel[] m_LabelRank;
    public UILabel[] m_LabelReward;

    void Awake()
    {
        //세팅
        var _List = WorldChallengeManager.GetInstance().GetRewardList_Rank();
        for (int n = 0; n < _List.Count; n++)
        {
            WorldChallenge_RankReward _Data = _List[n];

            if (_Data.BeginPercent == 0 && _Data.EndPercent == 0)
            {
                //상위~ 하위~
                if (_Data.BeginRank == 0)
                {
                    // BeginRank 0 means counting from the top: EndRank 10 gives "TOP 10", while 11
                    // to 20 gives "TOP 11~20".
                    m_LabelRank[n].text = string.Format("TOP {0}", _Data.EndRank);
                }
                else
                {
                    m_LabelRank[n].text = string.Format("TOP {0}~{1}", _Data.BeginRank, _Data.EndRank);   
                }
            }
            else
            {
                //하이랭크 (21~40%)
                m_LabelRank[n].text = string.Format("High Rank {0}~{1}%", _Data.BeginPercent, _Data.EndPercent);
            }
        
            //보상개수
            m_LabelReward[n].text = string.Format("{0}", _Data.RewardAmount);
        }
    }
}
