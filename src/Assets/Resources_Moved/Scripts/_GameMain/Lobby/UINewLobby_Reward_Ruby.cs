/*
 * Plays the ruby reward at a stage on the lobby map. SetPosRuby moves the ruby to the stage's
 * position and activates the panel through PanelManager. It then starts a coroutine that staggers
 * tweens, swaps sprites, plays a sound and lifts the ruby before the panel closes. OnDisable
 * cancels any pending start and restores the hidden initial state, so the next run starts fresh.
 */
using UnityEngine;
using System.Collections;
using Shared;
using System.Collections.Generic;

public class UINewLobby_Reward_Ruby : MonoBehaviour
{
	public GameObject m_RubyObj;
	public GameObject m_EffObj;
	
	public TweenScale m_tsRuby;
	public TweenAlpha m_taRuby;
	public TweenScale m_tsRubyOn;
	public UICommon_TweenPunchScale2 m_Punch2Ruby;
	public UICommon_TweenPunchScale2 m_Punch2RubyOn;

	public GameObject m_spriteRuby;
	public GameObject m_spriteText;

	public TweenPosition m_tpPaenl;

	public string m_RubySoundName;

	public void Init()
	{
		// The anchor position is negated after z is set to 20, so an anchor at (100, 50) puts this
		// panel at (-100, -50, -20).
		Vector3 anchorVec = UILobbyManager.Instance.m_uiMyInfo.m_anchor.transform.localPosition;
		anchorVec.z = 20;
		this.transform.localPosition = -anchorVec;
	}
	
	public void OnDisable()
	{
		CancelInvoke();
		StopAllCoroutines();
		ResetTween();
	}
	
	public void OpenPanel()
	{
		PanelManager pManager = PanelManager.GetInstance();
		pManager.Active( PanelManager.PanelType.Lobby_StageMapRewardRuby, true );
	}

	public void ClosePanel()
	{
		PanelManager pManager = PanelManager.GetInstance();
		pManager.Active( PanelManager.PanelType.Lobby_StageMapRewardRuby, false );
	}

	public void ResetTween()
	{
		m_tsRuby.Reset();
		m_tsRuby.enabled = false;
		
		m_taRuby.Reset();
		m_taRuby.enabled = false;

		m_tpPaenl.Reset();
		m_tpPaenl.enabled = false;
		
		m_tsRubyOn.Reset();
		m_tsRubyOn.enabled = false;
		
		m_EffObj.SetActive(true);

		m_spriteRuby.SetActive(false);
		m_spriteText.SetActive(false);
	}
	
	public void SetPosRuby(short stageTid)
	{
		UINewLobby_Friend_Control friendController = UILobbyManager.Instance.m_uiFriendInfo;
		if ( friendController == null )
			return;
		
		m_RubyObj.transform.localPosition = friendController.m_stageInfoDic[stageTid];
		OpenPanel();
		// The 0.2 s delay is scheduled by name, so OnDisable's CancelInvoke can drop it.
		Invoke( "StartRubyEffect", 0.2f );
	}
	
	void StartRubyEffect()
	{
		StartCoroutine( "ActiveRubyEff" );
	}
	
	/// <summary>
	/// Timeline from start: punch at 0 s, then the fade and ruby sprite at 0.5 s, second punch at
	/// 0.6 s, text at 0.7 s, then sound and rise at 0.8 s, and close at 1.1 s.
	/// </summary>
	IEnumerator ActiveRubyEff()
	{
		m_tsRuby.enabled = true;
		m_tsRuby.Reset();
		
		m_Punch2Ruby.enabled = true;
		m_Punch2Ruby.DoTweenPunchScale();
		
		
		yield return new WaitForSeconds( 0.5f );
		
		m_taRuby.enabled = true;
		m_taRuby.Reset();
		m_spriteRuby.SetActive(true);


		yield return new WaitForSeconds( 0.1f );
		
		m_tsRubyOn.enabled = true;
		m_tsRubyOn.Reset();

		m_Punch2RubyOn.enabled = true;
		m_Punch2RubyOn.DoTweenPunchScale();
		
		yield return new WaitForSeconds( 0.1f );
		m_EffObj.SetActive(false);
		m_spriteText.SetActive(true);

		yield return new WaitForSeconds( 0.1f );
		// An empty sound name skips the sound.
		if (m_RubySoundName.Length > 0)
			AudioManager.Instance.PlayOneShot(audio, m_RubySoundName);

		Vector3 tweenPos = m_RubyObj.transform.localPosition;
		
		m_tpPaenl.from = tweenPos;
		// The rise runs from the ruby's position to 70 units above it, for example from y 120 to y
		// 190.
		tweenPos.y += 70f;
		m_tpPaenl.to = tweenPos;
		
		m_tpPaenl.enabled = true;
		m_tpPaenl.Reset();
		
		yield return new WaitForSeconds( 0.3f );
		
		ClosePanel();
	}
}
