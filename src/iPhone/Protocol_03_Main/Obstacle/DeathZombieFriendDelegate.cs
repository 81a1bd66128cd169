namespace AI
{
	// 좀비가 된 친구가 쓰러졌을 때 (ZombieHelper.Call_DeathZombieFriendDelegate)
	public delegate void DeathZombieFriendDelegate();
}
