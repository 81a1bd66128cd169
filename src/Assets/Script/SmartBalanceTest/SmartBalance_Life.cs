/*
 * Life assist check. BeforeCheck gates on progress and retry count, with different rules for stage
 * and weekly ranking modes. Check compares the share of the run still ahead, scaled by the Life
 * coefficient, against the share of lives left minus a retry penalty. When the remaining run
 * outweighs the lives and at least one life has been used, Active is set and smart spawn 0 is
 * requested.
 */
using UnityEngine;

public class SmartBalance_Life : SmartBalance {

    public SmartBalance_Life()
    {
        m_Type = SmartBalanceManager.SmartType.Life;
    }

    public override bool BeforeCheck(int _BlockIndex)
    {
        SmartBalanceManager Manager = SmartBalanceManager.GetInstance();

        #region 제 분류 시 deprecated 예정
        PlayerDataBase_FieldStage Field_Stage = PlayerDataBase.Instance.m_fieldStageDB;

        switch (GameState.m_currentGameMode)
        {
            case Shared.CGameDefine.GameMode.eStage:
                {
                    // Stage mode needs the block fraction to reach the distance coefficient, and a
                    // try count that reaches the stage key divided by the stage-per coefficient.
                    if ((float)_BlockIndex / Manager.GetBlockCount() < Manager.GetDistanceCoef(m_Type))
                    {
                        return false;
                    }

                    if (Field_Stage.TryCount < (Field_Stage.m_fieldStage.DpStageDBKey / Manager.GetStagePerCoef(m_Type)))
                    {
                        return false;
                    }
                }
                break;
            case Shared.CGameDefine.GameMode.eWeekRanking:
                {
                    // Weekly ranking uses run distance against best distance instead of blocks,
                    // and its try threshold grows with the user's level.
                    if ((float)Field_Stage.RunDistance / Field_Stage.StageBestDistance < Manager.GetDistanceCoef(m_Type))
                    {
                        return false;
                    }

                    if (Field_Stage.TryCount < ((NetManager.Instance.UserData.Level * Manager.GetTeamLevelCoef(m_Type)) + 2))
                    {
                        return false;
                    }
                }
                break;
		}
		#endregion


        // Any other game mode passes without checks.
        return true;
    }

    public override void Check(int _BlockIndex)
    {
        Active = false;

        SmartBalanceManager Manager = SmartBalanceManager.GetInstance();
        LifeManager LifeMng = LifeManager.Instance;
        PlayerDataBase_FieldStage Field_Stage = PlayerDataBase.Instance.m_fieldStageDB;
        if (Field_Stage == null)
        {
            return;
        }

        int LifeCount = LifeMng.GetTotalLife();
        int UseCount = LifeMng.GetTotalLife() - LifeMng.GetCurrentLife();

        switch (GameState.m_currentGameMode)
        {
            case Shared.CGameDefine.GameMode.eStage:
                {
                    int C = Manager.GetBlockCount();
                    // S counts the blocks still ahead, including the current one. With C 10 and
                    // _BlockIndex 4, S is 7, so CheckCount is 0.7 times the coefficient.
                    int S = C - (_BlockIndex - 1);

                    float CheckCount = (float)S / (float)C * SmartBalanceManager.GetInstance().GetCoef(m_Type);
                    // The lives-left fraction loses 0.07 per step of TryCount + 1 past the stage
                    // threshold. For example, 2 of 3 lives left with TryCount one above the
                    // threshold gives 0.667 - 0.14 ≈ 0.527.
                    float CheckLife = ((float)(LifeCount - UseCount) / (float)LifeCount) - ((Field_Stage.TryCount + 1 - (Field_Stage.m_fieldStage.DpStageDBKey / Manager.GetStagePerCoef(m_Type))) * 0.07f);

                    if (CheckCount <= CheckLife)
                    {
                        return;
                    }

                    if (UseCount == 0)
                    {
                        return;
                    }
                }
                break;
            case Shared.CGameDefine.GameMode.eWeekRanking:
                {
                    int Best = Field_Stage.StageBestDistance;
                    int Remain = Field_Stage.StageBestDistance - Field_Stage.RunDistance;

                    // A run already at or past the best distance never activates.
                    if (Remain <= 0)
                    {
                        return;
                    }

                    float CheckRemain = (float)Remain / (float)Best * SmartBalanceManager.GetInstance().GetCoef(m_Type);
                    float CheckLife = ((float)(LifeCount - UseCount) / (float)LifeCount) - ((Field_Stage.TryCount * 0.3f - (NetManager.Instance.UserData.Level * Manager.GetTeamLevelCoef(m_Type)) + 2) * 0.07f);

                    if (CheckRemain <= CheckLife)
                    {
                        return;
                    }

                    if (UseCount == 0)
                    {
                        return;
                    }
                }
                break;
        }

        Active = true;
        SmartBalanceManager.GetInstance().ActiveSmartSpawn(0, _BlockIndex);
    }
}
