/*
 * Moves an effect sprite so it follows the player's head-up point on screen. The Start coroutine
 * waits until the player's basic control exists, then registers the begin and end delegates, makes
 * the panel transparent and stores the target point. Each frame, the target is projected through
 * the main camera to screen space and back through the UI camera into UI world space. X is
 * smoothed while y snaps. On begin, the sprite jumps straight to the target and fades in.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_EnchantEffect_00 : MonoBehaviour
{
	public GameObject m_goEffect;
	Transform m_tfEffect;

	public UIPanel m_panelEffectUI;

	float m_moveSmoothVelX;
	float m_moveSmoothVelY;
	float m_moveSmoothTimeX = 0.4f;
	float m_moveSmoothTimeY = 0.1f;
	
	Transform m_moveTargetPoint = null;
	Vector3 m_finalPos = Vector3.zero;
	
	GameObject m_gameObject = null;
	public GameObject cachedGameObject {
		get {
			if (m_gameObject == null)
				m_gameObject = gameObject;
			return m_gameObject;
		}
	}
	
	Transform m_transform = null;
	public Transform cachedTransform {
		get {
			if (m_transform == null)
				m_transform = transform;
			return m_transform;
		}
	}
	
	void OnDestroy ()
	{
		m_moveTargetPoint = null;
	}

	IEnumerator Start ()
	{
		PlayerDataBase_FieldChar playerDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (playerDB == null) {
			yield break;
		}
		
		// The shared timer component gets its m_enchantKey from the control script's Awake. It
		// stays zero when the skill was not valid, and then this effect deactivates itself.
		UIPlay_EnchantEffect testEf = cachedGameObject.GetComponent<UIPlay_EnchantEffect> ();
		if (testEf.m_enchantKey == 0) {
			cachedGameObject.SetActive (false);
			yield break;
		}
		
		Skill skill = SkillManager.GetInstance ().GetValidSkill (testEf.m_enchantKey);
		if (skill == null) {
			cachedGameObject.SetActive (false);
			yield break;
		}

		// Polls once per frame until the player's basic control exists. Only then are the
		// delegates hooked up and the follow target set.
		while (true) {
			Player_BasicControl myBasicControl = PlayerDataBase.Instance.m_fieldCharDB.m_fieldChar.m_components.m_myBasicControl;
			if (myBasicControl == null)  
				yield return null;  
			else {
				testEf.DG_BeginEffect = new BeginEffect (BeginEffects);
				testEf.DG_EndEffect = new EndEffect (EndEffects);
				cachedGameObject.SetActive (true);
				m_panelEffectUI.alpha = 0.0f;
				m_tfEffect = m_goEffect.transform;
				m_moveTargetPoint = myBasicControl.m_spawnPointHeadUp;
				break;
			}
		}
	}
	
	void Update ()
	{
		FollowTargetPoint ();
	}

	public void BeginEffects ()
	{
		SetTargetPoint ();
		TweenAlpha.Begin (m_goEffect, 0.06f, 1.0f);
	}

	public void EndEffects ()
	{
		TweenAlpha.Begin (m_goEffect, 0.06f, 0.0f);
	}
	
	void FollowTargetPoint ()
	{
		if (m_moveTargetPoint == null)
			return;
		
		// Nothing moves while the effect panel is fully transparent, so hidden effects skip the
		// camera projections.
		if (m_panelEffectUI.alpha == 0)
			return;
		
		Vector3 pos = Camera.main.WorldToScreenPoint (m_moveTargetPoint.position);
		Vector3 wPos = UICamera.mainCamera.ScreenToWorldPoint (pos);
		m_finalPos.Set (wPos.x, wPos.y, 0);
		
		// X eases toward the target over about 0.4 seconds. A NaN result is dropped so the last
		// valid position is kept.
		float trgX = Mathf.SmoothDamp (m_tfEffect.position.x, m_finalPos.x, ref m_moveSmoothVelX, m_moveSmoothTimeX);
		if (float.IsNaN (trgX))
			return;
		pos = Vector3.zero;
		pos.Set (trgX, m_finalPos.y, m_tfEffect.position.z);
		
		m_tfEffect.position = pos;
	}

	void SetTargetPoint ()
	{
		if (m_moveTargetPoint == null)
			return;
		
		Vector3 pos = Camera.main.WorldToScreenPoint (m_moveTargetPoint.position);
		Vector3 wPos = UICamera.mainCamera.ScreenToWorldPoint (pos);
		m_finalPos.Set (wPos.x, wPos.y, 0);

		pos = Vector3.zero;
		// Snaps both axes to the target and keeps the sprite's current z, so the fade-in starts at
		// the right spot.
		pos.Set (m_finalPos.x, m_finalPos.y, m_tfEffect.position.z);
		
		m_tfEffect.position = pos;
	}
}
