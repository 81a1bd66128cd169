/*
 * Inspector data for one dialog: an ordered list of lines, each with a side, a character and a
 * wait, plus a start delay.
 */
using UnityEngine;

[System.Serializable]
public class DialogUnit
{
	public DialogEnum.Side					m_side;
	public DialogEnum.Marionette			m_marionette;
	public int								m_lineTid;
	public string							m_testLine;
	public float							m_nextWaitTime;
}

public class UIDialogScene : MonoBehaviour
{
	public DialogUnit[]			m_dialogList;
	public float				m_startDelayTime;
}
