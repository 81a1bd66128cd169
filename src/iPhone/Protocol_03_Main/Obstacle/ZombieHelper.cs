/*
 * Holds per-zombie state for pooled zombies and despawns those left behind. Reused resets hit
 * state, turns colliders on, resets the FSM, AI and collision trigger, and plays the growl. It
 * then starts a repeating check that returns the zombie to the "Zombie" pool once the player is
 * more than m_outDistance ahead on x. OnDisable in the play scene and OnDestroy stop that check.
 * The collision trigger relies on the collider, scoring and friend-death helpers.
 */
using System;
using AI;
using UnityEngine;
using PathologicalGames;

public class ZombieHelper : MonoBehaviour
{
	public ZombieID			m_nid;
    public TriggerPriority  triggerPriority;
    public Trigger_EnemyCollision			enemyCollision;

    public Transform[]	enableColliderList;

    public string       m_SoundBasicGrowl;

	
    public PlayMakerFSM     m_fsmSimpleAI;
    public ZombieSimpleAI   m_simpleAI;

    public int				m_inchantID;

    [NonSerialized]
    public Transform        m_transform;

    [NonSerialized]
    public bool             m_deathAfterHit;
		
    [NonSerialized]
    public Asset_Common.Attaker m_attacker;

    [NonSerialized]
    public Asset_Common.AttackType m_hitType;

    [NonSerialized]
    public DeathZombieFriendDelegate Delegate_deathZombieFriend;

    public float despawnDelayTime = 1.0f;

    private float m_repeatTime = 0.1f;
    private float m_outDistance = 10.0f;

    void OnDestroy()
    {
        triggerPriority     = null;
        enemyCollision     = null;

        m_fsmSimpleAI = null;
        m_simpleAI = null;
        Delegate_deathZombieFriend = null;
        for (int i = 0, max = enableColliderList.Length; i < max; ++i)
            enableColliderList[i] = null;

        EndDistanceChecking();
    }

    void OnDisable()
    {
        if (!GameState.IsPlayScene()) return;
        
        EndDistanceChecking();
      
    }

    public void Reused()
    {
        // m_transform is cached here and nulled by Despawn, and the distance check reads it.
        m_transform     = base.transform;

        m_deathAfterHit = false;
        m_attacker = Asset_Common.Attaker.eNone;
        m_hitType = Asset_Common.AttackType.eNone;
		
        EnableColliderList(true);
        
        m_fsmSimpleAI.SendEvent("REUSED");
		
        m_simpleAI.Reused();

        enemyCollision.Reused();

        // The growl plays only when an AudioSource is attached and a sound name is set.
        if (audio && String.IsNullOrEmpty(m_SoundBasicGrowl) == false)
            AudioManager.Instance.Play(audio, m_SoundBasicGrowl, true);

        StartDistanceChecking();
    }

    public void EnableColliderList(bool enable)
    {
        // Every listed transform must carry a collider, since each one is toggled directly.
        for (int i = 0, max = enableColliderList.Length; i < max; ++i)
            enableColliderList[i].collider.enabled = enable;
    }

    public void DisplayHeadUpScore(bool onlySingleScore, bool inAir, Asset_Common.AttackType atkType)
    {
        // A single score skips combo counting. Otherwise the combo is counted with inAir before
        // the score, which is keyed by m_inchantID.
        if (onlySingleScore)
        {
            ScoreManager.Instance.AddScoreZombie(m_inchantID, atkType);
        }
        else
        {
            ScoreManager.Instance.CountingCombo(inAir, atkType);
            ScoreManager.Instance.AddScoreZombie(m_inchantID, atkType);
        }
    }

    public void Call_DeathZombieFriendDelegate()
    {
        if (Delegate_deathZombieFriend == null)
            return;

        Delegate_deathZombieFriend();
    }

    private void StartDistanceChecking()
    {
        // The guard keeps repeated Reused calls from stacking invokes. Checks start after 1 s and
        // repeat every m_repeatTime (0.1 s by default).
        if (IsInvoking("UpdateDistanceChecking"))
            return;

        InvokeRepeating("UpdateDistanceChecking", 1.0f, m_repeatTime);
    }

    private void UpdateDistanceChecking()
    {
        PlayerDataBase_FieldChar aFieldChar = PlayerDataBase.Instance.m_fieldCharDB;
        if (aFieldChar == null)
            return;

        if (aFieldChar.m_fieldChar.m_dpInstTransform == null)
            return;

        //거리구하기
        float fPlayerDistance   = aFieldChar.m_fieldChar.m_dpInstTransform.position.x;
        float fEnemyDistance    = m_transform.position.x;

        //플레이어가 앞서갈 경우만
        if (fPlayerDistance <= fEnemyDistance) return;

        float fDistance = fPlayerDistance - fEnemyDistance;

        if (fDistance <= m_outDistance) return;
        Despawn();
    }

    private void EndDistanceChecking()
    {
        if (IsInvoking("UpdateDistanceChecking"))
            CancelInvoke("UpdateDistanceChecking");
    }

    private void Despawn()
    {
        if (m_transform == null)
            return;

        // The position is zeroed before the pool takes the zombie back, and m_transform is cleared
        // even when the pool lookup yields nothing.
        SpawnPool pool = PathologicalGames.PoolManager.Pools["Zombie"];
        if (pool)
        {
            m_transform.localPosition = Vector3.zero;
            pool.Despawn(m_transform);
        }

        m_transform = null;
    }

    public enum ZombieID
    {
        eNone,
        eGiant,
    }
}
