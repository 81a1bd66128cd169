/*
 * Accumulates buff percentages and flat time bonuses for a run, and applies them to score, gold,
 * energy and item durations. Lobby buffs and in-game buffs use separate enums but add into the
 * same totals. Clear zeroes everything. The Add methods take a base value and return it with the
 * matching totals applied, without changing any state.
 */
using UnityEngine;

[System.Serializable]
public class GameData_Buff
{
    public float	Buff_AddScorePercent		{ get; set; }				// 추가 점수%
    public float	Buff_AddGoldPercent			{ get; set; }				// 추가 골드%
    public float	Buff_AddActionTime			{ get; set; }				// 추가 조커류 지속시간

    public float	Buff_AddMagnetTime			{ get; set; }				// 추가 자석 지속시간
    public float	Buff_AddShieldTime			{ get; set; }				// 추가 쉴드 지속시간
    public float	Buff_AddScoreXTime			{ get; set; }				// 추가 점수X지속시간 
    public float	Buff_AddEnergyPercent		{ get; set; }				// 추가 에너지획득%
    public float	Buff_AddGearTime			{ get; set; }				// 기어 지속시간 증가
    public float	Buff_AddGearTimePercent		{ get; set; }				// 기어 지속시간 증가%

    public float	Buff_AddAbilityDistancePercent	{ get; set; }			// 추가 거리점수%
    public float	Buff_AddAbilityEarningPercent	{ get; set; }			// 추가 운용점수%
    public float	Buff_AddAbilityDeliveryPercent	{ get; set; }			// 추가 배달미션점수%
    public float	Buff_AddAbilityComboPercent		{ get; set; }			// 추가 조합완성%

    public float	Buff_SubtractBotCooltimePercent	{ get; set; }			// 봇 SpecialMove 쿨타임 감소%

    /// <summary>
    /// Must run before a new run's buffs are added, because both setters only add to the totals.
    /// </summary>
    public void Clear()
    {
        Buff_AddScorePercent = 0.0f;
        Buff_AddGoldPercent = 0.0f;
        Buff_AddActionTime = 0.0f;

        Buff_AddMagnetTime = 0.0f;
        Buff_AddShieldTime = 0.0f;
        Buff_AddScoreXTime = 0.0f;
        Buff_AddEnergyPercent = 0.0f;
        Buff_AddGearTime = 0.0f;
        Buff_AddGearTimePercent = 0.0f;

        Buff_AddAbilityDistancePercent = 0.0f;
        Buff_AddAbilityEarningPercent = 0.0f;
        Buff_AddAbilityDeliveryPercent = 0.0f;
        Buff_AddAbilityComboPercent = 0.0f;

        Buff_SubtractBotCooltimePercent = 0.0f;
    }

    /// <summary>
    /// Values add to the current total, so two +10 score buffs give 20%. Types with no case are
    /// ignored. This lobby setter has no path to the general action time or the gear-time percent.
    /// </summary>
    public void SetLobbyBuffValue(Asset_Common.LobbyBuffType type, float val)
    {
        switch (type)
        {
            case Asset_Common.LobbyBuffType.eAddScore: Buff_AddScorePercent += val; break;
            case Asset_Common.LobbyBuffType.eAddGold: Buff_AddGoldPercent += val; break;

            case Asset_Common.LobbyBuffType.eAddMagnetTime: Buff_AddMagnetTime += val; break;
            case Asset_Common.LobbyBuffType.eAddShieldTime: Buff_AddShieldTime += val; break;
            case Asset_Common.LobbyBuffType.eAddScoreXTime: Buff_AddScoreXTime += val; break;
            case Asset_Common.LobbyBuffType.eAddEnergy: Buff_AddEnergyPercent += val; break;
            case Asset_Common.LobbyBuffType.eAddGearTime: Buff_AddGearTime += val; break;

            case Asset_Common.LobbyBuffType.eAddAbilityDistance: Buff_AddAbilityDistancePercent += val; break;
            case Asset_Common.LobbyBuffType.eAddAbilityEarning: Buff_AddAbilityEarningPercent += val; break;
            case Asset_Common.LobbyBuffType.eAddAbilityDelivery: Buff_AddAbilityDeliveryPercent += val; break;
            case Asset_Common.LobbyBuffType.eAddAbilityCombo: Buff_AddAbilityComboPercent += val; break;

            case Asset_Common.LobbyBuffType.eSubtractBotCooltime: Buff_SubtractBotCooltimePercent += val; break;
        }
    }

    /// <summary>
    /// 인게임 버프용으로 사용
    /// 인게임 버프타입과 로비 버프타입이 다름
    /// </summary>
	public void SetBuffValue(Asset_Common.BuffType type, float val)
    {
        // Like the lobby setter, this adds to the totals. It is the only way to raise the general
        // action time or the gear-time percent, and it has no cases for the ability bonuses.
        switch( type )
        {
            case Asset_Common.BuffType.eAddScore: Buff_AddScorePercent += val; break;
            case Asset_Common.BuffType.eAddGold: Buff_AddGoldPercent += val; break;
            case Asset_Common.BuffType.eAddEnergy: Buff_AddEnergyPercent += val; break;
			case Asset_Common.BuffType.eAddActionTime: Buff_AddActionTime += val; break;
			case Asset_Common.BuffType.eAddGearTime: Buff_AddGearTime += val; break;
			case Asset_Common.BuffType.eAddPercentGearTime: Buff_AddGearTimePercent += val; break;
            case Asset_Common.BuffType.eDecreaseCooltime: Buff_SubtractBotCooltimePercent += val; break;

            case Asset_Common.BuffType.eAddActionTime_Magnet: Buff_AddMagnetTime += val; break;
            case Asset_Common.BuffType.eAddActionTime_Shield: Buff_AddShieldTime += val; break;
            case Asset_Common.BuffType.eAddActionTime_ScoreX: Buff_AddScoreXTime += val; break;
        }
    }

    public int AddScore(int scoreVal)
    {
        // The percent becomes a fraction, and the bonus is rounded to an int before it is added:
        // 1000 at 15% gives 150, so the result is 1150. Mathf.RoundToInt rounds exact halves to
        // even. Gold and energy work the same way.
        float calc = 0.01f * Buff_AddScorePercent;
        float calResult = scoreVal * calc;

        return scoreVal += Mathf.RoundToInt(calResult);
    }

    public int AddGold(int goldVal)
    {
        float calc = 0.01f * Buff_AddGoldPercent;
        float calResult = goldVal * calc;

        return goldVal += Mathf.RoundToInt(calResult);
    }

    public float AddMagnetTime(float time)
    {
        // The general action time stacks on top of the magnet-specific time: base 5 s, +2 s magnet
        // and +1 s action give 8 s. Shield and score-multiplier times follow the same pattern.
        return time + Buff_AddMagnetTime + Buff_AddActionTime;
    }

    public float AddShieldTime(float time)
    {
        return time + Buff_AddShieldTime + Buff_AddActionTime;
    }

    public float AddScoreXTime(float time)
    {
        return time + Buff_AddScoreXTime + Buff_AddActionTime;
    }

    public int AddEnergy(int energyVal)
    {
        float calc = 0.01f * Buff_AddEnergyPercent;
        float calResult = energyVal * calc;

        return energyVal += Mathf.RoundToInt(calResult);
    }

    public float AddGearTime(float time)
    {
        // The flat bonus is added first, and the percent then applies to the raised value: 10 s +
        // 2 s at 25% gives 12 + 3 = 15 s.
        time += Buff_AddGearTime;
        return time + time * (Buff_AddGearTimePercent * 0.01f);
    }

    public float AddAbilityDistance()
    {
        // Returns a fraction, not a percent: 20 becomes 0.2. The three methods below do the same.
        return 0.01f * Buff_AddAbilityDistancePercent;
    }

    public float AddAbilityEarning()
    {
        return 0.01f * Buff_AddAbilityEarningPercent;
    }

    public float AddAbilityDelivery()
    {
        return 0.01f * Buff_AddAbilityDeliveryPercent;
    }

    public float AddAbilityCombo()
    {
        return 0.01f * Buff_AddAbilityComboPercent;
    }

    public float SubtractBotCooltime(float cooltime)
    {
        // Cuts the cooltime by a percent of itself: 8 s at 25% becomes 6 s. A percent of 100 or
        // more clamps the result to 0.
        float result = cooltime * (Buff_SubtractBotCooltimePercent * 0.01f);
        cooltime -= result;

        return (cooltime < 0.0f) ? (0.0f) : (cooltime);
    }
}
