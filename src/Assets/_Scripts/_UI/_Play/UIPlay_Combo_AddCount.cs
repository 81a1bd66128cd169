/*
 * Shows one "+N" combo popup and restarts its scale, move and fade tweens each time a value is
 * set.
 */
using UnityEngine;

public class UIPlay_Combo_AddCount : MonoBehaviour
{
	public UILabel	m_labelComboAddCount;
	public TweenScale	m_ts;
	public TweenPosition m_tp;
	public TweenAlpha m_ta;



	void Awake()
	{
		m_ts.enabled = false;
		m_tp.enabled = false;
		m_ta.enabled = true;
	}

	public void SetAddCountValue(int val)
	{
		if (m_labelComboAddCount == null)
		{
			return;
		}
		// With n0, 1500 shows as +1,500 under a culture that uses commas.
		m_labelComboAddCount.text = string.Format("+{0:n0}", val);
		DoTween();
	}

	private void DoTween()
	{
		m_ts.enabled = true;
		m_ts.Reset();

		m_tp.enabled = true;
		m_tp.Reset();

		m_ta.enabled = true;
		m_ta.Reset();
	}
}
