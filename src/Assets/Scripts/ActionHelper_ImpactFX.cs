/*
 * Holds a spawn-point Transform set in the Inspector and has no behaviour of its own.
 */
using UnityEngine;


public class ActionHelper_ImpactFX : MonoBehaviour
{
public Transform	m_spawnPoint;



}
