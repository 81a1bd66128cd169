/*
 * Returns a pooled field object to its PathologicalGames pool once a timed deadline passes or the
 * main character has moved far enough past it along x. Reused caches the transform and starts a
 * check that first runs after 1 s and then every 0.1 s. Disabling the object in the play scene or
 * destroying it stops the check. After any despawn attempt the cached transform is cleared.
 */
using UnityEngine;
using PathologicalGames;

public class DespawnChecking : MonoBehaviour
{
    public enum PoolObjectType
    {
        eNone = 0,

        eTrigger,
        eZombie,
        eNpc,
        ePet,
        eFX,
        eGear,
        eItem,
        eCombine,
        eObject,
    }

    public PoolObjectType m_poolObjectType = PoolObjectType.eNone;
    /// <summary>
    /// Absolute Time.time deadline set by SetDespawnTime; 0 means no deadline.
    /// </summary>
    public float m_despawnTime = 0.0f;
    private Transform m_transform = null;
    /// <summary>
    /// Distance along x by which the character must lead this object before it is despawned.
    /// </summary>
    public float m_outDistance = 10.0f;

    private float m_repeatTime = 0.1f;
    
    void OnDestroy()
    {
        EndDistanceChecking();
    }

    void OnDisable()
    {
        if ( !GameState.IsPlayScene() ) return;

        EndDistanceChecking();
    }

    public void Reused()
    {
        m_transform = this.transform;

        StartDistanceChecking();
    }

    private void StartDistanceChecking()
    {
        if (IsInvoking("UpdateDistanceChecking")) 
        {
            return;
        }

        InvokeRepeating("UpdateDistanceChecking", 1.0f, m_repeatTime);
    }

    private void UpdateDistanceChecking()
    {
        // If you're exceed spawned time
        if (CheckDespawnTime())
        {
            return;
        }

        // If you`re current disance is exceed main char
        PlayerDataBase_FieldChar FieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (FieldCharDB == null)
        {
            return;
        }

        if (FieldCharDB.m_fieldChar.m_dpInstTransform == null)
        {
            return;
        }
        
        float charX = FieldCharDB.m_fieldChar.m_dpInstTransform.position.x;
        float currentX = m_transform.position.x;

        // Objects level with or ahead of the character stay. Example: character at x 25, object at
        // 12, limit 10 gives 13 > 10, so it despawns.
        if (charX <= currentX)
        {
            return;
        }

        float outDistance = charX - currentX;       //거리차이 계산

        if (outDistance <= m_outDistance)
        {
            return;
        }

        Despawn();
    }

    private void EndDistanceChecking()
    {
        if (IsInvoking("UpdateDistanceChecking"))
        {
            CancelInvoke("UpdateDistanceChecking");
        }
    }

    private void Despawn()
    {
        if (m_transform == null)
        {
            return;
        }

        // Only Npc, Combine, Object, Trigger and FX map to pools; for other types nothing is
        // returned to a pool, yet the transform is still cleared.
        SpawnPool sp = null;
        if (m_poolObjectType == PoolObjectType.eNpc)
        {
            sp = PoolManager.Pools["Npc"];
        }
        else if (m_poolObjectType == PoolObjectType.eCombine)
        {
            sp = PoolManager.Pools["Combine"];
        }
        else if (m_poolObjectType == PoolObjectType.eObject)
        {
            sp = PoolManager.Pools["Object"];
        }
        else if (m_poolObjectType == PoolObjectType.eTrigger)
        {
            sp = PoolManager.Pools["Trigger"];
        }
        else if (m_poolObjectType == PoolObjectType.eFX)
        {
            sp = PoolManager.Pools["FX"];
        }

        if (sp)
        {
            m_transform.localPosition = Vector3.zero;
            sp.Despawn(m_transform);
        }

        m_transform = null;
    }

    private bool CheckDespawnTime()
    {
        if (m_transform == null)
        {
            return false;
        }

        if (m_despawnTime == 0.0f)
        {
            return false;
        }

        if (m_despawnTime < Time.time)
        {
            Despawn();

            // Clearing the deadline keeps the time check from firing again until SetDespawnTime is
            // called.
            m_despawnTime = 0.0f;
            
            return true;
        }

        return false;
    }

    public void SetDespawnTime(float delayTime)
    {
        m_despawnTime = Time.time + delayTime;
    }
}
