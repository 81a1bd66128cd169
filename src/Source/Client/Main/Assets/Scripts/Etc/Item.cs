/*
 * Empty component with no members; attaching it adds no behaviour.
 */
using UnityEngine;

public class Item : MonoBehaviour 
{
	
}
