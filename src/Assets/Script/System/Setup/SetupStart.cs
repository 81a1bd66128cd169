/*
 * Empty component that declares no members and adds no behavior of its own.
 */
using UnityEngine;

public class SetupStart : MonoBehaviour
{
}
