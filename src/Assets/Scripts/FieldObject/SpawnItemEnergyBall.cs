/*
 * Marks a spawn point where energy balls are allowed to spawn.
 */
using UnityEngine;

public class SpawnItemEnergyBall : MonoBehaviour
{
	public bool isSpawnItemEnergyBall = false;
}
