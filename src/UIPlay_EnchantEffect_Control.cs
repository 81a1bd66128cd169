/*
 * Links six enchant effect objects to skill keys and to bits in the play scene's enchant state.
 * Awake registers each object whose skill is valid, writing the key and id onto its timer
 * component; objects that are not registered keep key zero and later disable themselves. Update
 * checks each of the six slots every frame and starts or ends its effect as the state bit turns on
 * or off. m_endCheckingList records which slots are currently running.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlay_EnchantEffect_Control : MonoBehaviour
{
	public GameObject[] m_enchantEffects;
	/// <summary>
	/// Maps a skill key to the timer component of its effect object. It holds only keys whose skill
	/// was valid.
	/// </summary>
	Dictionary<int, UIPlay_EnchantEffect> m_enchantEffectDic = new Dictionary<int, UIPlay_EnchantEffect> ();

	/// <summary>
	/// One flag per slot, in the same order as the calls in Update. A flag is true while that
	/// slot's effect has been started and not yet ended.
	/// </summary>
	bool[] m_endCheckingList = new bool[6];
	
	void Destroy ()
	{
		foreach (KeyValuePair<int, UIPlay_EnchantEffect> itor in m_enchantEffectDic) {
			UIPlay_EnchantEffect eEffect = itor.Value;
			eEffect = null;
		}
		m_enchantEffectDic.Clear ();
		m_enchantEffectDic = null;
	}

	void Awake ()
	{
		// m_enchantEffects needs at least six entries, ordered to match the slot indices and keys
		// used in Update.
		AddEnchantEffect (802, m_enchantEffects [0], Asset_Common.EnchantEffectID.e00);
		AddEnchantEffect (1004, m_enchantEffects [1], Asset_Common.EnchantEffectID.e01);
		AddEnchantEffect (1003, m_enchantEffects [2], Asset_Common.EnchantEffectID.e02);
		AddEnchantEffect (1002, m_enchantEffects [3], Asset_Common.EnchantEffectID.e03);
		AddEnchantEffect (803, m_enchantEffects [4], Asset_Common.EnchantEffectID.e04);
		AddEnchantEffect (303, m_enchantEffects [5], Asset_Common.EnchantEffectID.e05);
	}
	
	void Update ()
	{
		DB_EnchantCommonInfo enchantDB = DB_PlayScene.Instance.m_EnchantCommonDB;
		if (enchantDB == null) {
			return;
		}
		
		// Each type is one bit of the enchant state (8, 4, 2, 1, 16, 32). haveTime marks the slots
		// whose effect runs on a timer.
		CheckEnchantEffect (0, enchantDB, 8, false, 802);
		CheckEnchantEffect (1, enchantDB, 4, true, 1004);
		CheckEnchantEffect (2, enchantDB, 2, false, 1003);
		CheckEnchantEffect (3, enchantDB, 1, true, 1002);
		CheckEnchantEffect (4, enchantDB, 16, true, 803);
		CheckEnchantEffect (5, enchantDB, 32, true, 303);
	 }
	
	// Begin Methods

	public void AddEnchantEffect (int enchantKey, GameObject enchantEffect, Asset_Common.EnchantEffectID id)
	{
		Skill skill = SkillManager.GetInstance ().GetValidSkill (enchantKey);
		if (skill == null)
			return;
		UIPlay_EnchantEffect effect = enchantEffect.GetComponent<UIPlay_EnchantEffect> ();
		effect.m_id = id;
		effect.m_enchantKey = enchantKey;
		m_enchantEffectDic.Add (enchantKey, effect);
	}
	
	public UIPlay_EnchantEffect GetEnchantEffect (int enchantKey)
	{
		if (!m_enchantEffectDic.ContainsKey (enchantKey))
			return null;
		return m_enchantEffectDic [enchantKey];
	}
	
	public void CheckEnchantEffect (int checkItor, DB_EnchantCommonInfo enchantDB, int type, bool haveTime, int enchantKey)
	{	
		if (enchantDB.EnchantState.IsOn (type)) {
			// For a timed slot, a fresh trigger that arrives while the effect's timer is still
			// running only clears the once flag. The effect is not restarted.
			if (enchantDB.EnchantState.IsOnOnce (type) && haveTime) {
				UIPlay_EnchantEffect effect = GetEnchantEffect (enchantKey);
				if (effect && effect.IsUpdateTime ()) {
					enchantDB.EnchantState.ClearOnce (type);
					return;
				}
			}
			// Starts an effect only once per on period. The once flag is cleared only when a
			// registered effect actually began.
			if (!m_endCheckingList [checkItor]) {
				if (StartEnchantEffect (type, enchantKey)) {
					m_endCheckingList [checkItor] = true;
					enchantDB.EnchantState.ClearOnce (type);
				}
			}
		} else {
			// When the bit goes off, a started slot is ended and unmarked, so it can start again
			// next time.
			if (m_endCheckingList [checkItor]) {
				EndEnchantEffect (type, enchantKey);
				m_endCheckingList [checkItor] = false;
			}
		}
	}
	
	bool StartEnchantEffect (int type, int enchantKey)
	{
		UIPlay_EnchantEffect effect = GetEnchantEffect (enchantKey);
		if (effect == null) {
			return false;
		}
		
		// Init zeroes the timer and gauge before the skill's keep time restarts them.
		effect.Init ();
		effect.BeginEnchantEffectInfo (enchantKey);
		
		return true;
	}

	void EndEnchantEffect (int type, int enchantKey)
	{
		UIPlay_EnchantEffect effect = GetEnchantEffect (enchantKey);
		if (effect == null) {
			return;
		}
		
		effect.EndEnchantEffectInfo (enchantKey);
	}
}
