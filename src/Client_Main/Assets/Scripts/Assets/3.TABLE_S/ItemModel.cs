/*
 * Holds one item's table fields. InitExt, run after the fields are filled, derives the payment
 * type and the effective price from whichever of money and cash is set.
 */
using UnityEngine;
using System;
using NMSSSV;
using Shared;

[Serializable]
public class ItemModel
{

	public string tid		= null;							
	public string prefab	= null;							
	public string icon		= null;							
	public int pid			= -1;							
	public int nameTextTid	= -1;							
	public int descTextTid	= -1;							
	public CGameDefine.PartsItem	partsItem		= CGameDefine.PartsItem.MaxPart;						
	public int spawnWeight	= 0;							
	public string action	= null;							

	public Asset_Common.ItemProbabilityTable m_probabilityType;	
	
	public Asset_Common.PaymentType m_paymentType;	
	public Asset_Common.ItemUsageCondition m_usageCondition;	
	

	public int money		= -1;								
	public int cash			= -1;								
	public int price		= 0;								
	public int bundleTID	= -1;								

	public int comboCannonWeight	= -1;						

	public int useGameMode		= 0;							

	public int m_weightAfterSpawn = 0;							
	
	public void InitExt()
	{
		SetPaymentType();
		SetPrefab();
	}
	
	/// <summary>
	/// Exactly one of money or cash must differ from -1: money=100 with cash=-1 gives eGold and
	/// price 100, while both set or both -1 gives eMax and leaves price unchanged.
	/// </summary>
	private void SetPaymentType()
	{
		if(money != -1 && cash == -1)
		{
			m_paymentType	= Asset_Common.PaymentType.eGold;
			price			= money;
		}
		else if(money == -1 && cash != -1)
		{
			m_paymentType	= Asset_Common.PaymentType.eCash;
			price			= cash;
		}
		else
		{
			m_paymentType = Asset_Common.PaymentType.eMax;
		}
	}
	
	private void SetPrefab()
	{
		if(string.IsNullOrEmpty(prefab))
			return;
	}
}
