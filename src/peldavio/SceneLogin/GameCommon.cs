using System.Text;

/// <summary>
/// 게임 전체에서 같이 쓰는 것들 (문자열 조합용 StringBuilder : 매번 new 하지 않도록)
/// </summary>
public class GameCommon
{
	private static GameCommon m_Instance = null;

	public StringBuilder m_stringBuilder32 = new StringBuilder(32);
	public StringBuilder m_stringBuilder64 = new StringBuilder(64);

	public static GameCommon Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new GameCommon();
			}
			return m_Instance;
		}
	}
}
