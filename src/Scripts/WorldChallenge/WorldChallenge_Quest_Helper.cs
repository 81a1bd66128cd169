/*
 * Shows the user's first challenge quest each time the object is enabled, or a placeholder with
 * type and id 0 when the list is empty. SetInfo looks up the quest definition; if none exists it
 * returns, leaving both the UI and m_CurrentQuest as they were. Completed quests show the complete
 * object. Quests in progress show the count, the reward button and effect, the content text and
 * the reward icon. Request_Reward sends m_CurrentQuest's type and id to the server.
 */
using UnityEngine;

using Shared;

public class WorldChallenge_Quest_Helper : MonoBehaviour 
{
    //quest
    public GameObject m_GameobjectComplete;     //퀘스트 완료

    public GameObject m_GameobjectProgress;     //진행중인 퀘스트
    public UILabel m_LabelProgress;             //프로그래스 텍스트
    
    public GameObject m_ButtonReward;           //보상버튼
    public UILabel m_LabelContent;              //내용

    public UISprite m_SpriteReward;             //보상 아이콘
    public UILabel m_LabelReward;               //보상 개수

    public GameObject m_GameObjecRewardEffect;  //퀘스트 완료시 연출

    //정보 
    private CChallengeQuestData m_CurrentQuest;

    void OnEnable()
    {
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
            return;

        var questList = userData.ChallengeQuestList;
        if (questList.Count > 0)
        {
            SetInfo(questList[0]);
        }
        else
        {
            // The placeholder is shown only if QuestManager has a definition for type 0 and quest
            // 0.
            CChallengeQuestData questData = new CChallengeQuestData();
            questData.TypeID = 0;
            questData.QuestID = 0;
            SetInfo(questData);
        }
    }

    //보상받기 요청
    private void Request_Reward()
    {
        //보상을 받으면 상태조정 (1. 퀘스트완료-> 다시진행중 2. 진행중->새로운 퀘스트)
        NetManager.Instance.C2P_RequestChallengeQuestReward(m_CurrentQuest.TypeID, m_CurrentQuest.QuestID);
    }

    //퀘스트 정보 설정
    public void SetInfo(CChallengeQuestData _Quest)
    {
        Challenge_Quest _Challenge = QuestManager.GetInstance().GetChallengeQuest(_Quest.TypeID, _Quest.QuestID);
        if(_Challenge == null)
            return; 

        //임시 보관
        m_CurrentQuest = _Quest;
        m_GameobjectComplete.SetActive(_Quest.Complete);
        m_GameobjectProgress.SetActive(!_Quest.Complete);

        //진행중 퀘스트
        if (!_Quest.Complete)
        {
            // The button and effect turn on only when the ratio is exactly 1.0: 30 of 30 gives 1,
            // but 31 of 30 gives about 1.03 and stays off. A complete_count of 0 gives infinity or
            // NaN, and neither equals 1.
            float _Percent = (float)_Quest.Value / (float)_Challenge.complete_count;

            //내용
            m_LabelProgress.text = string.Format("{0:n0}/{1:n0}", _Quest.Value, _Challenge.complete_count);
            Asset_Common.SetActivityChildUI(m_ButtonReward, _Percent == 1.0f);
            m_GameObjecRewardEffect.SetActive(_Percent == 1.0f);

            //보상
            m_LabelContent.text = Asset_Common.GetReplaceTextNum(LocalizeManager.Instance.GetText(_Challenge.name_id), string.Format("{0:n0}", _Challenge.complete_count));

            // An unknown reward id leaves the previous sprite and scale.
            switch (_Challenge.reward_id)
            {
                case "cash":
                    {
                        m_SpriteReward.spriteName = "UI_Shop_Icon_Crystal";
                        // Scale sets the on-screen size of each reward icon.
                        m_SpriteReward.transform.localScale = new Vector3(49, 40, 1);
                    }
                    break;
                case "money":
                    {
                        m_SpriteReward.spriteName = "UI_Shop_Icon04";
                        m_SpriteReward.transform.localScale = new Vector3(46.7f, 47.2f, 1);
                    }
                    break;
            }

            m_LabelReward.text = string.Format("x {0:n0}", _Challenge.reward_value);
        }
    }
}
