/*
 * Holds per-run result values and tuning coefficients for in-game bonuses. GameData_Result keeps
 * eight totals behind handles from NMSSSV.CNmssSvWrapper, reached only through int properties, and
 * Release hands the handles back. Its other result fields are plain ints. The three serializable
 * classes carry editable bonus coefficients, and GameData_Bouns also computes a capped combo
 * percentage.
 */
using System;
using UnityEngine;

// 인게임 결과 (State_Speed, State_Ready 사용자 포인팅 필요).
public class GameData_Result
{
	/// <summary>
	/// Each long is a handle, not the value itself; the int property with the matching name reads
	/// and writes through getnvl and setnvl.
	/// </summary>
	private long _myTotalScore = NMSSSV.CNmssSvWrapper.ctsvar( 3 );
	private long _myTotalDistance = NMSSSV.CNmssSvWrapper.ctsvar( 3 );
	private long _myTotalGoldCount = NMSSSV.CNmssSvWrapper.ctsvar( 3 );
	private long _myEarningGoldCount = NMSSSV.CNmssSvWrapper.ctsvar( 3 );
	private long _myRewardGoldCount = NMSSSV.CNmssSvWrapper.ctsvar( 3 );
	private long _myPartsCount = NMSSSV.CNmssSvWrapper.ctsvar( 3 );
	private long _myRankingUp = NMSSSV.CNmssSvWrapper.ctsvar( 3 );
	private long _myPlayTime = NMSSSV.CNmssSvWrapper.ctsvar( 3 );
	
	public byte m_myUserLevel = 0;
	
	/// <summary>
	/// The getter casts to int, so a stored value outside the int range loses its high bits.
	/// </summary>
	public int m_myTotalScore { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _myTotalScore ); } set { NMSSSV.CNmssSvWrapper.setnvl( _myTotalScore, value ); } }
	
	public int m_myTotalDistance { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _myTotalDistance ); } set { NMSSSV.CNmssSvWrapper.setnvl( _myTotalDistance, value ); } }
	public int m_myTotalGoldCount { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _myTotalGoldCount ); } set { NMSSSV.CNmssSvWrapper.setnvl( _myTotalGoldCount, value ); } }
	public int m_myEarningGoldCount { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _myEarningGoldCount ); } set { NMSSSV.CNmssSvWrapper.setnvl( _myEarningGoldCount, value ); } }
	public int m_myRewardGoldCount { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _myRewardGoldCount ); } set { NMSSSV.CNmssSvWrapper.setnvl( _myRewardGoldCount, value ); } }
	public int m_myPartsCount { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _myPartsCount ); } set { NMSSSV.CNmssSvWrapper.setnvl( _myPartsCount, value ); } }
	public int m_myRankingUp { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _myRankingUp ); } set { NMSSSV.CNmssSvWrapper.setnvl( _myRankingUp, value ); } }
	public int m_myPlayTime { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _myPlayTime ); } set { NMSSSV.CNmssSvWrapper.setnvl( _myPlayTime, value ); } }
	
	public int m_myBestScore = 0;
	public int m_myDistanceScore = 0;
	public int m_myEarningScore = 0;
	public int m_myComboScore = 0;
	public int m_myDeliveryScore = 0;
	
	public int m_myDeliverySuccessCount = 0;
	public int m_myTotalComboCount = 0;
	public int m_myEarningExp = 0;
	
	public int m_myPartsLowCount = 0;
	public int m_myPartsHighCount = 0;
	public int m_myPartsBestCount = 0;

	/// <summary>
	/// Call once when the result is no longer needed; the eight calls match the eight ctsvar
	/// initializers.
	/// </summary>
	public void Release()
	{
		NMSSSV.CNmssSvWrapper.rlsvar( _myTotalScore );
		NMSSSV.CNmssSvWrapper.rlsvar( _myTotalDistance );
		NMSSSV.CNmssSvWrapper.rlsvar( _myTotalGoldCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _myEarningGoldCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _myRewardGoldCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _myPartsCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _myRankingUp );
		NMSSSV.CNmssSvWrapper.rlsvar( _myPlayTime );
	}
};

// 인게임 보너스 데이터.
[Serializable]
public class GameData_Bouns
{
	//콤보 2번당 100%, 그 이상시 -2% (지수 낮추기)
	public int m_bonusComboCoeff = 6; // 계수
	public int m_bonusComboConst = 50; // 상수값 (콤보시 항상 표기되는 배율)
	public int m_bonusLifePercent = 5; // 생명력 전달 떄마다 증가하는 %
	public int m_bonusPerfectPercent = 10; // 퍼팩트 착지 시 증가 %
	
	static public int CalculateBonusComboPercent( int comboCount , int comboConst , int comboCoeff )
	{
		// Integer division: 10 combos with const 50 and coeff 6 give 60 / 6 = 10. The 50 cap is
		// reached once count plus const reaches 300. A coeff of 0 throws DivideByZeroException.
		int percent = ( comboCount + comboConst ) / comboCoeff;
		return percent <= 50 ? percent : 50;
	}
};

// 인게임 보너스 골드 (UIState_InGame 사용자 포인팅 필요).
[Serializable]
public class GameData_BonusGold
{
	public int m_coeffBonusGold = 100;
	public float m_coeffDistance = 0.2f;
	public float m_coeffScore = 0.002f;
};

// 인게임 보너스 경험치 (UIState_InGame 사용자 포인팅 필요).
[Serializable]
public class GameData_BonusExp
{
	public int m_coeffBonusExp = 200;
	public float m_coeffDistance = 0.2f;
};
