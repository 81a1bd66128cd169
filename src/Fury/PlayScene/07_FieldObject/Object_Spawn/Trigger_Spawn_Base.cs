/*
 * Empty MonoBehaviour that Trigger_Spawn_Smart derives from.
 */
using UnityEngine;

public class Trigger_Spawn_Base : MonoBehaviour
{
}
