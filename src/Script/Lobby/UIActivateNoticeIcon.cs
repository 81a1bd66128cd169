/*
 * Shows or hides this GameObject by the result of a bool callback; assigning the callback applies
 * it at once, and UpdateActive re-checks it later.
 */
using UnityEngine;

[System.Serializable]
public class UIActivateNoticeIcon : MonoBehaviour {
	public delegate bool delegateCheckState();
	private delegateCheckState	m_funCheckState;
	
	public delegateCheckState	FunCheckState{
		get{ return m_funCheckState; }
		set{
			m_funCheckState = value;

	        // 現在のstate状態によって表示非表示の
	        // 更新をかけておく。
	        UpdateActive();
		}
	}
	
	void OnDestroy(){
		m_funCheckState = null;
	}

	public void UpdateActive()
	{
		// With no callback set, the current active state is kept.
		if(m_funCheckState == null)
			return;
		
		// state状態で表示非表示を設定
        this.gameObject.SetActive(m_funCheckState());
	}



}
