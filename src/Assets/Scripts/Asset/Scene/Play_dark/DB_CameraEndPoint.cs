using UnityEngine;

namespace PlayerDataInDB
{
	/// <summary>
	/// 스테이지 끝에서 카메라가 이동할 지점
	/// </summary>
	[System.Serializable]
	public class DB_CameraEndPoint
	{
		// 캐릭터 위치에서의 오프셋
		public Vector3 m_offset;
		// 이동 시간
		public float m_moveTime;

		[System.NonSerialized]
		public Vector3 m_endPoint;
	}
}
