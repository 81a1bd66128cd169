/*
 * Forwards delivery results to a display control, first checking that the control is assigned, so
 * a missing reference makes each call quietly do nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UIPlay_Delivery
{
    // 배달완료, 보너스
    public UIPlay_Delivery_Display_Control m_deliveryDisplayControl;

    // 배달지 타이틀
    public UIPlay_Delivery_AreaTitle_Control m_deliveryAreaTitleControl;

    public void SetDeliveryBonusText(int bonusScore)
    {
        if(m_deliveryDisplayControl)
        {
            m_deliveryDisplayControl.DisplayBonus(bonusScore);
        }
    }

    /// <summary>
    /// A normal result also calls InitPerfect and InitBonus after showing the score, which
    /// SetDeliveryPerfectResultText does not do.
    /// </summary>
    public void SetDeliveryNormalResultText(int score)
    {
        if (m_deliveryDisplayControl)
        {
            m_deliveryDisplayControl.DisplayScore(score);
            m_deliveryDisplayControl.InitPerfect();
            m_deliveryDisplayControl.InitBonus();
        }
    }

    public void SetDeliveryPerfectResultText(int score)
    {
        if (m_deliveryDisplayControl)
        {
            m_deliveryDisplayControl.DisplayScore(score);
        }
    }

    public void DisplayPerfectDelivery()
    {
        if (m_deliveryDisplayControl)
        {
            m_deliveryDisplayControl.DisplayPerfect();
        }
    }
}
