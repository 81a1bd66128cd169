/// <summary>
/// 좀비가 된 친구 : 한 판에 한 번 나온다
/// </summary>
[System.Serializable]
public class FieldZombieFriend
{
	private bool m_isActive = false;

	public bool CanActive()
	{
		return (m_isActive == false);
	}

	public void Active()
	{
		m_isActive = true;
	}

	public void Reset()
	{
		m_isActive = false;
	}
}
