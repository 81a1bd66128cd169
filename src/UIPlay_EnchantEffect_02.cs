/*
 * Turns a group of effect panels on and off for one enchant. Start registers the begin and end
 * delegates, makes every panel transparent and hides the group. Begin shows the group at full
 * alpha. End only sets a flag, and Update then hides panels as their alpha reaches zero. A player
 * touch-down in the stage also ends the effect.
 */
using UnityEngine;

public class UIPlay_EnchantEffect_02 : MonoBehaviour
{
	public GameObject m_goEffects;
	public UIPanel[] m_panelEffectList;

	bool m_isEnd = false;
	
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
	
	void Start ()
	{
		UIPlay_EnchantEffect testEf = cachedGameObject.GetComponent<UIPlay_EnchantEffect> ();
		if (testEf.m_enchantKey == 0) {
			cachedGameObject.SetActive (false);
			return;
		}
		
		testEf.DG_BeginEffect = new BeginEffect (BeginEffects);
		testEf.DG_EndEffect = new EndEffect (EndEffects);
		for (int i = 0, max = m_panelEffectList.Length; i < max; i++) {
			m_panelEffectList [i].alpha = 0.0f;
		}
		// The group stays inactive until the first begin event.
		m_goEffects.SetActive (false);
	}
	
	void OnEnable ()
	{
		for (int i = 0, max = m_panelEffectList.Length; i < max; i++) {
			m_panelEffectList [i].alpha = 0.0f;
		}
	}

	void Update ()
	{
		CheckEndEffects ();
	}
	
	void BeginEffects ()
	{
		m_goEffects.SetActive (true);
		
		for (int i = 0, max = m_panelEffectList.Length; i < max; i++) {
			m_panelEffectList [i].alpha = 1.0f;
		}
		m_isEnd = false;
	}

	void EndEffects ()
	{
		// End is ignored while the group is already hidden, so the per-frame touch-down check does
		// not keep setting the flag.
		if (!m_goEffects.activeSelf)
			return;
		
		m_isEnd = true;
	}
	
	void CheckEndEffects ()
	{
		// While ending, each panel whose alpha has reached zero is deactivated. The group is
		// switched off and the flag cleared only on a frame where no panel is still at zero alpha.
		if (m_isEnd) {
			bool endEf = false;
			for (int i = 0, max = m_panelEffectList.Length; i < max; i++) {
				if (m_panelEffectList [i].alpha <= 0.0f) {
					m_panelEffectList [i].gameObject.SetActive (false);
					endEf = true;
				}
			}
			if (!endEf) {
				m_isEnd = false;
				m_goEffects.SetActive (false);
			}
		}
		
		PlayerDataBase_FieldStage stageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if (stageDB != null && stageDB.IsTouchDown) {
			EndEffects ();
			return;
		}
	}
}
