/*
 * Plain data record for a world challenge achievement: a Complete flag plus Type, ID and Desctid
 * integers.
 */
using UnityEngine;

public class WorldChallenge_Achievement {
	public bool Complete;
	public int Type;
	public int ID;
	public int Desctid;
}
