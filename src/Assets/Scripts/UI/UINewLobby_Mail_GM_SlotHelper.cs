/*
 * Fills one mail-list slot from a CMailData and switches it between a folded and an unfolded
 * layout. SetMailInfo stores the mail id and runs SetRewardItem, which sets m_rewardCount and
 * usually m_rewardName from the first asset, and SetRemainTime. It then parses the mail's Type
 * string and calls the handler that Awake registered for that type. Handlers read m_rewardName and
 * m_rewardCount, so the reward step must run before them. Each handler writes a title and one body
 * text to both message labels, and buttons either send a read-mail request with the stored id or
 * toggle the fold state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shared;

public class UINewLobby_Mail_GM_SlotHelper : MonoBehaviour
{
	/// <summary>
	/// Resized and re-centred by ActiveFold together with the background, so the touch area tracks
	/// the current fold state.
	/// </summary>
	public BoxCollider m_boxCollider = null;
	public Transform m_trnsBackground = null;

	public UILabel m_labelTitle = null;
	public UILabel m_labelTime = null;
	public GameObject m_goFold = null;
	public UILabel m_labelFoldMessage = null;
	public GameObject m_goUnFold = null;
	public UILabel m_labelUnFoldMessage = null;
	public GameObject m_goReward = null;
	public UISprite m_spriteRewardIcon = null;
	public UILabel m_labelReward = null;

	public GameObject m_goButtonGet = null;
	public GameObject m_goButtonClose = null;
	public GameObject m_goButtonRemove = null;

	/// <summary>
	/// Used both as the background localScale and as the collider size when folded; the y
	/// difference between the two scales also sets the collider offset when unfolded.
	/// </summary>
	public Vector3 m_vScaleFoldBackground = Vector3.zero;
	public Vector3 m_vScaleUnFoldBackground = Vector3.zero;
	/// <summary>
	/// Local position given to the reward icon only for item-type rewards; only the generic present
	/// branch resets it to zero, and other branches leave it as it was.
	/// </summary>
	public Vector3 m_vPosLobbyItem = Vector3.zero;

	/// <summary>
	/// Set by SetMailInfo and sent as-is by ButtonGet and ButtonRemove.
	/// </summary>
	public MongoDB.Bson.ObjectId m_mailId;
	/// <summary>
	/// Shared between SetRewardItem, which writes both fields, and the message handlers, which read
	/// them. SetMessageEventReward may overwrite the name. Neither field is cleared between calls,
	/// so when the first asset has an empty Type the values from the slot's previous mail remain.
	/// </summary>
	public string m_rewardName;
	public int m_rewardCount;

	/// <summary>
	/// Per-mail-type message builders keyed in dicFunSetMessage. A type without an entry gets no
	/// title or body update.
	/// </summary>
	private delegate void delegateMessage(CMailData mailData);
	private Dictionary<CGameDefine.MailType, delegateMessage> dicFunSetMessage = new Dictionary<CGameDefine.MailType, delegateMessage>();

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so each mail type may appear once. Four event types
	/// share SetMessageEventReward. Until Awake has run, the table is empty and SetMailInfo stops
	/// after the reward and time steps.
	/// </summary>
	public void Awake(){

		dicFunSetMessage.Add(CGameDefine.MailType.GMGift,						SetMessageGMGift);
		dicFunSetMessage.Add(CGameDefine.MailType.LoginEvent,					SetMessageLoginEvent);
		dicFunSetMessage.Add(CGameDefine.MailType.StageClearEvent,				SetMessageEventReward);
		dicFunSetMessage.Add(CGameDefine.MailType.BuyItemEvent,					SetMessageEventReward);
		dicFunSetMessage.Add(CGameDefine.MailType.ShopDisCountEvent,			SetMessageEventReward);
		dicFunSetMessage.Add(CGameDefine.MailType.LevelUpEvent,					SetMessageEventReward);
		dicFunSetMessage.Add(CGameDefine.MailType.FriendInviteReward,			SetMessageFriendInviteReward);
		dicFunSetMessage.Add(CGameDefine.MailType.FirstFaceBookLogin,			SetMessageFirstFaceBookLogin);
		dicFunSetMessage.Add(CGameDefine.MailType.FirstGooglePlusLogin,			SetMessageFirstGooglePlusLogin);
		dicFunSetMessage.Add(CGameDefine.MailType.FirstAppleGameCenterLogin,	SetMessageFirstAppleGameCenterLogin);
		dicFunSetMessage.Add(CGameDefine.MailType.NovicePakage,					SetMessageNovicePakage);
		dicFunSetMessage.Add(CGameDefine.MailType.DailyEvent,					SetMessageDailyEvent); 
		dicFunSetMessage.Add(CGameDefine.MailType.NewDailyEvent,				SetMessageNewDailyEvent);
		dicFunSetMessage.Add(CGameDefine.MailType.GameCenterQuestReward,		SetMessageGameCenterQuestReward);
		dicFunSetMessage.Add(CGameDefine.MailType.GMMessage,					SetMessageGMMessage);
	}


	/// <summary>
	/// Fills text template 5034 with the reward name and the count formatted with "n0". With an
	/// invariant-style culture, 1500 becomes "1,500".
	/// </summary>
	public void SetMessageGMGift(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022011);
			m_labelTitle.font = localizeManager.GetFont();
		}

		string message = Asset_Common.GetReplaceTextNameNum(localizeManager.GetText(5034), m_rewardName, string.Format("{0:n0}", m_rewardCount));
		
		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			// Only the folded label is ellipsized; the unfolded label keeps the full text.
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}


	/// <summary>
	/// Same body as the GM gift handler; only the title text id differs.
	/// </summary>
	public void SetMessageLoginEvent(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022012);
			m_labelTitle.font = localizeManager.GetFont();
		}

		string message = Asset_Common.GetReplaceTextNameNum(localizeManager.GetText(5034), m_rewardName, string.Format("{0:n0}", m_rewardCount));
		
		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}


	/// <summary>
	/// Here mailData.Message holds a key rather than display text. Cash, money and heart keys
	/// choose a localized name or message. Any other key is looked up in the item, cash, bot, gear
	/// and character tables in that order, and the first hit supplies the text. If nothing matches,
	/// message stays the raw key.
	/// </summary>
	public void SetMessageEventReward(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;
		AssetTable assetTable = AssetTable.Instance;
		
		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022013);
			m_labelTitle.font = localizeManager.GetFont();
		}

		string text = mailData.Message;
		string message = mailData.Message;

		if(string.Equals(text, CGameDefine.ITEMTYPE.cash.ToString())){
			// Singular text when the count is exactly 1, plural otherwise; a count of 0 takes the
			// plural form.
			m_rewardName = (m_rewardCount == 1) ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010);
		}
		else if(string.Equals(text, CGameDefine.ITEMTYPE.money.ToString())){
			m_rewardName = (m_rewardCount == 1) ? localizeManager.GetText(3031013) : localizeManager.GetText(3031011);
		}
		else if(string.Equals(text, CGameDefine.ITEMTYPE.heart.ToString())){
			message = localizeManager.GetText(3021);
		}
		else if(string.Equals(text, CGameDefine.ITEMTYPE.parts.ToString())){
			// The lookup uses the message key itself, not an asset ID, and message keeps the key
			// when the item is missing.
			ItemModel itemModel = assetTable.m_ItemTable.GetItemModel(text);
			if(itemModel != null){
				message = localizeManager.GetText(itemModel.nameTextTid);
			}
		}
		else {
			Asset_CashData asset_CashData = assetTable.m_cashTable.GetAssetData(text);
			if(asset_CashData != null){
				// The name combines the singular or plural label, the table's cash amount
				// formatted with "n0" and text 3004. The following checks index AssetList[0], so a
				// non-empty asset list is required here.
				m_rewardName = m_rewardCount == 1 ? string.Format("{0} {1:n0}{2}", localizeManager.GetText(3031012), asset_CashData.m_cashAmount, localizeManager.GetText(3004)) : string.Format("{0} {1:n0}{2}", localizeManager.GetText(3031010), asset_CashData.m_cashAmount, localizeManager.GetText(3004));
				if(string.Equals(mailData.AssetList[0].Type, CGameDefine.ITEMTYPE.cash.ToString())){
					message = m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010);
				}
				else if(string.Equals(mailData.AssetList[0].Type, CGameDefine.ITEMTYPE.money.ToString())){
					message = m_rewardCount == 1 ? localizeManager.GetText(3031013) : localizeManager.GetText(3031011);
				}
				else if(string.Equals(mailData.AssetList[0].Type, CGameDefine.ITEMTYPE.heart.ToString())){
					message = localizeManager.GetText(3021);
				}

			} else {
				Asset_BotData asset_BotData = assetTable.m_botTable.GetAssetData(text);
				if(asset_BotData != null){
					message = localizeManager.GetText(asset_BotData.m_nameTid);
				} else {
					Asset_GearData asset_GearData = assetTable.m_gearTable.GetAssetData(text);
					if(asset_GearData != null){
						message = localizeManager.GetText(asset_GearData.m_nameTid);
					} else {
						Asset_CharacterData asset_CharacterData = assetTable.m_charTable.GetAssetData(text);
						if(asset_CharacterData != null){
							message = localizeManager.GetText(asset_CharacterData.m_nameTid);
						}
					}
				}
			}
		}

		// Enum.Parse is case-sensitive and throws ArgumentException when Type is not a MailType
		// member name.
		var mailType = (CGameDefine.MailType)Enum.Parse(typeof(CGameDefine.MailType), mailData.Type);
		// The final argument is true only when the reward count is positive.
		string messageText = EventManager.GetInstance().GetMailMessge(mailType, message, m_rewardName, m_rewardCount.ToString(), m_rewardCount > 0);

		if (m_labelFoldMessage != null){
			m_labelFoldMessage.text = messageText;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = messageText;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}


	/// <summary>
	/// Template 5039 holds either the plural or the singular reward word. The first Replace swaps
	/// the plural word for the count-appropriate form. If that changed nothing, the second swaps
	/// the singular word instead. For example, a template with the singular word and a count of 5
	/// passes the first Replace unchanged, and the second then turns the word plural.
	/// </summary>
	public void SetMessageFriendInviteReward(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;
		AccountManager accountManager = AccountManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022014);
			m_labelTitle.font = localizeManager.GetFont();
		}

			string message = localizeManager.GetText(5039);
			string nickName = string.Empty;
			
			string msg = message;
			message = message.Replace(localizeManager.GetText(3031010), string.Format("{0}", m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010)));
			if(string.Equals(msg, message)){
				message = message.Replace(localizeManager.GetText(3031012), string.Format("{0}", m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010)));
			}
			
			// When AccountManager.Instance is null, the template is shown without the name and
			// count filled in.
			if (accountManager != null) {
				// The sender is named from the buddy list by SendID; a sender not in that list
				// gets the fallback text 3416.
				if (accountManager.BuddyList.ContainsKey(mailData.SendID)) {
					nickName = accountManager.BuddyList[mailData.SendID].Nickname;
					message = Asset_Common.GetReplaceTextNameNum( message, nickName, string.Format("{0:n0}", m_rewardCount));
				}
                else {
                    nickName = localizeManager.GetText(3416);
                    message = Asset_Common.GetReplaceTextNameNum(message, nickName, string.Format("{0:n0}", m_rewardCount));
                }
			}
		
		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}


	/// <summary>
	/// Uses the same singular/plural word swap as the friend-invite handler and then fills in only
	/// the count. The Google and Apple handlers repeat this with other templates and share title
	/// 3022015.
	/// </summary>
	public void SetMessageFirstFaceBookLogin(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022015);
			m_labelTitle.font = localizeManager.GetFont();
		}

		string message = localizeManager.GetText(5057);
		string msg = message;

		message = message.Replace(localizeManager.GetText(3031010), string.Format("{0}", m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010)));
		if(string.Equals(msg, message)){
			message = message.Replace(localizeManager.GetText(3031012), string.Format("{0}", m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010)));
		}

		message = Asset_Common.GetReplaceTextNum( message, string.Format("{0:n0}", m_rewardCount));

		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}


	/// <summary>
	/// Identical to the Facebook handler apart from body template 8001030.
	/// </summary>
	public void SetMessageFirstGooglePlusLogin(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022015);
			m_labelTitle.font = localizeManager.GetFont();
		}

		string message = localizeManager.GetText(8001030);
		string msg = message;

		message = message.Replace(localizeManager.GetText(3031010), string.Format("{0}", m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010)));
		if(string.Equals(msg, message)){
			message = message.Replace(localizeManager.GetText(3031012), string.Format("{0}", m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010)));
		}
		
		message = Asset_Common.GetReplaceTextNum( message, string.Format("{0:n0}", m_rewardCount));

		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}


	/// <summary>
	/// Identical to the Facebook handler apart from body template 8001031.
	/// </summary>
	public void SetMessageFirstAppleGameCenterLogin(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022015);
			m_labelTitle.font = localizeManager.GetFont();
		}
		
		string message = localizeManager.GetText(8001031);
		string msg = message;
		
		message = message.Replace(localizeManager.GetText(3031010), string.Format("{0}", m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010)));
		if(string.Equals(msg, message)){
			message = message.Replace(localizeManager.GetText(3031012), string.Format("{0}", m_rewardCount == 1 ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010)));
		}
		
		message = Asset_Common.GetReplaceTextNum( message, string.Format("{0:n0}", m_rewardCount));

		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}


	/// <summary>
	/// mailData.Message is a package key. When it is empty or not in the cash table, the method
	/// returns after setting the title, and both message labels keep their previous text.
	/// </summary>
	public void SetMessageNovicePakage(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022016);
			m_labelTitle.font = localizeManager.GetFont();
		}

		if(string.IsNullOrEmpty(mailData.Message)){
			return;
		}
		
		Asset_PackageData asset_PackageData = AssetTable.Instance.m_cashTable.GetAssetPackageData(mailData.Message);
		
		if(asset_PackageData == null){
			return;
		}
		
		string message = Asset_Common.GetReplaceTextName(localizeManager.GetText(8001049), localizeManager.GetText(asset_PackageData.m_nameTId));
		
		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		// Blanks the reward count text that SetRewardItem may already have written for this mail.
		if(m_labelReward != null){
			m_labelReward.text = string.Empty;
		}
		
		return;
	}


	/// <summary>
	/// Replaces literal placeholder tokens. [num] takes the mail Title, so Title "3", name "Gold"
	/// and count 2000 give "3", "Gold" and "2,000" in the template.
	/// </summary>
	public void SetMessageDailyEvent(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022017);
			m_labelTitle.font = localizeManager.GetFont();
		}

		string msg = LocalizeManager.Instance.GetText(8001004);
		msg = msg.Replace("[num]", mailData.Title);
		msg = msg.Replace("[rewardName]", m_rewardName);
		msg = msg.Replace("[rewardNum]", string.Format("{0:n0}", m_rewardCount));

			
		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = msg;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = msg;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		 		
		return;
	}
	
	/// <summary>
	/// Same token substitution as SetMessageDailyEvent with template 3021001 and title 3022018.
	/// </summary>
	public void SetMessageNewDailyEvent(CMailData mailData){

		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022018);
			m_labelTitle.font = localizeManager.GetFont();
		}

		string msg = localizeManager.GetText(3021001);
		msg = msg.Replace("[num]", mailData.Title);
		msg = msg.Replace("[rewardName]", m_rewardName);
		msg = msg.Replace("[rewardNum]", string.Format("{0:n0}", m_rewardCount));

		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = msg;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = msg;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}
	
	
	/// <summary>
	/// The reward name is always text 3020, whatever SetRewardItem stored; only the count comes
	/// from the mail.
	/// </summary>
	public void SetMessageGameCenterQuestReward(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = localizeManager.GetText(3022019);
			m_labelTitle.font = localizeManager.GetFont();
		}

		string message = Asset_Common.GetReplaceTextNameNum(localizeManager.GetText(8001053), localizeManager.GetText(3020), string.Format("{0:n0}", m_rewardCount));
		
		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}
	

	/// <summary>
	/// Title and body come straight from the mail without a text lookup; only the font is
	/// localized.
	/// </summary>
	public void SetMessageGMMessage(CMailData mailData){
		
		LocalizeManager localizeManager = LocalizeManager.Instance;

		if(m_labelTitle != null){
			m_labelTitle.text = mailData.Title;
			m_labelTitle.font = localizeManager.GetFont();
		}
		
		if(m_labelFoldMessage != null){
			m_labelFoldMessage.text = mailData.Message;
			m_labelFoldMessage.font = localizeManager.GetFont();
			m_labelFoldMessage.MakeEllipse();
		}
		if(m_labelUnFoldMessage != null){
			m_labelUnFoldMessage.text = mailData.Message;
			m_labelUnFoldMessage.font = localizeManager.GetFont();
		}
		
		return;
	}


	/// <summary>
	/// Order matters: SetRewardItem and SetRemainTime run before the handler, so the handler sees
	/// this mail's reward fields. For a type with no registered handler, the slot returns with the
	/// title and body left unchanged.
	/// </summary>
	public void SetMailInfo(CMailData mailData){

		m_mailId = mailData._id;
		
		SetRewardItem(mailData.AssetList);
		SetRemainTime(mailData.ExpireDate);

		var mailType = (CGameDefine.MailType)Enum.Parse(typeof(CGameDefine.MailType), mailData.Type);
		
		delegateMessage tmpDelegateMessage = null;
		if(!dicFunSetMessage.TryGetValue(mailType, out tmpDelegateMessage)){
			return;
		}

		tmpDelegateMessage(mailData);

		return;
	}




	/// <summary>
	/// Uses only the first asset, and indexing assetList[0] requires a non-empty list. An empty
	/// Type marks a mail without a reward: Close and Remove are shown, and Get and the reward panel
	/// are hidden. Otherwise the reverse applies and the icon, count and name are filled by asset
	/// type.
	/// </summary>
	private void SetRewardItem(List<CAssetData> assetList){
		if(m_goReward == null || m_spriteRewardIcon == null || m_labelReward == null || m_goButtonGet == null || m_goButtonClose == null){
			return;
		}
		
		LocalizeManager localizeManager = LocalizeManager.Instance;
		AssetTable assetTable = AssetTable.Instance;

		CAssetData asset = assetList[0];
		if(asset == null){
			return;
		}
		
		if(string.IsNullOrEmpty(asset.Type)){
			m_goButtonGet.SetActive(false);
			m_goButtonClose.SetActive(true);
			m_goButtonRemove.SetActive(true);
			m_goReward.SetActive(false);
			return;
		}
		else {
			m_goButtonGet.SetActive(true);
			m_goButtonClose.SetActive(false);
			m_goButtonRemove.SetActive(false);
			m_goReward.SetActive(true);
		}
		
		// int.Parse throws FormatException when Value is not an integer string.
		m_rewardCount = int.Parse(asset.Value);
		
		if(string.Equals(asset.Type, CGameDefine.ITEMTYPE.cash.ToString())){
			m_spriteRewardIcon.spriteName = "UI_Icon_cristal";
			m_spriteRewardIcon.MakePixelPerfect();
			// Each currency icon gets its own shrink factor after MakePixelPerfect, so icon sizes
			// differ by type.
			m_spriteRewardIcon.transform.localScale *= 0.8f;
			m_rewardName = (m_rewardCount == 1) ? localizeManager.GetText(3031012) : localizeManager.GetText(3031010);
			m_labelReward.text = string.Format("X{0:n0}", m_rewardCount);
		}
		else if(string.Equals(asset.Type, CGameDefine.ITEMTYPE.money.ToString())){
			m_spriteRewardIcon.spriteName = "UI_Icon_New_Coin";
			m_spriteRewardIcon.MakePixelPerfect();
			m_spriteRewardIcon.transform.localScale *= 0.91f;
			m_rewardName = (m_rewardCount == 1) ? localizeManager.GetText(3031013) : localizeManager.GetText(3031011);
			m_labelReward.text = string.Format("X{0:n0}", m_rewardCount);
		}
		else if(string.Equals(asset.Type, CGameDefine.ITEMTYPE.heart.ToString())){
			m_spriteRewardIcon.spriteName = "UI_Icon_heart";
			m_spriteRewardIcon.MakePixelPerfect();
			m_spriteRewardIcon.transform.localScale *= 0.7f;
			m_rewardName = localizeManager.GetText(3021);
			m_labelReward.text = string.Format("X{0:n0}", m_rewardCount);
		}
		else if(string.Equals(asset.Type, CGameDefine.ITEMTYPE.parts.ToString())){
			// The sprite is chosen by asset ID. A parts ID outside these three keeps whatever
			// sprite name the icon already had.
			if(string.Equals(asset.ID, "itm_parts01") || string.Equals(asset.ID, "itm_parts02")){
				m_spriteRewardIcon.spriteName = "mP";
				m_spriteRewardIcon.MakePixelPerfect();
			}
			else if(string.Equals(asset.ID, "itm_HQparts")){
				m_spriteRewardIcon.spriteName = "mHP";
				m_spriteRewardIcon.MakePixelPerfect();
				m_spriteRewardIcon.transform.localScale *= 0.9f;
			}
			else if(string.Equals(asset.ID, "itm_SHQparts")){
				m_spriteRewardIcon.spriteName = "mSP";
				m_spriteRewardIcon.MakePixelPerfect();
				m_spriteRewardIcon.transform.localScale *= 0.8f;
			}
			
			// The name and count label are set only when the item table knows the ID; otherwise
			// the previous values stay.
			ItemModel itemModel = assetTable.m_ItemTable.GetItemModel(asset.ID);
			if(itemModel != null){
				m_rewardName = localizeManager.GetText(itemModel.nameTextTid);
				m_labelReward.text = string.Format("X{0:n0}", m_rewardCount);
			}
		}
		else if(string.Equals(asset.Type, CGameDefine.ITEMTYPE.item.ToString())){
			// Icon, name and count all come from the item model, and the icon is moved to
			// m_vPosLobbyItem. Nothing is set when the model is missing.
			ItemModel itemModel = assetTable.m_ItemTable.GetItemModel(asset.ID);
			if(itemModel != null){
				m_rewardName = localizeManager.GetText(itemModel.nameTextTid);
				m_labelReward.text = string.Format("X{0:n0}", m_rewardCount);
				m_spriteRewardIcon.spriteName = itemModel.icon;
				m_spriteRewardIcon.MakePixelPerfect();
				m_spriteRewardIcon.transform.localPosition = m_vPosLobbyItem;
				m_spriteRewardIcon.transform.localScale *= 0.5f;
			}
		}
		else {
			// Any other type gets the generic present icon. The count label is hidden, so only the
			// name describes these rewards.
			m_spriteRewardIcon.spriteName = "UI_icon_Present";
			m_spriteRewardIcon.MakePixelPerfect();
			m_spriteRewardIcon.transform.localPosition = Vector3.zero;
			m_spriteRewardIcon.transform.localScale *= 0.73f;
			m_labelReward.gameObject.SetActive(false);
			if(string.Equals(asset.Type, CGameDefine.ITEMTYPE.pet.ToString())){
				Asset_BotData asset_BotData = assetTable.m_botTable.GetAssetData(asset.ID);
				if(asset_BotData != null){
					m_rewardName = localizeManager.GetText(asset_BotData.m_nameTid);
				}
			}
			else if(string.Equals(asset.Type, CGameDefine.ITEMTYPE.equip.ToString())){
				Asset_GearData asset_GearData = assetTable.m_gearTable.GetAssetData(asset.ID);
				if(asset_GearData != null){
					m_rewardName = localizeManager.GetText(asset_GearData.m_nameTid);
				}
			}
			else if(string.Equals(asset.Type, CGameDefine.ITEMTYPE.character.ToString()) || string.Equals(asset.Type, "char")){
				Asset_CharacterData asset_CharacterData = assetTable.m_charTable.GetAssetData(asset.ID);
				if(asset_CharacterData != null){
					m_rewardName = localizeManager.GetText(asset_CharacterData.m_nameTid);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Shows only the largest whole unit left: days if at least one day remains, else hours, else
	/// minutes. Under a minute shows 1 minute. For example, 2 days 5 hours gives "2" plus text
	/// 3046, and 0 days 3 hours gives " 3" plus text 3045. A leading space appears because
	/// timeString starts empty.
	/// </summary>
	private void SetRemainTime(DateTime expireData){
		// Time
		if(m_labelTime == null){
			return;
		}
		
		// The sentinel maximum date and an already-passed expiry both return and leave the label's
		// previous text. Because of the expiry check, days is never negative below.
		if (expireData == Asset_Common.MaxValue)
			return;
		
		if (expireData <= DateTime.UtcNow)
			return;
		
		TimeSpan span = expireData - DateTime.UtcNow;
		int days = span.Days;
		int hours = span.Hours;
		int mins = span.Minutes;
		string timeString = string.Empty;

		LocalizeManager localizeManager = LocalizeManager.Instance;
		if(days > 0){
			timeString = string.Format("{0}{1}", days, localizeManager.GetText(3046));
		}
		else if(days == 0){
			if(hours > 0){
				timeString = string.Format("{0} {1}{2}", timeString, hours, localizeManager.GetText(3045));
			}
			else if(hours == 0){
				if(mins > 0){
					timeString = string.Format("{0} {1}{2}", timeString, mins, localizeManager.GetText(3044));
				}
				else{
					// Rounds any remainder under one minute up to "1" so the label never shows
					// zero.
					timeString = string.Format("{0}{1}", "1", localizeManager.GetText(3044));
				}
			}
		}

		m_labelTime.font = localizeManager.GetFont();
		// Text 3143 is appended after the unit, separated by a space.
		m_labelTime.text = string.Format("{0} {1}", timeString, localizeManager.GetText(3143));
		
		return;
	}



	//Button Events

	public void ButtonGet(){
		// Only sends the read-mail request with the stored id; this slot changes nothing locally.
		NetManager.Instance.C2P_RequestReadMail(m_mailId);
	}

	public void ButtonClose(){
		// true means folded: the short layout is shown and the full message is hidden.
		ActiveFold(true);
	}

	public void ButtonOK(){
		// Unfolds the slot to show the full message.
		ActiveFold(false);
	}

	public void ButtonRemove(){
		// Sends the same read-mail request as ButtonGet.
		NetManager.Instance.C2P_RequestReadMail(m_mailId);
	}



	//Methods

	public void onFold(){
		// Same as ButtonClose.
		ActiveFold(true);
	}

	/// <summary>
	/// Does nothing unless all four references are set. When folded, the collider sits at z = -1
	/// with the folded size. When unfolded, it is moved down by half the height gained, which keeps
	/// its top edge in place. For a folded height of 100 and an unfolded height of 300, the centre
	/// y is -100, so the collider spans +50 to -250 and the folded top edge stays at +50.
	/// </summary>
	public void ActiveFold(bool active){
		if(m_goUnFold == null || m_goFold == null || m_boxCollider == null || m_trnsBackground == null){
			return;
		}

		m_goUnFold.SetActive(!active);
		m_goFold.SetActive(active);
		m_boxCollider.center = active? Vector3.forward * -1.0f : (((m_vScaleUnFoldBackground.y - m_vScaleFoldBackground.y) * 0.5f) * - Vector3.up);
		m_boxCollider.size = active? m_vScaleFoldBackground : m_vScaleUnFoldBackground;
		m_trnsBackground.localScale = active? m_vScaleFoldBackground : m_vScaleUnFoldBackground;

		// The slot height has changed, so the lobby mail grid is asked to lay its slots out again.
		UILobbyManager.Instance.m_uiMailHelper.m_gridMailSlot.UpdateGridRepositionState();
	}
}
