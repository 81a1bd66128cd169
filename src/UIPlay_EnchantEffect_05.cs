/*
 * Shows or hides one extension object in response to an enchant's begin and end events. The
 * extension starts hidden. The object deactivates itself when its enchant key is zero; otherwise
 * it registers its delegates.
 */
using UnityEngine;

public class UIPlay_EnchantEffect_05 : MonoBehaviour
{
	public GameObject m_goExtension;
	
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
		// Hidden first, so it stays off both on the early return and before any begin event.
		m_goExtension.SetActive (false);
		UIPlay_EnchantEffect testEf = cachedGameObject.GetComponent<UIPlay_EnchantEffect> ();
		if (testEf.m_enchantKey == 0) {
			cachedGameObject.SetActive (false);
			return;
		}
		
		UIPlay_EnchantEffect ef = GetComponent<UIPlay_EnchantEffect> ();
		ef.DG_BeginEffect = new BeginEffect (BeginEffects);
		ef.DG_EndEffect = new EndEffect (EndEffects);
	}
	
	void BeginEffects ()
	{
		m_goExtension.SetActive (true);
	}

	void EndEffects ()
	{
		m_goExtension.SetActive (false);
	}
}
