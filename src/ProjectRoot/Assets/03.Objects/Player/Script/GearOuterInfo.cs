using UnityEngine;
/* --> Gear Struct <-- */
[System.Serializable]
public struct GearOuterInfo //기어 착용 시 OuterSetInfo
{
	public bool active;			//기어 착용 여부
	public int type;			//기어 종류
	public float gravity;		//Reserve

	//값 넣어주기
	public void InitField()
	{
		active		= false;
		// Set -1 explicitly, since a default struct leaves type at 0.
		type		= -1;
		gravity		= 0.0f;
	}
}
