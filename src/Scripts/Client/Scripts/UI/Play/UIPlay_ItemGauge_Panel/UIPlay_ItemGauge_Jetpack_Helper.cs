/*
 * Waits frame by frame until the character's gear control exists and reports a gear type from 0 to
 * 4. It then sets both the off and fill sprites to that type's name from the list and stops. If no
 * character data exists, it gives up at once.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;
using Garrarel.Protocols.Responses;


public class UIPlay_ItemGauge_Jetpack_Helper : MonoBehaviour 
{
	public string[] m_spriteGearNameList;
	
	public UISprite m_spriteOff;
	public UISprite m_spriteOnFill;
	
	IEnumerator Start()
	{
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		if ( fieldCharDB == null )
			yield break;
		
		while ( true )
		{
			Player_GearControl gearControl = PlayerDataBase.Instance.m_fieldCharDB.GetMyGearControl();
			
			if ( gearControl != null )
			{
				int gearTypeSize = 5;
				
				int gearType = (int)gearControl.m_dpCurrentGearType;
				
				if ( 0 <= gearType && gearType < gearTypeSize )
				{
					m_spriteOff.spriteName = m_spriteGearNameList[ gearType ];
					m_spriteOnFill.spriteName = m_spriteGearNameList[ gearType ];

					yield break;
				}
				else
				{
					yield return null;
				}
			}
			else
			{
				yield return null;
			}
		}
	}
}
