namespace Enchant
{
	/// <summary>
	/// 강화(Enchant) 상태 비트 플래그.
	/// Set 할 때 "한 번" 플래그도 함께 켜지며, ClearOnce 로 따로 끈다. (UI 연출 시작 확인용)
	/// </summary>
	public class SState
	{
		private int m_state;
		private int m_stateOnce;

		public void Init()
		{
			m_state = 0;
			m_stateOnce = 0;
		}

		public void Set(int state)
		{
			m_state |= state;
			m_stateOnce |= state;
		}

		public void Clear(int state)
		{
			m_state &= ~state;
			m_stateOnce &= ~state;
		}

		public bool IsOn(int state)
		{
			return (m_state & state) != 0;
		}

		public bool IsOnOnce(int state)
		{
			return (m_stateOnce & state) != 0;
		}

		public void ClearOnce(int state)
		{
			m_stateOnce &= ~state;
		}
	}
}
