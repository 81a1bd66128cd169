/// <summary>
/// 친구 리스트를 받은 뒤 로비에서 친구 아바타를 갱신하는 작업
/// </summary>
public class Task_Friend : CTask
{
	public override void Run()
	{
		Singleton<FriendManager>.GetInstance().Update();
	}
}
