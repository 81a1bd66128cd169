using UnityEngine;

/// <summary>
/// 좀비가 된 친구 : 쓰러뜨리면 친구를 구한다
/// </summary>
public class Object_ZombieFriendControl : MonoBehaviour
{
	public ZombieHelper m_zombieHelper;

	// 머리 위 사진 위치
	public Transform m_photoPoint;

	void OnDestroy()
	{
		m_zombieHelper = null;
		m_photoPoint = null;
	}

	public void Spawn()
	{
		PlayerDataBase_FieldStage stageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if (stageDB != null)
		{
			stageDB.m_fieldZombieFriend.Active();
		}

		m_zombieHelper.Reused();
		m_zombieHelper.Delegate_deathZombieFriend = DeathZombieFriend;

		UIPlay_HeadUp_Photo_Control photoControl = UIPlay_HeadUp_Photo_Control.Instance;
		photoControl.SetRandomNpcPhoto();
		photoControl.SetAttachTarget(m_photoPoint);
	}

	// 친구 구출
	private void DeathZombieFriend()
	{
		m_zombieHelper.Delegate_deathZombieFriend = null;

		UIPlay_Display_SavingFriend_Control.Instance.Show();
	}
}
