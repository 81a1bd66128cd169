/*
 * Works the four button and reward-type pairs as tabs, keeping only the selected pair active:
 * rank, challenge, special and grade map to indices 0 to 3, and Awake opens rank.
 */
using UnityEngine;

public class WorldChallenge_Achievement_Helper : MonoBehaviour
{
    //보상종류에 따른 버튼 터치/보상종류 display
    [System.Serializable]
    public struct AchievementSet
    {
        public GameObject Button;
        public GameObject RewardType;
    }
    public AchievementSet[] m_AchievementSet;

    void Awake()
    {
        //기본 보상종류: 순위포상
        Select_RankReward();
    }

    public void Select_RankReward()
    {
        _Select(0);
    }

    public void Select_ChallengeReward()
    {
        _Select(1);
    }

    public void Select_SpecialReward()
    {
        _Select(2);
    }

    public void Select_Grade()
    {
        _Select(3);
    }

    /// <summary>
    /// An index past the array's end leaves every pair inactive, and each element needs both
    /// objects assigned.
    /// </summary>
    private void _Select(int _Index)
    {
        for (int n = 0; n < m_AchievementSet.Length; n++)
        {
            m_AchievementSet[n].Button.SetActive(n == _Index);
            m_AchievementSet[n].RewardType.SetActive(n == _Index);
        }
    }
}
