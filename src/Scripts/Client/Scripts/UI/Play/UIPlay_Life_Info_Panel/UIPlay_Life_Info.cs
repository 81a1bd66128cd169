/*
 * An empty component with no fields or logic of its own.
 */
using UnityEngine;

public class UIPlay_Life_Info : MonoBehaviour 
{
	
}
