/*
 * Serializable holder for two gear energy controllers set in the inspector; Destroy drops both
 * references and Init does nothing.
 */
using UnityEngine;

[System.Serializable]
public class UIPlay_GearEnergy 
{
	public UIPlay_Gear_EnergyTank_Controller 	m_gearEnergyTankControl;
	public UIPlay_Gear_GaugeOnHead_Controller	m_gearEnergyGaugeControl;
	
	public void Destroy()
	{
		m_gearEnergyTankControl = null;
		m_gearEnergyGaugeControl = null;
	}
	
	public void Init()
	{
	}
}
