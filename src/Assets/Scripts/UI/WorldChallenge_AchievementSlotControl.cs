/*
 * Builds the achievement list once, on the first enable. It takes every entry from
 * WorldChallengeManager whose type is in m_Type, makes an instance of the prefab for that type,
 * parents it under the grid and hands it its data. On later enables it keeps the slots it already
 * built and calls UpdateData on each one. m_SlotList holds only the slots that had a
 * WorldChallenge_AchievementSlot component, and its count being zero is what triggers the build.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldChallenge_AchievementSlotControl : MonoBehaviour {

	public WorldChallengeManager.AchievementType[] m_Type;
	public GameObject[] m_Prefab;
	public UIGrid m_Grid;
	List<WorldChallenge_AchievementSlot> m_SlotList = new List<WorldChallenge_AchievementSlot>();

	void OnEnable () {
		if (m_SlotList.Count == 0) {
			Dictionary<int, WorldChallenge_Achievement> _AchievementList = WorldChallengeManager.GetInstance().GetList();
			Dictionary<int, WorldChallenge_Achievement>.Enumerator _enumerator = _AchievementList.GetEnumerator();
			// The dictionary enumerator is advanced once per counted entry, so each achievement is
			// visited exactly once.
			for (int i = 0; i < _AchievementList.Count; i++) {
				_enumerator.MoveNext();
				WorldChallenge_Achievement _Data = _enumerator.Current.Value;
				if (!_CheckType((WorldChallengeManager.AchievementType)_Data.Type)) {
					continue;
				}
				// The type value is used as an index, so m_Prefab needs an element for every type
				// value listed in m_Type.
				GameObject _NewObj = Instantiate(m_Prefab[_Data.Type]) as GameObject;
				WorldChallenge_AchievementSlot _Control = _NewObj.GetComponent<WorldChallenge_AchievementSlot>();
				if (_Control == null) {
					continue;
				}
				Transform _trans = _NewObj.transform;
				// Setting parent keeps the world position, so the prefab's local position is saved
				// first and restored after reparenting.
				Vector3 _Pos = _trans.localPosition;
				_trans.parent = m_Grid.transform;
				_trans.localPosition = _Pos;
				_trans.localScale = Vector3.one;
				_trans.localRotation = Quaternion.identity;
				// The instance's own UIPanel is removed so that it is drawn by the panel above the
				// grid.
				UIPanel _Panel = _NewObj.GetComponent<UIPanel>();
				if (_Panel != null) {
					DestroyObject(_Panel);
				}
				_Control.SetData(_Data);
				m_SlotList.Add(_Control);
			}
			// Asks the NGUI grid to lay out the new children on its next update.
			m_Grid.repositionNow = true;
		}
		else {
			for (int i = 0; i < m_SlotList.Count; i++) {
				m_SlotList[i].UpdateData();
			}
		}
	}

	// 実行可能なタイプか？
	bool _CheckType(WorldChallengeManager.AchievementType _Type) {
		// A linear scan; an empty m_Type lets no achievement through, so no slots are built.
		for (int i=0; i < m_Type.Length; i++) {
			if (m_Type[i] == _Type) {
				return true;
			}
		}
		return false;
	}
}
