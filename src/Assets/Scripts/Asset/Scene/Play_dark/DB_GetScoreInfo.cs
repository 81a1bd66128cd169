/*
 * Keeps the run's total score bonus as a fraction. When m_onScoreDisplay is set, OnGUI draws it in
 * a window covering the top-left third of the screen.
 */
using UnityEngine;

[System.Serializable]
public class DB_GetScoreInfo
{
	public bool		m_onScoreDisplay = false;
    private float	m_totalScorePercent = 0f;
	
	public DB_GetScoreInfo()
	{
        
	}

    /// <summary>
    /// 총획득 Percent
    /// </summary>
    public float TotalScorePercent { set { m_totalScorePercent = value; } get { return m_totalScorePercent; } }
	
	public void Awake()
	{
		
	}
	
	public void Start()
	{
		
	}
	
	public void Destroy()
	{		
		
	}
	
	public void OnGUI()
	{
		if(m_onScoreDisplay == false)
			return;
			
		GUILayout.BeginArea(new Rect(0, 0, Screen.width/3, Screen.height/3), "Score Info", GUI.skin.window);

        // The stored fraction is scaled to a percent, so 0.25 is shown as 25%.
        GUILayout.Label(string.Format("총 획득점수 증가 퍼센트 : {0}%", m_totalScorePercent * 100f));
		
		GUILayout.EndArea();
		
	}
	
}
