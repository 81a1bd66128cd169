/*
 * Runs timed boost items (magnet, double score, time shield, core shield) for the player and their
 * pooled particle effects. DoActionMagnet is the only path with its own timer: it sets
 * m_isActionMagnetTime, tells the play UI, starts the effects and runs a coroutine that clears
 * everything when time runs out. Each boost's Start/End/ForcedStop trio stores the ItemAction it
 * was given and turns its begin, loop and end effect names into spawns from the "FX" pool through
 * SpawnActionFX and DespawnActionFX. Loop effects stay parented to
 * m_spawnPoint_playerActionFxTransform until an End or ForcedStop call despawns them.
 */
using UnityEngine;
using System.Collections;

public class ActionController : MonoBehaviour
{
	//---------------------------------------
	[System.NonSerialized]			public Transform				m_spawnPoint_playerActionFxTransform; // 하위 이펙트 붙이기 위한 폭주 이펙트 메인 부모.
	
	/// <summary>
	/// Only DoActionMagnet writes this, and only when the colliding object is on layer 8; otherwise
	/// it keeps whatever value it had before.
	/// </summary>
	[System.NonSerialized]			public Asset_Common.ObjectType	m_someoneType; // 종류
	
	/// <summary>
	/// True from DoActionMagnet until ApplyActionMagnet finishes or ForcedStopActionMagnet runs.
	/// </summary>
	[System.NonSerialized]			public bool						m_isActionMagnetTime;			// 자석 아이템 사용 중...
	/// <summary>
	/// Only DoActionMagnetGear writes this, and no timer here ever resets it.
	/// </summary>
	[System.NonSerialized]			public bool						m_isActionMagnetGearTime;		// 기어 자석

	/// <summary>
	/// Each m_actionItem_* holds the ItemAction last passed to its Start method; End and ForcedStop
	/// read its effect names and do nothing while it is still null.
	/// </summary>
	[System.NonSerialized]			public ItemAction				m_actionItem_Magnet;	// 현재 중인 자석 부스트
	[System.NonSerialized]			public ItemAction				m_actionItem_ScoreX;	// 현재 중인 더블스코어 부스트
	[System.NonSerialized]			public ItemAction				m_actionItem_TimeShield;	// 현재 중인 무적 부스트
	[System.NonSerialized]			public ItemAction				m_actionItem_CoreShield;	// 현재 중인 전격 부스트
	/// <summary>
	/// Each m_loopFX_* holds the attached loop effect that SpawnActionFX handed back; it is null if
	/// the item has no loop effect or the spawn failed.
	/// </summary>
	[System.NonSerialized]			public Transform				m_loopFX_actionMagnet;
	[System.NonSerialized]			public Transform				m_loopFX_actionScoreX;
	[System.NonSerialized]			public Transform				m_loopFX_actionTimeShield;//------------------------------
		
	/// <summary>
	/// Chooses which of the item's three effect names SpawnActionFX uses; eMax reaches the switch's
	/// default and spawns nothing.
	/// </summary>
	public enum ACTION_FX
	{
		eBeginFX	= 0,
		eLoopFX		= 1,
		eEndFX		= 2,
		
		eMax		= 3
	}
	
	
	private static ActionController instance = null;
    public static ActionController Instance
    {
        get
        {
            if(instance == null)
            {
                // Reuses a component already in the scene before making a new one, so the scene
                // keeps a single instance.
                instance = FindObjectOfType(typeof(ActionController)) as ActionController;
                
               if(instance == null)
                {
					// If the scene has none, a new GameObject is made that carries the component.
					instance = new GameObject("ActionController", typeof(ActionController)).GetComponent<ActionController>();
				}
      
			}
      
			return instance;
		}
	}
	
	
    void OnDestroy()
    {
        m_actionItem_Magnet				= null;
        m_actionItem_ScoreX				= null;
        m_actionItem_TimeShield			= null;
        m_actionItem_CoreShield			= null;
        m_loopFX_actionMagnet			= null;
        m_loopFX_actionScoreX			= null;
        m_loopFX_actionTimeShield		= null;
		
		// Clearing the static lets the next Instance access search the scene or create a new
		// object, instead of handing back a destroyed component.
		instance						= null;
	}
	
	
	public void Resetup()
	{
	}
	
	
	public void ClearAll()
	{
		// Stops only the magnet timer, flag, UI and loop effect; the other boosts are left
		// running.
		ForcedStopActionMagnet();
	}
	
	public void SetupEndPlay()
	{
		// Removes every loop effect without playing end effects; the magnet flag and its coroutine
		// are left alone.
		ForcedStopActionFX_Magnet();
		ForcedStopActionFX_DoubleScore();
		ForcedStopActionFX_TimeShield();
		ForcedStopActionFX_CoreShield();
	}
	
	
	public void DoActionMagnetGear(float time)
	{
		// Only the sign of time matters: 2.5 sets the flag, while 0 or -1 clears it.
		if(time > 0)
		{
			m_isActionMagnetGearTime = true;
		}
		else
		{
			m_isActionMagnetGearTime = false;
		}
	}
	
	
	public void DoActionMagnet(ItemAction itemAction, Transform other)
	{
		float time = itemAction.m_time;
		// The buff data may lengthen the item's base duration before it drives both the UI and the
		// timer.
		time = GameDataBase.Instance.m_buffData.AddMagnetTime(time);
		
		// Stopping the running timer first makes a second pickup restart the full duration. For
		// example, a 5 s magnet picked up again after 3 s runs 5 more seconds, and the old timer
		// cannot end it at the 5 s mark.
		StopCoroutine("ApplyActionMagnet");

		m_isActionMagnetTime = true;
		
		
		int layerIdx = other.gameObject.layer;
		if(layerIdx == 8) // quick buff item
		{
			m_someoneType = Asset_Common.ObjectType.eQuickBoy;
		}
		
		// play ui
		UIPlayManager.Instance.StartMagnetTime(time);
		
		StartActionFX_Magnet(itemAction);

		// Started by name so that StopCoroutine("ApplyActionMagnet") can cancel it.
		StartCoroutine("ApplyActionMagnet", time);
	}
	
	private IEnumerator ApplyActionMagnet(float time)
	{
		// Once the wait ends, the flag, UI and effects are cleared in that order;
		// EndActionFX_Magnet also plays the end effect.
		yield return new WaitForSeconds(time);
		
		m_isActionMagnetTime = false;
		
		// play ui
		UIPlayManager.Instance.EndMagnetTime();
		
		EndActionFX_Magnet();
	}

	
	private void ForcedStopActionMagnet()
	{
		// Unlike the timer path, a forced stop removes the loop effect but plays no end effect.
		StopCoroutine("ApplyActionMagnet");
		
		m_isActionMagnetTime = false;
		
		// play ui
		UIPlayManager.Instance.EndMagnetTime();
		
		ForcedStopActionFX_Magnet();
	}

	
	//1. 애니메이션 준비단계
	//	out_fx(spawn FX) -> notMove
	//2. 애니메이션 시작 
	//	in_fx					-> once
	//	loop_fx(running damy)	-> loop
	//3. 애니메이션 끝
	//	loop_fx(running damy)	-> end
	//	end_fx(destroy)			-> once
	
	
	private void SpawnActionFX(ACTION_FX step, ItemAction itemAction, out Transform attachFX)
	{
		// The out value starts as null so callers get null whenever nothing loop-attached is
		// spawned: a missing pool, an unknown step, an empty name or a failed spawn.
		attachFX = null;
		
		var pool = PathologicalGames.PoolManager.Pools["FX"];
		if(pool == null)
		{
			return;
		}
		
		bool isLoop = false;
		string fxName;
		switch(step)
		{
		case ACTION_FX.eBeginFX:	fxName = itemAction.m_beginFx;	break;
		case ACTION_FX.eLoopFX:		fxName = itemAction.m_loopFx;	isLoop = true;	break;
		case ACTION_FX.eEndFX:		fxName = itemAction.m_endFx;	break;
		default:					return;
		}

		// Items may leave any effect name empty, and that step is then skipped quietly.
		if(string.IsNullOrEmpty(fxName))
		{
			return;
		}
		
		// 자석+ 등의 폭주 아이템 이펙트 처리.
		Transform trFX = pool.Spawn(fxName, m_spawnPoint_playerActionFxTransform.position, Quaternion.identity);
		if(trFX)
		{
			if(isLoop)
			{
				// Only loop effects follow the spawn point. Begin and end effects stay at the
				// world position where they spawned.
				trFX.parent = m_spawnPoint_playerActionFxTransform;
				trFX.localPosition = Vector3.zero;
				trFX.localRotation = Quaternion.identity;
				
				attachFX = trFX;
			}
			

			// x3 등은 애니메이션만 처리가 되고 있다..
			PackedSprite ps = trFX.GetComponent<PackedSprite>();
			// If the PackedSprite is missing, only a warning is logged; the effect still stays
			// spawned and follows the despawn rules below.
			if(ps)
			{
				ps.Hide(false);
				ps.DoAnim(0);
			}              
			else
			{
				Debug.LogWarning("[경고] GearEffectControl : packedSprite == null");
			}
			
			if(step == ACTION_FX.eBeginFX || step == ACTION_FX.eEndFX)
			{
				// One-shot effects go back to the pool after 3 seconds, while loop effects stay
				// until DespawnActionFX is called.
				pool.Despawn(trFX, 3f);
			}
		}
	}
	
	
	private void DespawnActionFX(Transform loopfx)
	{
		if(loopfx == null)
		{
			return;
		}
		
		// An inactive object is treated as already back in the pool, so a second End or ForcedStop
		// call does nothing.
		if(!loopfx.gameObject.activeSelf)
		{
			return;
		}
		
		var pool = PathologicalGames.PoolManager.Pools["FX"];
		if(pool == null)
		{
			return;
		}
		
		
		// 폭주 상태 이펙트는 계속 플레이어에 붙잡고 있어야 한다. 현재 상태에 놔주자!
		if(loopfx.parent != null)
		{
			// If the effect is still attached but an ancestor is inactive, it is left where it is
			// and not despawned.
			GameObject go = loopfx.gameObject;
			if(!go.activeInHierarchy)
			{
				return;
			}
		}
		// Moving it under the pool first stops it following the spawn point before it is
		// despawned.
		loopfx.parent = pool.transform;
		loopfx.localPosition = Vector3.zero;
		loopfx.localRotation = Quaternion.identity;
		
		// Despawns only if the pool still tracks it, so despawning it twice does not reach the
		// pool.
		if(pool.IsSpawned(loopfx))
		{
			pool.Despawn(loopfx);
		}
		
		loopfx = null;
	}
	
	
	//---------------------------------------
	// ActionMagnet
	public void StartActionFX_Magnet(ItemAction itemAction)
	{
		// [beginFX & loopFX]
		m_actionItem_Magnet = itemAction;
		
		// begin
		if(!string.IsNullOrEmpty(m_actionItem_Magnet.m_beginFx))
		{
			// The begin effect's handle is thrown away because SpawnActionFX times its despawn
			// itself.
			Transform fxTemp = null;
			SpawnActionFX(ACTION_FX.eBeginFX, m_actionItem_Magnet, out fxTemp);
		}
		
		// loop
		if(!string.IsNullOrEmpty(m_actionItem_Magnet.m_loopFx))
		{
			// The previous loop effect is despawned before the new one is spawned, so restarting a
			// boost leaves one loop effect and not a stack of them.
			DespawnActionFX(m_loopFX_actionMagnet);
			SpawnActionFX(ACTION_FX.eLoopFX, m_actionItem_Magnet, out m_loopFX_actionMagnet);
		}
	}
	
	public void EndActionFX_Magnet()
	{
		if(m_actionItem_Magnet == null)
		{
			return;
		}
		
		// losp break
		if(!string.IsNullOrEmpty(m_actionItem_Magnet.m_loopFx))
		{
			// The loop effect is removed before the end effect spawns; a ForcedStop call skips the
			// end effect.
			DespawnActionFX(m_loopFX_actionMagnet);
		}
		
		// end
		if(!string.IsNullOrEmpty(m_actionItem_Magnet.m_endFx))
		{
			Transform fxTemp = null;
			SpawnActionFX(ACTION_FX.eEndFX, m_actionItem_Magnet, out fxTemp);
		}
	}
	
	public void ForcedStopActionFX_Magnet()
	{
		if(m_actionItem_Magnet == null)
		{
			return;
		}
		
		// losp break
		if(!string.IsNullOrEmpty(m_actionItem_Magnet.m_loopFx))
		{
			DespawnActionFX(m_loopFX_actionMagnet);
		}
	}
	
	
	//---------------------------------------
	// ActionDoubleScore
	public void StartActionFX_DoubleScore(ItemAction itemAction)
	{
		// [beginFX & loopFX]
		m_actionItem_ScoreX = itemAction;
		
		// begin
		if(!string.IsNullOrEmpty(m_actionItem_ScoreX.m_beginFx))
		{
			Transform fxTemp = null;
			SpawnActionFX(ACTION_FX.eBeginFX, m_actionItem_ScoreX, out fxTemp);
		}
		
		// loop
		if(!string.IsNullOrEmpty(m_actionItem_ScoreX.m_loopFx))
		{
			// Same begin/loop pattern as the magnet, using the double-score handle.
			DespawnActionFX(m_loopFX_actionScoreX);
			
			SpawnActionFX(ACTION_FX.eLoopFX, m_actionItem_ScoreX, out m_loopFX_actionScoreX);
		}
	}
	
	public void EndActionFX_DoubleScore()
	{
		if(m_actionItem_ScoreX == null)
		{
			return;
		}
		
		// losp break
		if(!string.IsNullOrEmpty(m_actionItem_ScoreX.m_loopFx))
		{
			// Removes the double-score loop, then plays its end effect if it has one.
			DespawnActionFX(m_loopFX_actionScoreX);
		}
		
		// end
		if(!string.IsNullOrEmpty(m_actionItem_ScoreX.m_endFx))
		{
			Transform fxTemp = null;
			SpawnActionFX(ACTION_FX.eEndFX, m_actionItem_ScoreX, out fxTemp);
		}
	}
	
	public void ForcedStopActionFX_DoubleScore()
	{
		if(m_actionItem_ScoreX == null)
		{
			return;
		}
		
		// losp break
		if(!string.IsNullOrEmpty(m_actionItem_ScoreX.m_loopFx))
		{
			// Removes the loop only, with no end effect.
			DespawnActionFX(m_loopFX_actionScoreX);
		}
	}

	
	//---------------------------------------
	// ActionTimeShield
	public void StartActionFX_TimeShield(ItemAction itemAction)
	{
		// [beginFX & loopFX]
		m_actionItem_TimeShield = itemAction;
		
		// begin
		if(!string.IsNullOrEmpty(m_actionItem_TimeShield.m_beginFx))
		{
			Transform fxTemp = null;
			SpawnActionFX(ACTION_FX.eBeginFX, m_actionItem_TimeShield, out fxTemp);
		}
		
		// loop
		if(!string.IsNullOrEmpty(m_actionItem_TimeShield.m_loopFx))
		{
			// Same replace-then-spawn step, using the time-shield handle.
			DespawnActionFX(m_loopFX_actionTimeShield);
			
			SpawnActionFX(ACTION_FX.eLoopFX, m_actionItem_TimeShield, out m_loopFX_actionTimeShield);
		}
	}
	
	public void EndActionFX_TimeShieldFX()
	{
		if(m_actionItem_TimeShield == null)
		{
			return;
		}
		
		// losp break
		if(!string.IsNullOrEmpty(m_actionItem_TimeShield.m_loopFx))
		{
			// Removes the loop, then plays the end effect if it is named.
			DespawnActionFX(m_loopFX_actionTimeShield);
		}
		
		// end
		if(!string.IsNullOrEmpty(m_actionItem_TimeShield.m_endFx))
		{
			Transform fxTemp = null;
			SpawnActionFX(ACTION_FX.eEndFX, m_actionItem_TimeShield, out fxTemp);
		}
	}
	
	public void ForcedStopActionFX_TimeShield()
	{
		if(m_actionItem_TimeShield == null)
		{
			return;
		}
		
		// losp break
		if(!string.IsNullOrEmpty(m_actionItem_TimeShield.m_loopFx))
		{
			DespawnActionFX(m_loopFX_actionTimeShield);
		}
	}
	
		
	//---------------------------------------
	// ActionCoreShield
	public void StartActionFX_CoreShield(ItemAction itemAction)
	{
		// [beginFX & loopFX]
		m_actionItem_CoreShield = itemAction;
		
		// begin
		if(!string.IsNullOrEmpty(m_actionItem_CoreShield.m_beginFx))
		{
			Transform fxTemp = null;
			SpawnActionFX(ACTION_FX.eBeginFX, m_actionItem_CoreShield, out fxTemp);
		}
		
		// loop
		if(!string.IsNullOrEmpty(m_actionItem_CoreShield.m_loopFx))
		{
			// The loop spawned here is stored in, and later despawned from,
			// m_loopFX_actionTimeShield.
			DespawnActionFX(m_loopFX_actionTimeShield);
			
			SpawnActionFX(ACTION_FX.eLoopFX, m_actionItem_CoreShield, out m_loopFX_actionTimeShield);
		}
	}
	
	public void EndActionFX_CoreShieldFX()
	{
		if(m_actionItem_CoreShield == null)
		{
			return;
		}
		
		// losp break
		if(!string.IsNullOrEmpty(m_actionItem_CoreShield.m_loopFx))
		{
			DespawnActionFX(m_loopFX_actionTimeShield);
		}
		
		// end
		if(!string.IsNullOrEmpty(m_actionItem_CoreShield.m_endFx))
		{
			Transform fxTemp = null;
			SpawnActionFX(ACTION_FX.eEndFX, m_actionItem_CoreShield, out fxTemp);
		}
	}
	
	public void ForcedStopActionFX_CoreShield()
	{
		if(m_actionItem_CoreShield == null)
		{
			return;
		}
		
		// losp break
		if(!string.IsNullOrEmpty(m_actionItem_CoreShield.m_loopFx))
		{
			// Removes the loop held in m_loopFX_actionTimeShield, with no end effect.
			DespawnActionFX(m_loopFX_actionTimeShield);
		}
	}
}
