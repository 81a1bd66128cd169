/*
 * Base class for achievement slots: subclasses override SetData to fill the shared description
 * label, complete marker and background sprite.
 */
using UnityEngine;

public class WorldChallenge_AchievementSlot : MonoBehaviour {

	public GameObject m_GameObjectCompelete;
	public UILabel m_LabelDesc;
	public UISprite m_SpriteBG;

	public virtual void SetData(WorldChallenge_Achievement _Achievement) {
	}

	public void UpdateData () {
		if (!_CheckUpdate()) {
			return ;
		}
	}

	bool _CheckUpdate() {
		return false;
	}

}
