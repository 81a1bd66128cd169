/*
 * Holds the rank, score and name labels of one ranking row.
 */
using UnityEngine;

public class UILobby_Rank_RankerHelper : MonoBehaviour
{
	public UILabel	m_labelRankNumber	= null;
	public UILabel	m_labelScore		= null;
	public UILabel	m_labelUserName		= null;
}
