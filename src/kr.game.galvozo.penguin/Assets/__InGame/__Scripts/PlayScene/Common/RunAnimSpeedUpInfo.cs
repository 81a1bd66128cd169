/*
 * Serializable list of run animation speeds; Init resets the index to 0 and the current speed to
 * 1.
 */
using UnityEngine;


[System.Serializable]
public class RunAnimSpeedUpInfo
{
	public float[] runAnimSpeedList;
	
	[System.NonSerialized]
	public int itorRunAnim;
	public float currentRunAnim = 1;
	
	public void Init()
	{
		itorRunAnim = 0;
		currentRunAnim = 1;
	}
}
