using UnityEngine;

public class FrameRate : MonoBehaviour
{
	private float m_fTime = 0;
	private int m_nFPS = 0;
	private int m_nLastFPS = 0;
	
	public UILabel m_Text;

	// Use this for initialization
	void Start ()
	{
		m_fTime = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counts frames inside a one-second window measured from m_fTime, not a rolling average.
		if ((Time.timeSinceLevelLoad - m_fTime) <= 1.0f)
		{
			m_nFPS = m_nFPS + 1;	
		}
		else
		{
			// The +1 counts the frame that crossed the boundary, because m_nFPS is reset below
			// without counting it.
			m_nLastFPS = m_nFPS + 1;
			m_fTime = Time.timeSinceLevelLoad;
			m_nFPS = 0;
			
			m_Text.text = m_nLastFPS.ToString();
		}		
	}
}
