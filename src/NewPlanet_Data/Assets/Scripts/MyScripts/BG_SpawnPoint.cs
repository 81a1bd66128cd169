/*
 * On Start, picks one entry of spawnPrefab, at random when there are several, and does nothing
 * when the array is empty.
 */
using UnityEngine;

public class BG_SpawnPoint : MonoBehaviour
{
	public Transform[] spawnPrefab;

	void Start()
	{
		if( spawnPrefab.Length == 0 )
		{
			return;
		}

		Transform _SpawnPrefab = null;

		if( spawnPrefab.Length > 1 )
		{
			var _TotalCount = spawnPrefab.Length;
			// The upper bound is exclusive, so three entries give an index of 0, 1 or 2.
			var _Select = Random.Range( 0, _TotalCount );
			_SpawnPrefab = spawnPrefab[_Select];
		}
		else
		{
			_SpawnPrefab = spawnPrefab[0];
		}
	}
}
