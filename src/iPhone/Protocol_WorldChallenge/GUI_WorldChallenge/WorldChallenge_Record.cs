/*
 * Shows the weekly challenge record. SetWeekInfo fills the rank-with-percentile, score and
 * distance labels, keeps the best score and writes the distance into the stage data. While enabled
 * with m_WeekDay assigned, the remaining time is refreshed every second.
 */
using System.Text;
using UnityEngine;

public class WorldChallenge_Record : MonoBehaviour
{
	void OnEnable()
	{
		if ( m_WeekDay == null )
			return;
		
		InvokeRepeating( "UpdateTime", 0.0f, 1.0f );
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}
	
	public void SetWeekInfo( int _Rank, float _Percent, int _Score, int _Distance )
	{
		WeekRankBestScore			           = _Score;

		LocalizeManager aLocalize	           = LocalizeManager.Instance;

		string textString		               = aLocalize.GetText(7001024, false);
		StringBuilder builder	               = new StringBuilder(textString);
		int idx					               = textString.IndexOf("[num]");
		// The localized text must contain "[num]". The first Replace is limited to the 5
		// characters at its first occurrence, so only that one gets the rank, e.g. 12345 shown
		// with group separators. The second Replace fills any remaining placeholders with the
		// rate.
		builder.Replace( "[num]", string.Format("{0:n0}", _Rank), idx, 5);
		builder.Replace( "[num]", CommonUtility.GetRankRate( _Percent ) );

		m_WeekRank.text				           = builder.ToString();
		m_WeekRank.font				           = aLocalize.GetFont();
		
		m_WeekScore.text			           = Asset_Common.GetReplaceTextNum( LocalizeManager.Instance.GetText(7001025, false), string.Format("{0:n0}", _Score) );
		m_WeekScore.font			           = aLocalize.GetFont();
		
		m_WeekDistance.text			           = string.Format("{0:n0}m", _Distance  );
		
		PlayerDataBase.Instance.m_fieldStageDB.StageBestDistance = _Distance;
	}

	void UpdateTime()
	{
		string time                            = string.Empty;
			
		CommonTime.GetRemainTime( ref time );

		m_WeekDay.text                         = time; 
		m_WeekDay.font                         = LocalizeManager.Instance.GetFont();
	}
	
	public int WeekRankBestScore	{ get; set; }

    public UILabel m_WeekDay;
	public UILabel m_WeekRank;
	public UILabel m_WeekScore;
	public UILabel m_WeekDistance;
}
