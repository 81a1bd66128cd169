/*
 * Shows three optional result labels: a perfect marker, a score line and a bonus line. Each Init
 * and Display method returns at once when its label is unassigned, so any subset can be wired up.
 * Awake prepares all three labels before anything is shown.
 */
using UnityEngine;

public class UIPlay_Delivery_Display_Control : MonoBehaviour
{
	public UICommon_Label m_labelPerfect;
	public UICommon_Label m_labelScore;
	public UICommon_Label m_labelBonus;
	
	void Awake ()
	{
		InitPerfect ();
		InitScore ();
		InitBonus ();
	}
	public void InitPerfect ()
	{
		if( m_labelPerfect == null )
		{
			return;
		}
		m_labelPerfect.Init (true);
	}
	public void InitScore ()
	{
		if( m_labelScore == null )
		{
			return;
		}
		m_labelScore.Init (true);
	}
	public void InitBonus ()
	{
		if( m_labelBonus == null )
		{
			return;
		}
		m_labelBonus.Init (true);
	}
	
	public void DisplayPerfect ()
	{
		if( m_labelPerfect == null )
		{
			return;
		}
		m_labelPerfect.DisplayLabel ();
	}
	public void DisplayScore (int score)
	{
		if( m_labelScore == null )
		{
			return;
		}
		// A localized prefix comes before the score, which is formatted with n0. Under an English
		// culture, 12345 becomes "12,345". The bonus line below uses the same format but puts the
		// number on its own line.
		string str = string.Format ("{0} {1:n0}", LocalizeManager.Instance.GetText (3118, false), score);
		m_labelScore.SetLabelText (str, true);
	}
	public void DisplayBonus (int score)
	{
		if( m_labelBonus == null )
		{
			return;
		}
		string str = string.Format ("{0}\n {1:n0}", LocalizeManager.Instance.GetText (3089, false), score);
		m_labelBonus.SetLabelText (str, true);
	}
}
