/*
 * Plain serializable record holding one friend's user ID, rank and score.
 */
using System;

[Serializable]
public class MyFriendSpec
{
	public string m_userID;
	public int m_rank;
	public int m_score;
}// class MyFriendSpec
