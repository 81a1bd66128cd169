/*
 * Gives lazy access to one QBPoolManager component, creating a host GameObject when the scene has
 * none, and despawns everything in seven named pools on ClearAll.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class QBPoolManager : MonoBehaviour {

  private static QBPoolManager instance = null;

  public static QBPoolManager Instance
  {
	get
	{
		if(instance == null)
		{
			// A scene search runs only while nothing is cached, so an existing component is reused
			// before a new one is created.
			instance = FindObjectOfType (typeof(QBPoolManager)) as QBPoolManager;
			if(instance == null)
			{
				instance = new GameObject("QBPoolManager", typeof(QBPoolManager)).GetComponent<QBPoolManager>();
			}
		}
		return instance;
	}
  }

  private void OnDestroy()
  {
		// Dropping the cached reference makes the next Instance call search for or build a
		// replacement.
		instance = null;
  }

  public void ClearAll()
  {
    DespawnAllForPoolManager();
  }

	private void DespawnAllForPoolManager()
	{
		PoolManager.Pools ["FX"].DespawnAll ();
		PoolManager.Pools ["Trigger"].DespawnAll ();
		PoolManager.Pools ["Zombie"].DespawnAll ();
		PoolManager.Pools ["Npc"].DespawnAll ();
		PoolManager.Pools ["Item"].DespawnAll ();
		PoolManager.Pools ["Combine"].DespawnAll ();
		PoolManager.Pools ["Object"].DespawnAll ();
	}
}
