/*
 * Turns a player level into a percentage score bonus using one tunable coefficient.
 */
using UnityEngine;

[System.Serializable]
public class GameDataBase_UserLevel
{
    public float m_coefPercent = 1.0f;

    /// <summary>
    /// Bonus = score × level × coef / 100. For example, level 10, coef 1.0 and score 2000 give 10%,
    /// which is 200.
    /// </summary>
    public float GetAddScore(byte level, int score)
    {
        return score * (GetPercentPerLevel(level) * 0.01f);
    }

    public float GetPercentPerLevel(byte level)
    {
        return level * m_coefPercent;
    }
}
