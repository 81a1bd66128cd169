// 문자열 테이블의 한 줄 (text, text2, simple_text)
[System.Serializable]
public class DescText
{
	public string m_text = string.Empty;
	public string m_text2 = string.Empty;
	public string m_text_simple = string.Empty;
}
