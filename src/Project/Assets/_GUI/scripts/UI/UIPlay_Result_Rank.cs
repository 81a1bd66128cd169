/*
 * Holds one rank row's references: rank, score and name labels plus a user photo texture.
 */
using UnityEngine;

public class UIPlay_Result_Rank : MonoBehaviour
{
	public	UILabel		m_labelUserRank		= null;
    public  UILabel     m_labelUserScore    = null;
	public	UILabel		m_labelUserName		= null;
	public	UITexture	m_texUserPhoto		= null;
}
