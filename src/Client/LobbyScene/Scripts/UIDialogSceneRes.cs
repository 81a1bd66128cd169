/*
 * Draws dialog lines on a left and a right side panel, each with a character portrait, a name and
 * typed line text. DoTweenPos routes each DialogUnit by side. If the unit has the character
 * already shown, it only gets a new line. If the side is empty, the character is placed and
 * tweened. If another character is showing, the unit is stored and the old character is tweened
 * out, and the tween's finish message places the stored unit. The current character on each side
 * is kept in two fields, where eMax means empty. When one side starts a line, the other side's
 * line is cleared, so only one speaker shows text at a time.
 */
using UnityEngine;

[System.Serializable]
public class UIDialogSceneRes_TweenAlpha
{
	public TweenAlpha					m_ta = null;
	
	/// <summary>
	/// Tweens from the current alpha to 1 or to 0. The tween isn't restarted when it is already at
	/// the target.
	/// </summary>
	public void DoTweenAlphaLine( bool show )
	{
		if( show )
		{
			if( m_ta.alpha != 1.0f )
			{
				m_ta.enabled = true;
				m_ta.from = m_ta.alpha;
				m_ta.to = 1.0f;
				m_ta.Reset();	
			}
		}
		else
		{			
			if( m_ta.alpha != 0.0f )
			{
				m_ta.enabled = true;
				m_ta.from = m_ta.alpha;
				m_ta.to = 0.0f;
				m_ta.Reset();	
			}
		}
	}
}

[System.Serializable]
public class UIDialogSceneRes_TweenAlphaGroup
{
	public UIDialogSceneRes_TweenAlpha[]		m_taGroup;
	
	public void Show( bool show )
	{
		for( int i=0, max=m_taGroup.Length; i<max; ++i )
		{
			m_taGroup[i].DoTweenAlphaLine( show );
		}
	}
}

[System.Serializable]
public class UIDialogSceneRes_Sprite
{
	public string					m_name;
	public Vector3					m_pos;
}

[System.Serializable]
public class UIDialogSceneRes_Marionette
{
	public int						m_nameTid;
	public UIDialogSceneRes_Sprite	m_spriteMain;
	public UIDialogSceneRes_Sprite	m_spriteFace;
	public UIDialogSceneRes_Sprite[]	m_spriteFaces;
	public bool						m_pixelPerfect = true;
}

public class UIDialogSceneRes : MonoBehaviour
{
	public UIPanel					m_panel;
	public UIDialogSceneRes_Side	m_sideLeft;
	public UIDialogSceneRes_Side	m_sideRight;
	
	public UIDialogSceneRes_Marionette[]	m_marionetteList;
	
	/// <summary>
	/// Unit waiting for the outgoing tween to finish before its character is placed. It is null
	/// when no swap is pending.
	/// </summary>
	private DialogUnit m_newLeftDialogUnit;
	private DialogUnit m_newRightDialogUnit;
	
	/// <summary>
	/// eMax marks that no character is shown, which makes the next unit place its character
	/// directly.
	/// </summary>
	private DialogEnum.Marionette m_currentLeftMarionette = DialogEnum.Marionette.eMax;
	private DialogEnum.Marionette m_currentRightMarionette = DialogEnum.Marionette.eMax;
	
	public void Show()
	{
		m_panel.alpha = 1;
	}
	
	public void Hide()
	{
		m_panel.alpha = 0;
	}
	
	public void EndDialogSceneRes()
	{
		m_currentLeftMarionette = DialogEnum.Marionette.eMax;
		m_currentRightMarionette = DialogEnum.Marionette.eMax;
		
		m_newLeftDialogUnit = null;
		m_newRightDialogUnit = null;
		
		m_sideLeft.EndSide();
		m_sideRight.EndSide();
	}
	
	public void StartDialogSceneRes()
	{
	}
	
	public void DoTweenPos( DialogUnit du )
	{
		// Units whose side is eNone are ignored.
		switch( du.m_side )
		{
		case DialogEnum.Side.eLeft:
		{
			CheckLeftSide( du );
		} break;
		
		case DialogEnum.Side.eRight:
		{
			CheckRightSide( du );
		} break;		
		}
	}
	
	private void CheckLeftSide( DialogUnit du )
	{
		if( m_currentLeftMarionette == du.m_marionette )
		{
			SetLeftLine( du );
		}
		else
		{
			if( m_currentLeftMarionette == DialogEnum.Marionette.eMax )
			{
				SetLeftSide( du );
				m_sideLeft.DoTweenPos( false );
			}
			else
			{
				// The tween sends OnSetLeftNewMarionette by name when it finishes. If another
				// different character arrives before then, only the latest unit is kept.
				m_newLeftDialogUnit = du;
				m_sideLeft.DoTweenPos( true, this.gameObject, "OnSetLeftNewMarionette" );
				m_sideLeft.LineClear();
			}
		}
	}
	
	private void CheckRightSide( DialogUnit du )
	{
		if( m_currentRightMarionette == du.m_marionette )
		{
			SetRightLine( du );
		}
		else
		{
			if( m_currentRightMarionette == DialogEnum.Marionette.eMax )
			{
				SetRightSide( du );
				m_sideRight.DoTweenPos( false );
			}
			else
			{
				m_newRightDialogUnit = du;
				m_sideRight.DoTweenPos( true, this.gameObject, "OnSetRightNewMarionette" );
				m_sideRight.LineClear();
			}
		}
	}
	
	private void OnSetLeftNewMarionette()
	{
		// Null when EndDialogSceneRes ran before the tween finished, in which case nothing is
		// placed.
		if( m_newLeftDialogUnit == null )
		{
			return;
		}
		
		SetLeftSide( m_newLeftDialogUnit );
		
		m_newLeftDialogUnit = null;
		
		// This is the same call used when a first character is placed on an empty side.
		m_sideLeft.DoTweenPos( false );
	}
	
	private void OnSetRightNewMarionette()
	{
		if( m_newRightDialogUnit == null )
		{
			return;
		}
		
		SetRightSide( m_newRightDialogUnit );
		
		m_newRightDialogUnit = null;
		
		m_sideRight.DoTweenPos( false );
	}
	
	/// <summary>
	/// The marionette value is used as an index into m_marionetteList, so that list needs an entry
	/// for each value below eMax, in enum order. Sets the sprites and the localized name, then the
	/// line.
	/// </summary>
	private void SetLeftSide( DialogUnit du )
	{
		if( m_currentLeftMarionette == du.m_marionette )
		{
			return;
		}
		
		m_currentLeftMarionette = du.m_marionette;
		
		int ID = (int)du.m_marionette;
		
		UIDialogSceneRes_Marionette marionette = m_marionetteList[ ID ];
		
		m_sideLeft.SetSpriteName( marionette );
		m_sideLeft.m_labelName.text = LocalizeManager.Instance.GetText ( marionette.m_nameTid );
		
		SetLeftLine( du );
	}
	
	private void SetRightSide( DialogUnit du )
	{
		if( m_currentRightMarionette == du.m_marionette )
		{
			return;
		}
		
		m_currentRightMarionette = du.m_marionette;
		
		int ID = (int)du.m_marionette;
		
		UIDialogSceneRes_Marionette marionette = m_marionetteList[ ID ];
		
		m_sideRight.SetSpriteName( marionette );
		m_sideRight.m_labelName.text = LocalizeManager.Instance.GetText ( marionette.m_nameTid );
		
		SetRightLine( du );
	}
	
	/// <summary>
	/// A unit whose line id equals Asset_Common.InvalidZero shows no text, and the left line and
	/// face change stop. Otherwise the right side's line and face change stop, and the left line
	/// group fades in and starts typing the localized text.
	/// </summary>
	private void SetLeftLine( DialogUnit du )
	{
		string testString = string.Empty;
		bool showLine = false;
		
		{
			if( du.m_lineTid != Asset_Common.InvalidZero )
			{
				testString = LocalizeManager.Instance.GetText( du.m_lineTid );
				showLine = true;
			}
		}
		
		if( showLine == false )
		{
			m_sideLeft.m_typingString = string.Empty;
			m_sideLeft.LineClear();
			m_sideLeft.StopFaceChange ();
		}
		else
		{
			m_sideRight.LineClear();
			m_sideRight.StopFaceChange ();
			m_sideLeft.m_taLineGroup.Show( true );
			m_sideLeft.StartLineTyping( testString );
		}
	}
	
	/// <summary>
	/// Mirror of SetLeftLine with the sides swapped.
	/// </summary>
	private void SetRightLine( DialogUnit du )
	{
		string testString = string.Empty;
		bool showLine = false;
		
		{
			if( du.m_lineTid != Asset_Common.InvalidZero )
			{
				testString = LocalizeManager.Instance.GetText( du.m_lineTid );
				showLine = true;
			}
		}
		
		if( showLine == false )
		{
			m_sideRight.m_typingString = string.Empty;
			m_sideRight.LineClear();
			m_sideRight.StopFaceChange ();
		}
		else
		{
			m_sideLeft.LineClear();
			m_sideLeft.StopFaceChange();
			m_sideRight.m_taLineGroup.Show( true );
			m_sideRight.StartLineTyping( testString );
		}
	}
	
	/// <summary>
	/// The skip goes to both sides, whichever of them is typing.
	/// </summary>
	public void SkipLine()
	{
		m_sideLeft.LineSkip();
		m_sideRight.LineSkip();
	}
}
