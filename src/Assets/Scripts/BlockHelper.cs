using UnityEngine;
using PathologicalGames;


// 블록 이펙트 처리.
public class BlockHelper : MonoBehaviour
{
	/// <summary>
	/// Public so it can be set in the Inspector. Nothing here assigns it.
	/// </summary>
	public Transform	blockJointEnd;
	
}
