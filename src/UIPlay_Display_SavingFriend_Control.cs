/*
 * Plays a short popup for saving a friend. Show activates the friend panel and starts a coroutine.
 * The coroutine adds the saving-friend reward to the score, writes the label, restarts a scale
 * tween, waits m_keepShowTime seconds, then hides the panel and the head-up photo UI. Instance
 * looks for an existing component in the scene and otherwise creates a GameObject carrying one.
 * OnDestroy clears the cached reference so the next access searches again.
 */
using UnityEngine;
using System.Collections;


public class UIPlay_Display_SavingFriend_Control : MonoBehaviour
{
	public TweenScale m_TweenScale;
	
	public UILabel m_labelBonusGoldValue;
	public float m_keepShowTime = 0.6f;

	static private UIPlay_Display_SavingFriend_Control instance = null;
	static public UIPlay_Display_SavingFriend_Control Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType(typeof(UIPlay_Display_SavingFriend_Control)) as UIPlay_Display_SavingFriend_Control;      
				if (instance == null) {
					instance = (new GameObject ("UIPlay_Display_SavingFriend_Control", typeof(UIPlay_Display_SavingFriend_Control))).GetComponent<UIPlay_Display_SavingFriend_Control> ();
				}      
			}  
			return instance;
		}    
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public void Show ()
	{
		PanelManager.GetInstance ().Active (PanelManager.PanelType.Play_Friend, true);
		StartCoroutine (yShow ());
	}

	IEnumerator yShow ()
	{
		int _BonusScore = GameDataBase.Instance.RewardData.m_rewardScore_SavingFriend;
		
		ScoreManager.Instance.AddScoreSavingFriend (_BonusScore);
		// The label shows ScoreManager's running m_totalAddScore after the add, not just this one
		// reward.
		m_labelBonusGoldValue.text = string.Format ("{0:n0}", ScoreManager.Instance.m_totalAddScore);

		m_TweenScale.enabled = true;
		m_TweenScale.Reset ();
		yield return new WaitForSeconds (m_keepShowTime);

		PanelManager.GetInstance ().Active (PanelManager.PanelType.Play_Friend, false);
		
		UIPlay_HeadUp_Photo_Control.Instance.ShowUI (false);
	}
}
