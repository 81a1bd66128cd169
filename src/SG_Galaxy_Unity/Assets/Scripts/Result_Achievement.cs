/*
 * Shows world-challenge achievement popups one at a time from a queue. Check fills the queue with
 * incomplete achievements whose condition the current run meets. Open shows the first entry in the
 * effect slot matching its type, fills in reward labels and builds the message text. Close
 * optionally posts the entry to SNS, hides its slot and removes it, then reopens for the next
 * entry. Once the queue is empty it finally marks the popup closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Result_Achievement : Result 
{
	/// <summary>
	/// Indexed by ArriveID - 1, so ArriveID 1, 2 and 3 select the first, second and third sprite
	/// name. For example, ArriveID 2 gives "UI_Area_2Txt".
	/// </summary>
	private static string[] m_NumberName = 
	{
		"UI_Area_1Txt", "UI_Area_2Txt", "UI_Area_3Txt",
	};
	
	public UICheckbox m_CheckBox;
	public GameObject m_goFacebook;
	
	public UILabel m_LabelDesc;
	
	/// <summary>
	/// Serializable so each effect slot's objects and labels can be assigned in the inspector.
	/// </summary>
	[System.Serializable]
	public struct AchieveEffect
	{
		public GameObject gameObject;
		public UILabel LabelDesc;
		public UILabel LabelPrice;
		public UILabel LabelCash;
		public UILabel LabelTrophy;
		public UISprite SpriteIcon;
	}
	
	/// <summary>
	/// Indexed directly by the achievement's Type value, so the array order must match
	/// WorldChallengeManager.AchievementType.
	/// </summary>
	public AchieveEffect[] m_AchieveEffect;
	
	/// <summary>
	/// The pending queue. Index 0 is always the entry being shown, and Open, Close and _Posting all
	/// read it.
	/// </summary>
	private List<WorldChallenge_Achievement> m_AchievementList = new List<WorldChallenge_Achievement>();
	
	private void Awake()
	{
		// The SNS share option is shown only for Facebook accounts. _Posting checks this object's
		// active state, so it also gates posting.
		m_goFacebook.SetActive(AccountManager.Instance.IsFacebookId);
	}
	
	public override void Open()
	{
		// Nothing opens when there is no pending achievement.
		if (!Check())
		{
			return;
		}
		
		base.Open();
		
		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Result_Achievement, true);
		
		LocalizeManager _Localize = LocalizeManager.Instance;
		// The template holds a name placeholder and a number placeholder. Each case fills the name
		// first, then the number.
		string _Text = _Localize.GetText(8001053, false);	// [AAAAAA] [D8F031]님! 월드챌린지 미션 기록 달성을 축하합니다.\n보상으로 [D8F031]QP[AAAAAA]를 얻었습니다.
		
		// AchieveEffect is a struct, so this is a copy. Its fields are references to scene
		// objects, though, so setting their text still changes the shown labels.
		AchieveEffect _Effect = m_AchieveEffect[m_AchievementList[0].Type];
		_Effect.gameObject.SetActive(true);
		switch ((WorldChallengeManager.AchievementType)m_AchievementList[0].Type)
		{
		case WorldChallengeManager.AchievementType.Delivery:
			{
				// Reward : QP
				WorldChallenge_Achievement_Delivery _Delivery = (WorldChallenge_Achievement_Delivery)m_AchievementList[0];
				_Effect.LabelCash.text = string.Format("{0:n0}", _Delivery.Cash);
				_Effect.LabelTrophy.text = string.Format("{0:n0}", _Delivery.Trophy);
				_Effect.LabelDesc.text = Asset_Common.GetReplaceTextNum(LocalizeManager.Instance.GetText(_Delivery.Desctid, false), _Delivery.ArriveID.ToString());
				_Effect.LabelDesc.font = _Localize.GetFont();
				// Delivery icons come from the ArriveID-based table above.
				_Effect.SpriteIcon.spriteName = m_NumberName[_Delivery.ArriveID - 1];
				
				_Text = Asset_Common.GetReplaceTextName(_Text, LocalizeManager.Instance.GetText(7001051, false));
				_Text = Asset_Common.GetReplaceTextNum(_Text, string.Format("{0:n0}", _Delivery.Cash));
			}
			break;
		case WorldChallengeManager.AchievementType.Jetpack:
			{
				// Reward : QP
				WorldChallenge_Achievement_Jetpack _Jetpack = (WorldChallenge_Achievement_Jetpack)m_AchievementList[0];
				_Effect.LabelCash.text = string.Format("{0:n0}", _Jetpack.Cash);
				_Effect.LabelTrophy.text = string.Format("{0:n0}", _Jetpack.Trophy);
				
				Asset_GearData _Data = AssetTable.Instance.m_gearTable.GetAssetData(_Jetpack.JetpackID);
				if (_Data != null)
				{
					_Effect.LabelDesc.text = Asset_Common.GetReplaceTextName(LocalizeManager.Instance.GetText(_Jetpack.Desctid, false), LocalizeManager.Instance.GetText(_Data.m_nameTid, false));
					_Effect.LabelDesc.font = _Localize.GetFont();
					
					// The icon is taken from the gear type currently equipped, not from JetpackID.
					// When the gear data lookup fails, the description and icon are left
					// unchanged.
					int _Type = (int)PlayerDataBase.Instance.m_fieldCharDB.GetMyGearControl().m_dpCurrentGearType;
					_Effect.SpriteIcon.spriteName = DB_PlayScene.Instance.m_GearCommonDB.m_gearIconNameList[_Type];
				}

				_Text = Asset_Common.GetReplaceTextName(_Text, LocalizeManager.Instance.GetText(7001051, false));
				_Text = Asset_Common.GetReplaceTextNum(_Text, string.Format("{0:n0}", _Jetpack.Cash));
			}
			break;
		case WorldChallengeManager.AchievementType.Score:
			{
				WorldChallenge_Achievement_Score _Score = (WorldChallenge_Achievement_Score)m_AchievementList[0];
				_Effect.LabelDesc.text = Asset_Common.GetReplaceTextNum(LocalizeManager.Instance.GetText(8001045, false), string.Format("{0:n0}", _Score.Score));		// [color=FFFFFF]%s[-] 달성!
				_Effect.LabelDesc.font = _Localize.GetFont();
				// Score achievements fill LabelPrice with Money instead of the cash and trophy
				// labels.
				_Effect.LabelPrice.text = string.Format("{0:n0}", _Score.Money);
				
				// [3020] [AAAAAA] [D8F031]님! 조건달성으로 [AAAAAA]을 획득했습니다.\n보상으로 [D8F031]홍보티켓[AAAAAA]을 얻었습니다.
				_Text = Asset_Common.GetReplaceTextName(_Text, LocalizeManager.Instance.GetText(3020, false));
				_Text = Asset_Common.GetReplaceTextNum(_Text, string.Format("{0:n0}", _Score.Money));
			}
			break;
		}
		
		// If the type matches no case, the template is shown with its placeholders unfilled.
		m_LabelDesc.text = _Text;
	}
	
	public override void Close()
	{
		// Posting
		_Posting();
		
		// The slot is hidden before RemoveAt because the slot index comes from the entry at index
		// 0. _Posting also runs first for the same reason.
		m_AchieveEffect[m_AchievementList[0].Type].gameObject.SetActive(false);
		m_AchievementList.RemoveAt(0);
		
		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Result_Achievement, false);
		
		if (m_AchievementList.Count == 0)
		{
			base.Close();
		}
		else
		{
			// Reopening shows the next queued entry. Check returns true at once because the queue
			// is not empty, so the table is not scanned again, and the tweens and sound replay.
			Open();
		}
	}
	
	public override bool Check()
	{
		// The table is scanned only when the queue is empty, which keeps entries from being added
		// twice while earlier ones are still showing.
		if (m_AchievementList.Count > 0)
		{
			return true;
		}
		
		Dictionary<int, WorldChallenge_Achievement> _WorldChallengeTable = WorldChallengeManager.GetInstance().GetList();
		Dictionary<int, WorldChallenge_Achievement>.Enumerator _Enumerator = _WorldChallengeTable.GetEnumerator();
		
		// Calling MoveNext exactly Count times walks every entry once, the same as a foreach.
		for (int _Slot = 0; _Slot < _WorldChallengeTable.Count; ++_Slot)
		{
			_Enumerator.MoveNext();
			if (_Enumerator.Current.Value.Complete)
			{
				continue;
			}
			
			switch ((WorldChallengeManager.AchievementType)_Enumerator.Current.Value.Type)
			{
			case WorldChallengeManager.AchievementType.Delivery:
				{
					WorldChallenge_Achievement_Delivery _Achievement = (WorldChallenge_Achievement_Delivery)_Enumerator.Current.Value;
					
					// 현재 진행사항으로 배달 미션을 할 수 있는가
					if (_Achievement.ArriveID == DB_PlayScene.Instance.m_DeliveryCommonDB.m_deliveryAreaPassCount)
					{
						m_AchievementList.Add(_Enumerator.Current.Value);
					}
				}
				break;
			case WorldChallengeManager.AchievementType.Jetpack:
				{
					// 현재 진행사항으로 제트팩 미션을 할 수 있는가
					// 1스테이지 이상 진행했나..
					if (!PlayerDataBase.Instance.m_fieldStageDB.IsTouchDown)
					{
						// This break leaves the switch, not the loop, so scanning moves on to the
						// next entry.
						break;
					}
					
					WorldChallenge_Achievement_Jetpack _Achievement = (WorldChallenge_Achievement_Jetpack)_Enumerator.Current.Value;
					
					// 사용중인 기어가 맞는가?
					if (string.Compare(_Achievement.JetpackID, NetManager.Instance.UserData.MainEquipID) == 0)
					{
						m_AchievementList.Add(_Enumerator.Current.Value);
						continue;
					}
				}
				break;
			case WorldChallengeManager.AchievementType.Score:
				{
					WorldChallenge_Achievement_Score _Achievement = (WorldChallenge_Achievement_Score)_Enumerator.Current.Value;
					
					// 스코어가 달성하였는가
					if (_Achievement.Score < GameDataBase.Instance.m_resultGameData.m_myTotalScore)
					{
						m_AchievementList.Add(_Enumerator.Current.Value);
						continue;
					}
				}
				break;
			}
		}
		
		return !(m_AchievementList.Count == 0);
	}
	
	private void _Posting()
	{
		// Posting happens only when the Facebook option is shown and the player ticked the
		// checkbox.
		if (m_goFacebook.activeSelf && m_CheckBox.isChecked)
		{
			switch ((WorldChallengeManager.AchievementType)m_AchievementList[0].Type)
			{
			case WorldChallengeManager.AchievementType.Jetpack:
				{
					WorldChallenge_Achievement_Jetpack _Achievement = (WorldChallenge_Achievement_Jetpack)m_AchievementList[0];
					
					Asset_GearData _Data = AssetTable.Instance.m_gearTable.GetAssetData(_Achievement.JetpackID);
					if (_Data != null)
					{
						SNSManager.Instance.Post(SNSManager.PostType.Achievement_Jetpack, LocalizeManager.Instance.GetText(_Data.m_nameTid, false), string.Format("{0:n0}", _Achievement.Cash));
					}
				}
				break;
			case WorldChallengeManager.AchievementType.Delivery:
				{
					// Reward : QP
					WorldChallenge_Achievement_Delivery _Delivery = (WorldChallenge_Achievement_Delivery)m_AchievementList[0];
					SNSManager.Instance.Post(SNSManager.PostType.Achievement_Delivery, _Delivery.ArriveID.ToString(), string.Format("{0:n0}", _Delivery.Cash));
				}
				break;
			case WorldChallengeManager.AchievementType.Score:
				{
					WorldChallenge_Achievement_Score _Score = (WorldChallenge_Achievement_Score)m_AchievementList[0];
					SNSManager.Instance.Post(SNSManager.PostType.Achievement_Score, string.Format("{0:n0}", _Score.Score), string.Format("{0:n0}", _Score.Money));
				}
				break;
			}
		}
	}
}
