/*
 * On hero entry, plays the sprite's "active" animation and a one-shot sound, releases the gear,
 * starts the ultra jump with jumpHeight and verticalSpeedRatio, and blocks diving for a configured
 * time. The collider is then disabled. OnEnable, in the play scene only, re-enables it and resets
 * the sprite through Reused.
 */
using UnityEngine;

public class Trigger_UltraJumpEvent : MonoBehaviour
{
	public float		jumpHeight;
	public PackedSprite	m_packedSprite;
	public AudioClip	m_eventSound;
	public float		verticalSpeedRatio = 1.0f;

	private void OnEnable()
	{
		if (!GameState.IsPlayScene()) return;
		
		collider.enabled = true;
		Reused();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO"))		return;
		
		TriggerAnimation();
		TriggerSound();
		TriggerJumpEvent();

		collider.enabled = false;
	}

	private void TriggerJumpEvent()
	{
		PlayerDataBase_FieldChar fieldCharDataDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		if (fieldCharDataDB == null) return;
		
		FieldCharInstance charInst = fieldCharDataDB.m_fieldChar.m_components;
		
		charInst.m_myBasicControl.Gear_ReleaseGearForCrash();
		
		charInst.m_myAnimControl.DoUltraJumpEvent(jumpHeight, verticalSpeedRatio);

		float		timePreventInput = DB_PlayScene.Instance.m_JumpCommonDB.ultraJumpInputPreventTime;
		
		// Stores an absolute deadline. At Time.time 12.0 with a prevent time of 0.5, diving is
		// blocked until 12.5.
		charInst.m_myController.jump.m_timePreventDiveForUltraJump = Time.time + timePreventInput;
	}
	
	private void TriggerAnimation()
	{
		if (m_packedSprite == null) return;

		m_packedSprite.renderer.enabled	= true;
		m_packedSprite.DoAnim("active");
	}
	
	private void TriggerSound()
	{
		if (audio && m_eventSound)
		{
			AudioManager.Instance.PlayOneShot(audio, m_eventSound, 0.0f, false);
		}
	}
	
	public void Reused()
	{
		if (m_packedSprite == null) return;

		m_packedSprite.renderer.enabled	= true;
		// Restarts the sprite at animation index 0, not the named "active" animation played on
		// entry.
		m_packedSprite.DoAnim(0);
	}

}
