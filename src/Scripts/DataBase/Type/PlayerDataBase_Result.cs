using UnityEngine;
using System;

[Serializable]
public class PlayerDataBase_Result
{
	// ------------------------------------
	// 목표 결과 판정 - 프레이밍

	// 목표는 1번만 플레이되서 끝난다.
	public bool IsPlayDone { get; set; }

	// 스테이지 최초등장 여부
	public bool IsStageFirst { get; set; }

	// 완료 및 도전할 스테이지
	public short StageDBKey { get; set; }

	// ------------------------------------
	// 목표를 클리어하면 다음 스테이지.
	public short NextDBKey { get; set; }

	// Home, Retry, NextStage	
	public Asset_Common.ExitType ExitType { get; set; }

	// ------------------------------------
	// 초기화

	public void _Awake()
	{
		Init();
	}

	// ------------------------------------
	// 리로드

	public void Reload()
	{
		Init();
	}

	// ------------------------------------
	// 게임 시작 초기화

	public void Reset_StartPlay()
	{
		Init();
	}

	private void Init()
	{
		// 1회용
		IsPlayDone = false;
		IsStageFirst = false;
		StageDBKey = -1;	// -1, 기본값이 되도록 약속.
		NextDBKey = -1;	// 상자에서 목표가 채워지지 않았을때만 기본값이 되도록 한다.
		ExitType = Asset_Common.ExitType.eHome;
	}

}// class PlayerDataBase_Result
