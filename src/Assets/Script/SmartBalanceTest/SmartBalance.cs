/*
 * Base class for the balance checks. Each subclass sets m_Type, which picks the coefficients read
 * from SmartBalanceManager. A subclass's Check passes its counts to CanActive, which sets Active
 * and m_LimitCount for GetActive and GetCount to report.
 */
using UnityEngine;

public class SmartBalance {

    protected SmartBalanceManager.SmartType m_Type;

    protected int m_LimitCount;

    public bool Active { get; set; }

    public SmartBalance()
    {
    }

    public virtual bool CanActive(int _TotalAchieveCount, int _RemainAchieveCount, int _MissionCount, int _GainCount, int _BlockIndex)
    {
        Active = false;

        SmartBalanceManager Manager = SmartBalanceManager.GetInstance();

        float SmartCoef = Manager.GetCoef(m_Type);
        float A_Per = _RemainAchieveCount / (float)_TotalAchieveCount * SmartCoef;
        float M_Per = (_MissionCount - _GainCount) / (float)_MissionCount;

        // Activates only when the scaled remaining share is at most the mission's unmet share. For
        // example, 40 remaining of 100 with coef 0.5 gives 0.2, and a mission of 10 with 5 gained
        // gives 0.5, so it activates.
        if (A_Per > M_Per)
        {
            return false;
        }

        m_LimitCount = Mathf.CeilToInt((float)Manager.GetBoxCount(_BlockIndex) * (1 - SmartCoef));

        Active = true;

        return true;
    }

    public virtual bool BeforeCheck(int _BlockIndex)
    {
        SmartBalanceManager Manager = SmartBalanceManager.GetInstance();

        if ((float)_BlockIndex / Manager.GetBlockCount() < Manager.GetDistanceCoef(m_Type))
        {
            return false;
        }

        if (PlayerDataBase.Instance.m_fieldStageDB.TryCount <= 2)
        {
            return false;
        }

        return true;
    }

    public virtual void Check(int _BlockIndex)
    {
    }

    public virtual bool GetActive()
    {
        return Active;
    }

    public virtual int GetCount()
    {
        return 0;
    }
}
