/*
 * Component with empty Start and Update bodies; it performs no work.
 */
using UnityEngine;

public class UIPlay_Result_ModeMissionRank_Control : MonoBehaviour 
{
	void Start() 
	{
	}
	
	void Update() 
	{
	}
}
