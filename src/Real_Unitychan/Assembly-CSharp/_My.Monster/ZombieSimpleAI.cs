/*
 * Drives a zombie's staged reaction to the player by polling how far apart the two are along the x
 * axis and sending a named event to the PlayMaker FSM on the same object when the player comes
 * within a stage's range. Each stage runs as its own coroutine, started and stopped by name, and
 * stages chain: wakeup (types eR and eF) or sniff hands off to detect, detect hands off to slip
 * for eJS or jump attack for eJ, and slip hands off to jump attack. Each stage has an enable
 * switch, a range and a poll interval, and its is-flag latches true once the stage fires. Reused
 * must run first, because it caches the player and FSM references that every range check reads.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZombieSimpleAI : MonoBehaviour
{
	/// <summary>
	/// Picks the entry stage in ReusedSimpleAI and the stage that follows detection in
	/// CheckDetectRange.
	/// </summary>
	public ZombieSimpleAI.SimpleAIType m_simpleAIType;

	/// <summary>
	/// Every Reused* method checks this switch. Clearing it blocks new stages from starting,
	/// including chained ones, but leaves coroutines that are already polling running.
	/// </summary>
	public bool activeSimpleAI = true;

	/// <summary>
	/// Ranges are world-unit distances along x only. Interval fields are poll periods in seconds.
	/// </summary>
	public float wakeupRange = 9.5f;

	public float wakeupIntervalTime = 0.2f;

	public bool activeWakeup = false;

	public bool activeSniff = true;

	public float sniffRange = 20f;

	public float sniffIntervalTime = 0.2f;

	public bool activeDetect = true;

	public float detectRange = 15f;

	public float detectIntervalTime = 0.2f;

	public bool activeJumpAttack = false;

	public float jumpAttackRange = 5.8f;

	public float jumpAttackIntervalTime = 0.2f;

	public bool activeSlip = false;

	public float slipRange = 7f;

	public float slipIntervalTime = 0.2f;

	[NonSerialized]
	public bool isWakeup = false;

	[NonSerialized]
	public bool isSniff = false;

	[NonSerialized]
	public bool isDetect = false;

	[NonSerialized]
	public bool isJumpAttack = false;

	[NonSerialized]
	public bool isSlip = false;

	private GameObject myPlayer;

	private Transform transformMyPlayer;

	private Transform m_transform;

	private PlayMakerFSM m_zombieFSM;

	private void OnDestroy()
	{
		this.myPlayer = null;
		this.transformMyPlayer = null;
		this.m_zombieFSM = null;
	}

	private void OnDisable()
	{
		if (!GameState.IsPlayScene())
		{
			return;
		}
		this.StopAll();
	}

	/// <summary>
	/// Takes the player object and transform from the field-character database and leaves the old
	/// references in place when the database is null. It then caches this transform and the FSM,
	/// stops every heartbeat, forces the AI on, and restarts from the entry stage.
	/// </summary>
	public void Reused()
	{
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (fieldCharDB != null)
		{
			this.myPlayer = fieldCharDB.m_fieldChar.m_dpInstance;
			this.transformMyPlayer = fieldCharDB.m_fieldChar.m_dpInstTransform;
		}
		this.m_transform = base.transform;
		this.m_zombieFSM = base.GetComponent<PlayMakerFSM>();
		if (this.m_zombieFSM == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[いき] zombieFSM あｂ null", null);
		}
		this.StopAll();
		this.StartSimpleAI();
		this.ReusedSimpleAI();
	}

	public void StopSimpleAI()
	{
		this.activeSimpleAI = false;
	}

	public void StartSimpleAI()
	{
		this.activeSimpleAI = true;
	}

	public void ReusedSimpleAI()
	{
		if (!this.activeSimpleAI)
		{
			return;
		}
		// eR and eF start at wakeup. Every other type starts at sniff when it is enabled, and at
		// detect otherwise.
		if (this.m_simpleAIType == ZombieSimpleAI.SimpleAIType.eR || this.m_simpleAIType == ZombieSimpleAI.SimpleAIType.eF)
		{
			this.ReusedWakeup();
		}
		else if (this.activeSniff)
		{
			this.ReusedSniff();
		}
		else
		{
			this.ReusedDetect();
		}
	}

	/// <summary>
	/// Stops coroutines by method name. This matches them because the StartCoroutine* helpers start
	/// them with the string overload.
	/// </summary>
	public void StopAll()
	{
		this.StopWakeup();
		this.StopSniff();
		this.StopDetect();
		this.StopJumpAttack();
		this.StopSlip();
	}

	public void StopWakeup()
	{
		base.StopCoroutine("HeartbeatWakeup");
	}

	public void ReusedWakeup()
	{
		if (!this.activeSimpleAI)
		{
			return;
		}
		if (!this.activeWakeup)
		{
			return;
		}
		// The latch must be cleared first, otherwise HeartbeatWakeup's loop test would end the
		// coroutine before any check ran.
		this.isWakeup = false;
		this.StartCoroutineWakeup();
	}

	private void CheckWakeupRange()
	{
		// Without a cached player, the check returns without latching, so the heartbeat keeps
		// polling at its interval.
		if (this.myPlayer == null)
		{
			return;
		}
		if (this.isWakeup)
		{
			return;
		}
		float x = this.transformMyPlayer.position.x;
		float x2 = this.m_transform.position.x;
		// Compares the squared x distance with the squared range, which avoids taking an absolute
		// value. For example, with the player at x=3 and the zombie at x=12, 9*9=81 is at most
		// 9.5*9.5=90.25, so the zombie wakes. Y and z are ignored.
		float num = x2 - x;
		float num2 = num * num;
		float num3 = this.wakeupRange * this.wakeupRange;
		if (num2 <= num3)
		{
			this.isWakeup = true;
			this.m_zombieFSM.SendEvent("ENEMY WAKEUP ON");
		}
		else
		{
			this.isWakeup = false;
		}
		if (this.isWakeup)
		{
			// Ends the polling right away and hands control to the detect stage, which re-arms
			// itself.
			base.StopCoroutine("HeartbeatWakeup");
			this.ReusedDetect();
		}
	}

	private void StartCoroutineWakeup()
	{
		// Restarting instead of adding a second coroutine keeps at most one heartbeat per stage,
		// even when this is called repeatedly.
		base.StopCoroutine("HeartbeatWakeup");
		base.StartCoroutine("HeartbeatWakeup");
	}

	private IEnumerator HeartbeatWakeup()
	{
		// Checks once straight away, then once every wakeupIntervalTime seconds until the latch is
		// set.
		while (!this.isWakeup)
		{
			this.CheckWakeupRange();
			yield return new WaitForSeconds(this.wakeupIntervalTime);
		}
		yield break;
	}

	public void StopSniff()
	{
		base.StopCoroutine("HeartbeatSniff");
	}

	public void ReusedSniff()
	{
		if (!this.activeSimpleAI)
		{
			return;
		}
		if (!this.activeSniff)
		{
			return;
		}
		this.isSniff = false;
		this.StartCoroutineSniff();
	}

	/// <summary>
	/// Uses the same x-only squared test as CheckWakeupRange, but with sniffRange. On success it
	/// stops its own heartbeat and moves on to detect.
	/// </summary>
	private void CheckSniffRange()
	{
		if (this.myPlayer == null)
		{
			return;
		}
		if (this.isSniff)
		{
			return;
		}
		float x = this.transformMyPlayer.position.x;
		float x2 = this.m_transform.position.x;
		float num = x2 - x;
		float num2 = num * num;
		float num3 = this.sniffRange * this.sniffRange;
		if (num2 <= num3)
		{
			this.isSniff = true;
			this.m_zombieFSM.SendEvent("ENEMY SNIFF ON");
		}
		else
		{
			this.isSniff = false;
		}
		if (this.isSniff)
		{
			base.StopCoroutine("HeartbeatSniff");
			this.ReusedDetect();
		}
	}

	private void StartCoroutineSniff()
	{
		base.StopCoroutine("HeartbeatSniff");
		base.StartCoroutine("HeartbeatSniff");
	}

	private IEnumerator HeartbeatSniff()
	{
		while (!this.isSniff)
		{
			this.CheckSniffRange();
			yield return new WaitForSeconds(this.sniffIntervalTime);
		}
		yield break;
	}

	public void StopDetect()
	{
		base.StopCoroutine("HeartbeatDetect");
	}

	public void ReusedDetect()
	{
		if (!this.activeSimpleAI)
		{
			return;
		}
		if (!this.activeDetect)
		{
			return;
		}
		this.isDetect = false;
		this.StartCoroutineDetect();
	}

	private void CheckDetectRange()
	{
		if (this.myPlayer == null)
		{
			return;
		}
		if (this.isDetect)
		{
			return;
		}
		float x = this.transformMyPlayer.position.x;
		float x2 = this.m_transform.position.x;
		float num = x2 - x;
		float num2 = num * num;
		float num3 = this.detectRange * this.detectRange;
		if (num2 <= num3)
		{
			this.isDetect = true;
			this.m_zombieFSM.SendEvent("ENEMY DETECT ON");
		}
		else
		{
			this.isDetect = false;
		}
		if (this.isDetect)
		{
			base.StopCoroutine("HeartbeatDetect");
			// After detection, eJS moves to slip and eJ moves to jump attack. Other types go no
			// further. Both follow-up stages are still gated by their own enable flags, which
			// default to false.
			if (this.m_simpleAIType == ZombieSimpleAI.SimpleAIType.eJS)
			{
				this.ReusedSlip();
			}
			else if (this.m_simpleAIType == ZombieSimpleAI.SimpleAIType.eJ)
			{
				this.ReusedJumpAttack();
			}
		}
	}

	private void StartCoroutineDetect()
	{
		base.StopCoroutine("HeartbeatDetect");
		base.StartCoroutine("HeartbeatDetect");
	}

	private IEnumerator HeartbeatDetect()
	{
		while (!this.isDetect)
		{
			this.CheckDetectRange();
			yield return new WaitForSeconds(this.detectIntervalTime);
		}
		yield break;
	}

	public void StopJumpAttack()
	{
		base.StopCoroutine("HeartbeatJumpAttack");
	}

	public void ReusedJumpAttack()
	{
		if (!this.activeSimpleAI)
		{
			return;
		}
		if (!this.activeJumpAttack)
		{
			return;
		}
		this.isJumpAttack = false;
		this.StartCoroutineJumpAttack();
	}

	private void CheckJumpAttackRange()
	{
		if (this.myPlayer == null)
		{
			return;
		}
		if (this.isJumpAttack)
		{
			return;
		}
		float x = this.transformMyPlayer.position.x;
		float x2 = this.m_transform.position.x;
		float num = x2 - x;
		float num2 = num * num;
		float num3 = this.jumpAttackRange * this.jumpAttackRange;
		if (num2 <= num3)
		{
			this.isJumpAttack = true;
			this.m_zombieFSM.SendEvent("ENEMY JUMPATTACK ON");
		}
		else
		{
			this.isJumpAttack = false;
		}
		if (this.isJumpAttack)
		{
			// Jump attack is the final stage. Once it fires, nothing else polls until some Reused*
			// call re-arms a stage.
			base.StopCoroutine("HeartbeatJumpAttack");
		}
	}

	private void StartCoroutineJumpAttack()
	{
		base.StopCoroutine("HeartbeatJumpAttack");
		base.StartCoroutine("HeartbeatJumpAttack");
	}

	private IEnumerator HeartbeatJumpAttack()
	{
		while (!this.isJumpAttack)
		{
			this.CheckJumpAttackRange();
			yield return new WaitForSeconds(this.jumpAttackIntervalTime);
		}
		yield break;
	}

	public void StopSlip()
	{
		base.StopCoroutine("HeartbeatSlip");
	}

	public void ReusedSlip()
	{
		if (!this.activeSimpleAI)
		{
			return;
		}
		if (!this.activeSlip)
		{
			return;
		}
		this.isSlip = false;
		this.StartCoroutineSlip();
	}

	private void CheckSlipRange()
	{
		if (this.myPlayer == null)
		{
			return;
		}
		if (this.isSlip)
		{
			return;
		}
		float x = this.transformMyPlayer.position.x;
		float x2 = this.m_transform.position.x;
		float num = x2 - x;
		float num2 = num * num;
		float num3 = this.slipRange * this.slipRange;
		if (num2 <= num3)
		{
			this.isSlip = true;
			this.m_zombieFSM.SendEvent("ENEMY SLIP ON");
		}
		else
		{
			this.isSlip = false;
		}
		if (this.isSlip)
		{
			base.StopCoroutine("HeartbeatSlip");
			// Slip hands off straight to jump attack and does not go back through detect.
			this.ReusedJumpAttack();
		}
	}

	private void StartCoroutineSlip()
	{
		base.StopCoroutine("HeartbeatSlip");
		base.StartCoroutine("HeartbeatSlip");
	}

	private IEnumerator HeartbeatSlip()
	{
		while (!this.isSlip)
		{
			this.CheckSlipRange();
			yield return new WaitForSeconds(this.slipIntervalTime);
		}
		yield break;
	}

	public enum SimpleAIType
	{
		eNone,
		eA,
		eAF,
		eAF2,
		eC,
		eCS,
		eJ,
		eJS,
		eR,
		eF,
		eMax
	}
}
