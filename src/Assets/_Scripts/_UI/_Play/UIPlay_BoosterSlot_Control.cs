/*
 * Builds one slot for each lobby item the player owns when the play screen starts. It stacks the
 * clones downward under this object and sets each icon from the item table. The clones list lives
 * as long as the object and is dropped in OnDestroy.
 */
using UnityEngine;

public class UIPlay_BoosterSlot_Control : MonoBehaviour
{
	public GameObject m_slotPrefab;
	
	private Transform m_transform;
	private BetterList<UIPlay_BoosterSlot> m_clones = new BetterList<UIPlay_BoosterSlot>();


	void OnDestroy()
	{
		m_slotPrefab = null;
		if ( m_clones != null )
		{
			m_clones.Clear();
			m_clones = null;
		}
	}

	void Start()
	{
		MyLobbyItemCS lobbyItemsCS = PlayerDataBase.Instance.m_lobbyItems;
		if (lobbyItemsCS == null)
		{
            return;
		}

		//
		//	레벨 제한에 따라 보유하지 않을 수 있음.
		//
		BetterList<MyLobbyItem> myLobbyItemList = lobbyItemsCS.LobbyItemList;
		int listCnt = myLobbyItemList.size;
		if (listCnt == 0)
		{
			return;
		}

		m_clones.Clear();
		m_transform = transform;
		GameObject cloneObj = null;
		Transform cloneTransform = null;
		ItemTable itemTable = AssetTable.Instance.m_ItemTable;
		for (int i = 0; i < listCnt; ++i)
		{
			cloneObj = (GameObject)Instantiate(m_slotPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			if ( cloneObj != null )
			{
				UIPlay_BoosterSlot boosterSlot = cloneObj.GetComponent<UIPlay_BoosterSlot>();
				m_clones.Add( boosterSlot );
				// Each slot sits one icon height below the previous one, using the icon's y scale.
				// With a height of 40, the third slot (i = 2) sits at y -80.
				float height = boosterSlot.m_iconOn.cachedTransform.localScale.y;

				cloneTransform = cloneObj.transform;
				cloneTransform.parent = m_transform;
				cloneTransform.localPosition = new Vector3( 0f, i * -height, 0f );
				cloneTransform.localRotation = Quaternion.identity;
				cloneTransform.localScale = Vector3.one;

				ItemModel itemModel = itemTable.GetItemModel(myLobbyItemList[i].m_tid);
				if (itemModel != null)
				{
					boosterSlot.m_iconOn.spriteName = itemModel.icon;
				}

			}
		}
	}
}
