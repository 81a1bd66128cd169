/*
 * Holds the result screen's score and bonus labels and computes the bonus percentages that it
 * shows in them. SetupBouns is the entry point: it reads the result and bonus data, then fills the
 * total score, combo, life, perfect and level bonuses in turn. Each bonus percentage is stored in
 * a public field as well as written to its label. The ClearText methods blank single labels, and
 * SetStageName runs on its own.
 */
using UnityEngine;

[System.Serializable]
public class UIPlay_Result_Score_Control
{
    public UILabel  m_labelStageName;

    // 미션 클리어시
    public UILabel  m_labelClearTotalScore;

    // 미션 미클리어시
    public UILabel  m_labelFailTotalScore;

    public UILabel  m_labelBonusCombo;
    public UILabel  m_labelBonusLife;
    public UILabel  m_labelBonusPerfect;
    public UILabel  m_labelBonusLevel;

    //---

    [HideInInspector]
    public int      m_bounsComboPercent    = 0;

    [HideInInspector]
    public int      m_bonusLifePercent     = 0;

    [HideInInspector]
    public int      m_bonusPerfectPercent  = 0;

    [HideInInspector]
    public int      m_bonusLevelPercent    = 0;


    /// <summary>
    /// @Method: SetStageName
    /// @Description: 스테이지 이름 세팅.
    /// </summary>
    public void SetStageName()
    {
        if (m_labelStageName == null)
        {
            return;
        }

        // The label is blanked first, so it is never left with an older stage name.
        m_labelStageName.text = string.Empty;

        PlayerDataBase psDB = PlayerDataBase.Instance;
        PlayerDataBase_FieldStage fieldStageDB = psDB.m_fieldStageDB;
        if (fieldStageDB == null)
        {
            // With no stage data the label shows a fixed placeholder and not an empty string.
            m_labelStageName.text = "Stage X";
            return;
        }
        
        m_labelStageName.text = string.Format("Stage {0}", fieldStageDB.GetCurrentStageName());
    }


    /// <summary> 보너스 정보 설정 </summary>
    public void SetupBouns()
    {
        GameData_Result resultData = GameDataBase.Instance.m_resultGameData;
        // Both data sources are checked before any label is touched, so a missing one leaves every
        // label and percentage field as it was.
        if (resultData == null)
        {
            return;
        }
        GameData_Bouns bonusData = GameDataBase.Instance.m_bounsData;
        if (bonusData == null)
        {
            return;
        }

        SetTotalScore(resultData.m_myTotalScore);
        SetBonusCombo(resultData.m_myTotalComboCount, bonusData);
        SetBonusLife(bonusData);

        SetBonusLevel();
    }

    public void ClearText_Combo()
    {
        m_labelBonusCombo.text = string.Empty;
    }
    

    public void ClearText_Life()
    {
        m_labelBonusLife.text = string.Empty;
    }

    public void ClearText_Perfect()
    {
        m_labelBonusPerfect.text = string.Empty;
    }
    

    public void ClearText_Level()
    {
        m_labelBonusLevel.text = string.Empty;
    }

    void SetTotalScore(int totalScore)
    {
        // The "n0" format adds group separators and no decimals, so 1234567 becomes "1,234,567"
        // under a culture that uses commas.
        m_labelClearTotalScore.text = string.Format("{0:n0}", totalScore);

        // Outside story mode the fail label is not updated here.
        if (GameState.IsGameMode_Story() == true)
        {
            m_labelFailTotalScore.text = m_labelClearTotalScore.text;
        }
    }


    void SetBonusCombo(int comboCount, GameData_Bouns bonusData)
    {
        m_bounsComboPercent = GameData_Bouns.CalculateBonusComboPercent(comboCount, 
            bonusData.m_bonusComboConst, bonusData.m_bonusComboCoeff);

        LocalizeManager local = LocalizeManager.Instance;
        m_labelBonusCombo.font = local.GetFont();
        m_labelBonusCombo.text = string.Format("+ {0} {1}%", local.GetText(3090), m_bounsComboPercent.ToString());
    }

    void SetBonusLife(GameData_Bouns bonusData)
    {
        LifeManager rife = LifeManager.Instance;
        // A negative life count is clamped to 0, so the branch below treats it like no remaining
        // life.
        int remainLife = (rife.basicLife <= 0) ? 0 : rife.basicLife;

        // Both percentages are zeroed here, but their labels keep whatever text they had.
        if (remainLife <= 0)
        {
            m_bonusLifePercent = 0;
            m_bonusPerfectPercent = 0;

            return;
        }


        LocalizeManager local = LocalizeManager.Instance;

        // The bonus grows with each remaining life; for example, 3 lives at 5 percent each gives
        // 15.
        m_bonusLifePercent = remainLife * bonusData.m_bonusLifePercent;

        m_labelBonusLife.font = local.GetFont();
        m_labelBonusLife.text = string.Format("+ {0} {1}%", local.GetText(3088), m_bonusLifePercent.ToString());


        int consumeLife = rife.m_consumeLifeCount;
        // The perfect bonus applies only when no life was used; otherwise its percentage is 0 and
        // its label is not rewritten.
        if (consumeLife == 0)
        {
            m_bonusPerfectPercent = bonusData.m_bonusPerfectPercent;

            m_labelBonusPerfect.font = local.GetFont();
            m_labelBonusPerfect.text = string.Format("+ {0} {1}%", local.GetText(3089), m_bonusPerfectPercent.ToString());
        }
        else
        {
            m_bonusPerfectPercent = 0;
        }
    }

    void SetBonusLevel()
    {
        GameDataBase gameDB = GameDataBase.Instance;
        GameDataBase_UserLevel formulaUserLevelDB = gameDB.UserLevelFormula;

        PlayerDataBase playerDB = PlayerDataBase.Instance;
        byte userLevel = playerDB.UserLevel;


        // The cast to int drops any fractional part of the per-level percentage.
        m_bonusLevelPercent = (int)formulaUserLevelDB.GetPercentPerLevel(userLevel);

        LocalizeManager local = LocalizeManager.Instance;
        m_labelBonusLevel.font = local.GetFont();
        m_labelBonusLevel.text = string.Format("+ {0} {1}%", local.GetText(3300), m_bonusLevelPercent.ToString());
    }
}
