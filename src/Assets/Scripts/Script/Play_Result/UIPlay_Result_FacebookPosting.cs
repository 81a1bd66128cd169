/*
 * Keeps a checkbox in step with the stored Key_FacebookPosting flag. Start loads it, and a missing
 * key reads as 0 (unchecked). OnActivate saves 1 or 0 through CommonUtility.SaveCache.
 */
using UnityEngine;

public class UIPlay_Result_FacebookPosting : MonoBehaviour 
{
	////////////////////////////////////////
	public UICheckbox		m_uiCheckbox;
	////////////////////////////////////////
	void Start() 
	{
		m_uiCheckbox.isChecked = ( PlayerPrefs.GetInt( "Key_FacebookPosting" ) == 1 );	
	}

	void OnActivate()
	{
		if( m_uiCheckbox.isChecked == true )
		{
			CommonUtility.SaveCache( "Key_FacebookPosting", 1 );
		}
		else
		{
			CommonUtility.SaveCache( "Key_FacebookPosting", 0 );
		}
	}
}
