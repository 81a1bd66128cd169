namespace UnionAssets.FLE
{
	/// <summary>
	/// 이벤트 하나 (dispatchEvent 로 넘겨지는 id / 이름 / 데이터)
	/// </summary>
	public class CEvent
	{
		private int		m_id;
		private string	m_name;
		private object	m_data;

		public CEvent(int id, string name, object data)
		{
			m_id = id;
			m_name = name;
			m_data = data;
		}

		public int id
		{
			get { return m_id; }
		}

		public string name
		{
			get { return m_name; }
		}

		public object data
		{
			get { return m_data; }
		}
	}
}
