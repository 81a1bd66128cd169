/*
 * Returns this trigger's parent to the named PathologicalGames spawn pool when other code calls
 * TriggerEnter.
 */
using UnityEngine;
using PathologicalGames;

public class Trigger_Despawn : MonoBehaviour 
{
  public Transform m_helper;

  public string poolName = string.Empty;
  private Transform m_transform;

  //-----------------------------------------
  private void Awake()
  {
    m_transform = transform;
  }

  //-----------------------------------------
  public void TriggerEnter()
  {
    // With m_helper assigned, nothing is despawned for any poolName.
    if( m_helper ) //npc delivery
    {
      if(poolName == "Object")
      {
      }
      else if(poolName == "Zombie")
      {
        //none
      }
    }
    else
    {
      //common
      SpawnPool pool = PoolManager.Pools[poolName];
      if (pool)
      {
        // Reset before Despawn so the pooled object keeps no leftover offset.
        m_transform.parent.localPosition = Vector3.zero;
        pool.Despawn(m_transform.parent);
      }
    }
  }
}
