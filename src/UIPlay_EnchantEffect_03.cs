/*
 * Tints the player character during an enchant. Start waits for the player's renderer. It then
 * sets the renderer material's _Color, copies that material as a backup and gives the enchant
 * material the character's main texture. Begin swaps the renderer to the enchant material and
 * starts a ping-pong color tween. End cancels the tween and puts the backup copy back.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_EnchantEffect_03 : MonoBehaviour
{
	enum ColorID
		: int {
		eTo, 
		eFrom, 
		eMax
	}
	
	public Material m_ehchantMat;
	Material m_backupMat;

	/// <summary>
	/// Indexed by ColorID: slot 0 is the "to" color and slot 1 is the "from" color.
	/// </summary>
	Color[] m_backupColors = new Color[2];
	public Color m_adjustToColor;
	public Color m_adjustFromColor;

	public float m_loopTime = 0.3f;
	Renderer m_characterRenderer;
	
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
		m_ehchantMat.mainTexture = null;
		m_ehchantMat = null;
		if (m_backupMat) {
			m_backupMat.mainTexture = null;
			m_backupMat = null;
		}
		m_characterRenderer = null;
	}

	IEnumerator Start ()
	{
		PlayerDataBase_FieldChar playerDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (playerDB == null) {
			yield break;
		}
		
		UIPlay_EnchantEffect testEf = cachedGameObject.GetComponent<UIPlay_EnchantEffect> ();
		if (testEf.m_enchantKey == 0) {
			cachedGameObject.SetActive (false);
			yield break;
		}
		
		while (true) {
			Player_BasicControl myBasicControl = PlayerDataBase.Instance.m_fieldCharDB.m_fieldChar.m_components.m_myBasicControl;
			if (myBasicControl == null)  
				yield return null;  
			else {
				testEf.DG_BeginEffect = new BeginEffect (BeginEffects);
				testEf.DG_EndEffect = new EndEffect (EndEffects);
				m_characterRenderer = myBasicControl.m_myRenderer;
				ResetupColors ();
				if (m_ehchantMat) {
					// The backup is copied after ResetupColors, so the restored material carries
					// the "to" color in _Color.
					m_backupMat = new Material (m_characterRenderer.sharedMaterial);
					m_ehchantMat.SetTexture ("_MainTex", m_characterRenderer.sharedMaterial.GetTexture ("_MainTex"));
				}
				break;
			}
		}
	}
	
	void BeginEffects ()
	{
		if (m_characterRenderer == null)
			return;
		
		if (m_backupMat == null)
			return;

		// Runs before the swap, so _Color is written on the material currently on the renderer,
		// not on the enchant material.
		ResetupColors ();
		
		m_characterRenderer.sharedMaterial = m_ehchantMat;
		// After the swap, sharedMaterial is m_ehchantMat itself, so _Emission is set on that
		// material asset.
		m_characterRenderer.sharedMaterial.SetColor ("_Emission", Color.white);
		LeanTween.color (m_characterRenderer.gameObject, m_backupColors [(int)ColorID.eFrom], m_loopTime).setLoopPingPong ();
	}

	void EndEffects ()
	{
		if (m_characterRenderer == null)
			return;
		
		if (m_backupMat == null)
			return;
		
		// The tween has to be cancelled before the material is restored, or it would keep changing
		// the color.
		LeanTween.cancel (m_characterRenderer.gameObject);
		m_characterRenderer.sharedMaterial = m_backupMat;
	}

	void ResetupColors ()
	{
		m_backupColors [(int)ColorID.eTo] = m_adjustToColor;
		m_backupColors [(int)ColorID.eFrom] = m_adjustFromColor;
		m_characterRenderer.sharedMaterial.SetColor ("_Color", m_backupColors [(int)ColorID.eTo]);
	}
}
