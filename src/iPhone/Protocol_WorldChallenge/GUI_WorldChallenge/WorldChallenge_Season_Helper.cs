/*
 * Fills the season panel with the season number, rank, rank with percentile, trophy count and tier
 * emblem. Nothing changes when NetManager has no user data.
 */
using System;
using Shared;
using System.Text;
using UnityEngine;

public class WorldChallenge_Season_Helper : MonoBehaviour
{
	public UILabel			m_LabelSeason;
	public UILabel 			m_LabelSeasonRank_Percent;
	public UILabel			m_LabelSeasonRank;
	public UISprite			m_SpriteEmblem;
	public UILabel			m_LabelNumber;
	public UILabel			m_LabelTrophy;
	
	public Vector3[] 		m_SpriteScale;
	
	public void SetSeasonInfo( int _Rank, float _Percent, int _Trophy, Tier_Detail _Tier )
	{
		CUserData aUserData = NetManager.Instance.UserData;
		if (aUserData == null)
			return;
		
		m_LabelSeason.text = string.Format( "SEASON {0}" , aUserData.SeasonNumber );
		
		m_LabelSeasonRank.text = Asset_Common.GetReplaceTextNum( LocalizeManager.Instance.GetText(3031009, false), string.Format( "{0:n0}", _Rank ) );
		
		string textString		               = LocalizeManager.Instance.GetText(7001024, false);
		StringBuilder builder	               = new StringBuilder(textString);
		int idx					               = textString.IndexOf("[num]");
		// Uses the same placeholder scheme as the weekly record: the first "[num]" gets the rank,
		// and the rest get the rate.
		builder.Replace( "[num]", string.Format("{0:n0}", _Rank), idx, 5);
		builder.Replace( "[num]", CommonUtility.GetRankRate( _Percent ) );
		m_LabelSeasonRank_Percent.text = builder.ToString();
		
		m_LabelTrophy.text = string.Format("{0:n0}", _Trophy);
		
		// Tier IDs map to scale entries by tens: ID 30 gives index 2. IDs below 10 give a negative
		// index and keep the current scale.
		int index					= (_Tier.ID / 10) - 1;
		if( index >= 0 )
			m_SpriteEmblem.transform.localScale	= m_SpriteScale[index];
		
		TierManager.SetTierFrame( _Tier, m_SpriteEmblem, m_LabelNumber, false );
	}
}
