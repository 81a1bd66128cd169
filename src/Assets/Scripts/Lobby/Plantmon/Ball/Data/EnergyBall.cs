/*
 * Holds one energy type's ball counts and gauge state; the fields marked NonSerialized are
 * runtime-only. Reset clears per-round values but keeps totalCount, which ClearAll also clears.
 */
using UnityEngine;
using System;

[Serializable]
public class EnergyBall
{
	public Asset_Common.EnergyType id;
	public int availableGauge;	// a gauge fully charged

	public int count;
	public int totalCount;
	
	[NonSerialized]	public int score;
	[NonSerialized]	public int gauge;
	[NonSerialized]	public bool	isAvailableGauge;
	[NonSerialized]	public int gaugeValue;
	[NonSerialized]	public bool justFull;

    private EnergyBall()
	{
		ClearAll();
    }
	
	public void ClearAll()
	{
		count = 0;
		totalCount = 0;
		isAvailableGauge = false;
		gaugeValue = 0;
		justFull = false;
	}
	
	public void Reset()
	{
		count = 0;
		isAvailableGauge = false;
		gaugeValue = 0;
		justFull = false;
    }

	/// <summary>
	/// True only when the gauge is available and gaugeValue exactly equals availableGauge.
	/// </summary>
	public bool CheckShowTime()
	{
		if(isAvailableGauge && availableGauge == gaugeValue)
		{
			return true;
		}
		return false;
	}
}
