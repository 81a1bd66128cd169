/*
 * Holds game-wide constants and enums, parsers that turn table strings into those enums,
 * unlock-condition checks, UI enable and gray helpers, and placeholder substitution for localized
 * text. Each parser compares case-insensitively against fixed literals and falls back to a
 * sentinel member, either eNone or eMax, when nothing matches. CheckUnlock runs the private check
 * delegates in FunCheckUnlock against one lock dictionary. Each check reads
 * NetManager.Instance.UserData, so unlock results depend on user data being loaded first.
 * GetFirstUnlockText walks the same lock types to build a message for the first condition it can
 * describe.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shared;

[Serializable]
public class Asset_Common
{
	public enum eAskType
	{
		Heart = 0,
		OpenGate,
	}

	public enum eMailType
	{
		SendHeart = 0,
		AskHeart,
		AskGateway,
		SendGateway
	}

	public const int InvalidID = -1;
	public const int RewardScore_SavingFriend = 5000; //친구 구해주면 주는 점수

	public const int RewardGold_MissionClear = 200; //스테이지 클리어
	public const int RewardGold_GoalPoint	= 300;	//최종 골인지점 도달
	
	public const int RewardCash_AchievStar3 = 1;	//스테이지 3성 클리어

	public const float LimitTimeGearAfterJump = 0.2f;	//점프후 기어 작동제한시간
	public const float LimitTimeSlidingUp = 0.02f;		//슬라이딩 Up 취소 제한시간

	public const int LimitRankScoreForAddGoldCount = 100000;
	public const int GetScoreRewardGoldInRankingMode = 20;
	/// <summary>
	/// Derived from the per-score reward at compile time: 20 * 50 = 1000.
	/// </summary>
	public const int LimitScoreRewardGoldInRankingMode = GetScoreRewardGoldInRankingMode * 50;
	public const int LimitComboCount = 8;

	/// <summary>
	/// These are static fields rather than const, so any code can reassign them at runtime and
	/// every later reader sees the new value.
	/// </summary>
	public static int MaxMission = 3;
	public static int InvalidMission = -1;
	
	public static int InvalidText = -1;
	
	public static int InvalidValue = -1;
	public static int InvalidZero = 0;
	
	public static short InvalidStageID = -1;
	public static short MinCenterOnChild = 3;
	public static short MaxCenterOnChild = 73;
	
	public static int MaxRankSlot = 15;
	/// <summary>
	/// Computed once when the class is initialised, from the field declared just above: (15 - 1) /
	/// 2 = 7. Static initialisers run in textual order, so this field must stay below MaxRankSlot.
	/// Changing MaxRankSlot later does not update it.
	/// </summary>
	public static int MaxHalfRankSlot = (MaxRankSlot - 1) / 2;
	
	public static string GoldIconName = "UI_Icon_coin";
	public static string CashIconName = "UI_Icon_cristal";
	public static string HeartIconName = "UI_Icon_heart";
	public static string BotCardIconName = "UI_btn_main_botshop";
	public static string AskKeyIconName = "key_2";
	public const string m_defaultCharacterTId = "char_tommy";
	public const string m_defaultJetpackTId = "gear_rocket00";
	public const string m_defaultBotTid = "bot_005h";
    public const string m_TutorialMC = "Npc_01";
	public const string m_TutorialMC_Upgrage = "Npc_02";
	public const float LoadingWaitTime = 3f;				//스테이지 로딩중 이어하기 버튼 누를경우 다음 넘어가는 버튼 숨기는 체크기능
	public const int minVipDay = 1;						//특별회원 보상 받기가능한 잔여일.
	public const string m_defaultTeamName = "No Name";
	
	public static string NoneSelectJetpack = "UI_Btn_jet_img_off";
	public static string NoneSelectBot = "UI_Btn_bot_img_off";
	
	public static string BronzeBotBackName = "UI_botcard_normal";
	public static string SilverBotBackName = "UI_botcard_hero";
	public static string HeroGradeBackName = "NewUI01_UI_BotList_High";
	public static string NormalGradeBackName = "NewUI01_UI_BotList_normal";
	
	public static string SelectButtonImgName = "UI_Btn_Ok";
	public static string SelectedButtonImgName = "UI_Btn_no";
	
	/// <summary>
	/// x and y carry the sprite's width and height; z stays 1 so the scale stays neutral on that
	/// axis.
	/// </summary>
	public static Vector3 GoldIconScale = new Vector3(50f, 50f, 1f);
	public static Vector3 CashIconScale = new Vector3(50f, 44f, 1f);
	public static Vector3 HeartIconScale = new Vector3(50f, 46f, 1f);
	
	public static Color SlotGrayColor = new Color(0.4f, 0.4f, 0.4f);
	public static string SlotBGOwnSpriteName = "01_BotBG";
	public static string SlotBGGraySpriteName = "01_BotBG_Grey";
	
	public static string SlotBG2OwnSpriteName = "NewUI01_UI_Bot_bg";
	public static string SlotBG2OffSpriteName = "NewUI01_UI_Bot_bg_Off";
	
	/// <summary>
	/// Entries 0 and 1 hold the same sprite names as BronzeBotBackName and SilverBotBackName, so
	/// code indexing by type and code using the named fields get the same art.
	/// </summary>
	public static string[] BotTypeSpriteName = { "UI_botcard_normal", "UI_botcard_hero" };
	
	public const string m_partsName01 = "itm_parts01";
	public const string m_partsName02 = "itm_parts02";
	public const string m_partsHName = "itm_HQparts";
	public const string m_partsSHName = "itm_SHQparts";
	
	public static int OpenStageRoulette = 5;
	
	public const string m_lastNoticeOpenTime = "LastNoticeOpenTime";
	
	public const string m_colorMailName = "22c2f8";		//사용자 정보용 글씨 색깔
	public const string m_colorMailReward = "62df49";		//보상 정보용 글씨색깔
	#region [UI Check Unlock]

	/// <summary>
	/// Every check receives the whole lock dictionary and looks up only its own key, so a single
	/// dictionary can carry several conditions at once.
	/// </summary>
	private delegate bool delegateCheckUnlock(Dictionary<CGameDefine.LockType, int> dicLock);
	/// <summary>
	/// CheckUnlock indexes this array by every LockType ordinal below maxlock. It must therefore
	/// have at least that many entries, and a null entry counts as a pass.
	/// </summary>
	static delegateCheckUnlock[] FunCheckUnlock =	{	CheckStage,
														CheckLevel,
														CheckBuyBotCount,
														CheckMaxLevelBotCount,
														CheckCombo,
														CheckArea,
														CheckGateway
													};

	//							1게이트		2게이트		3게이트		4게이트
	static byte[] byGateWayIndex = { 11,			32,			53,			74 };

	static public string PackageOpenDay = "PackageOpenDay";
	static public string SurvivalPackageOpenDay = "SurvivalPackageOpenDay";
	static public string VipPackageOpenDay = "VipPackageOpenDay";

	static public string PhotoSpriteDefault = "UI_Cha_photo00";

	/// <summary>
	/// A format pattern rather than a finished key, e.g. string.Format(AutoUsingItem, 3) gives
	/// "AutoUsing_3".
	/// </summary>
	static public  string AutoUsingItem = "AutoUsing_{0}";
	static public  string PrevSelectStage = "PrevSelectStage";

	static public string LastMailTime = "LastMailTime";
	static public string LastGiftTime = "LastGiftTime";
	static public string LastGMTime = "LastGMTime";

	static public string OpenMailTime = "OpenMailTime";
	static public string OpenGiftTime = "OpenGiftTime";
	static public string OpenGMTime = "OpenGMTime";

	static public string OpenEnchantTime = "OpenEnchantTime";
	static public string LastEnchantTime = "LastEnchantTime";
	
	static public string OpenReviewStage = "OpenReviewStage";

	static public string EventX2 = "UI_Event_X2_Txt";
	static public string VipX2 = "UI_Vip_X2_Txt";

	/// <summary>
	/// Built from whole seconds, so it lies just under DateTime.MaxValue, which also carries the
	/// fractional ticks of its last second.
	/// </summary>
	public static System.DateTime				MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59);

	public static int					TutorialStage_First = 1;
	public static int					TutorialStage_Last = 3;
	public static int					MaxStage_ShowLifeIndicator = 21;		//인디케이터 보여줄 최대 스테이지번호
	
	public static string				TIdVip = "vip_cash_30";
	/// <summary>
	/// eMax is both the member count and the value GetEnergyType returns for unknown text. Check
	/// for it before using a parsed value as an array index.
	/// </summary>
	public enum EnergyType
	{
		eRed = 0,
		eBlue,
		eMax
	}	

	public enum GearType
	{
		eDefault = 0,
		eRocket,
		eGlider,
		ePropeller,
		eBooster2,

		eMax
	}

	/// <summary>
	/// string.Compare with ignoreCase true makes "RED", "Red" and "red" all match. A null or
	/// unknown input compares non-zero against both literals, so the result is eMax.
	/// </summary>
	public static EnergyType GetEnergyType(string s)
	{
		if(string.Compare("red", s, true) == 0)
		{
			return EnergyType.eRed;
		}
		else if(string.Compare("blue", s, true) == 0)
		{
			return EnergyType.eBlue;
		}

		return EnergyType.eMax;
	}

	public enum ObjectType
	{
		eNone = 0,
		eQuickBoy,
		eBot,
		eZomebie,
		eDNpc,
		eFNpc,
		eBox,
		eObstacle
	}

	/// <summary>
	/// Each branch needs a whole-string match, ignoring case, against one literal. Table text must
	/// match that literal exactly apart from case, including its spelling, or the result is eNone.
	/// </summary>
	public static ObjectType	GetObjectType(string s)
	{
		if (string.Compare("QuickBoy", s, true) == 0)
		{
			return ObjectType.eQuickBoy;
		}
		else if (string.Compare("Bot", s, true) == 0)
		{
			return ObjectType.eBot;
		}
		else if (string.Compare("Zomebie", s, true) == 0)
		{
			return ObjectType.eZomebie;
		}
		else if (string.Compare("DNpc", s, true) == 0)
		{
			return ObjectType.eDNpc;
		}
		else if (string.Compare("FNpc", s, true) == 0)
		{
			return ObjectType.eFNpc;
		}
		else if (string.Compare("Box", s, true) == 0)
		{
			return ObjectType.eBox;
		}
		else if (string.Compare("Obstacle", s, true) == 0)
		{
			return ObjectType.eObstacle;
		}

		return ObjectType.eNone;
	}

	/// <summary>
	/// Unknown or null text yields eMax, the same value that counts the gear types. A caller that
	/// indexes per-gear arrays with the result must reject eMax first.
	/// </summary>
	public static GearType GetGearType(string s)
	{
		if(string.Compare("default", s, true) == 0)
		{
			return GearType.eDefault;
		}
		else if(string.Compare("rocket", s, true) == 0)
		{
			return GearType.eRocket;
		}
		else if(string.Compare("glider", s, true) == 0)
		{
			return GearType.eGlider;
		}
		else if(string.Compare("propeller", s, true) == 0)
		{
			return GearType.ePropeller;
		}
		else if(string.Compare("booster2", s, true) == 0)
		{
			return GearType.eBooster2;
		}

		return GearType.eMax;
	}

	public enum ActionType
	{
		eNone = 0,
		eScore,
		eGold,
		eEnergy,
		eLife,
		eParts,
		eMagnet,
		eShield,
		eRush,
		eGift,
		eDeliveryMagnet,
	}

	/// <summary>
	/// Whole-string comparison means "Magnet" and "DeliveryMagnet" cannot be mistaken for each
	/// other, whatever order the branches are in. Unmatched text yields eNone.
	/// </summary>
	public static ActionType GetActionType(string s)
	{
		if(string.Compare("Score", s, true) == 0)
		{
			return ActionType.eScore;
		}
		else if(string.Compare("Gold", s, true) == 0)
		{
			return ActionType.eGold;
		}
		else if(string.Compare("Energy", s, true) == 0)
		{
			return ActionType.eEnergy;
		}
		else if(string.Compare("Life", s, true) == 0)
		{
			return ActionType.eLife;
		}
		else if(string.Compare("Parts", s, true) == 0)
		{
			return ActionType.eParts;
		}
		else if(string.Compare("Magnet", s, true) == 0)
		{
			return ActionType.eMagnet;
		}
		else if(string.Compare("Shield", s, true) == 0)
		{
			return ActionType.eShield;
		}
		else if(string.Compare("Rush", s, true) == 0)
		{
			return ActionType.eRush;
		}
		else if(string.Compare("Gift", s, true) == 0)
		{
			return ActionType.eGift;
		}
		else if(string.Compare("DeliveryMagnet", s, true) == 0)
		{
			return ActionType.eDeliveryMagnet;
		}

		return ActionType.eNone;
	}

	public enum LobbyBuffType
	{
		eNone = 0,
		eAddScore,
		eAddGold,
		eAddMagnetTime,
		eAddShieldTime,
		eAddScoreXTime,
		eAddEnergy,
		eAddGearTime,
		eAddAbilityDistance,
		eAddAbilityEarning,
		eAddAbilityDelivery,
		eAddAbilityCombo,
		eSubtractBotCooltime,
	}

	/// <summary>
	/// These literals overlap with those of GetBuffType, e.g. "AddScore", but map to a different
	/// enum. Which parser is called decides the meaning of the same string.
	/// </summary>
	public static LobbyBuffType GetLobbyBuffType(string s)
	{
		if(string.Compare("AddScore", s, true) == 0)
		{
			return LobbyBuffType.eAddScore;
		}
		else if(string.Compare("AddGold", s, true) == 0)
		{
			return LobbyBuffType.eAddGold;
		}
		else if(string.Compare("AddMagnetTime", s, true) == 0)
		{
			return LobbyBuffType.eAddMagnetTime;
		}
		else if(string.Compare("AddShieldTime", s, true) == 0)
		{
			return LobbyBuffType.eAddShieldTime;
		}
		else if(string.Compare("AddScoreXTime", s, true) == 0)
		{
			return LobbyBuffType.eAddScoreXTime;
		}
		else if(string.Compare("AddEnergy", s, true) == 0)
		{
			return LobbyBuffType.eAddEnergy;
		}
		else if(string.Compare("AddGearTime", s, true) == 0)
		{
			return LobbyBuffType.eAddGearTime;
		}
		else if(string.Compare("AddAbilityDistance", s, true) == 0)
		{
			return LobbyBuffType.eAddAbilityDistance;
		}
		else if(string.Compare("AddAbilityEarning", s, true) == 0)
		{
			return LobbyBuffType.eAddAbilityEarning;
		}
		else if(string.Compare("AddAbilityDelivery", s, true) == 0)
		{
			return LobbyBuffType.eAddAbilityDelivery;
		}
		else if(string.Compare("AddAbilityCombo", s, true) == 0)
		{
			return LobbyBuffType.eAddAbilityCombo;
		}
		else if(string.Compare("SubtractBotCooltime", s, true) == 0)
		{
			return LobbyBuffType.eSubtractBotCooltime;
		}


		return LobbyBuffType.eNone;
	}

	public enum BuffType
	{
		eNone = 0,
		eAddScore,
		eAddGold,
		eAddEnergy,
		eAddLife,
		eCreateItem,
		eCreateEnergyItem,
		eAddActionTime,
		eAddGearTime,
		eAddPercentGearTime,
		eChangeEnergyItem,
		eDestroySomething,
		eRescueSomeone,
		eResurrectSomeone,
		eCombineMaterialExp,
		eCombineMaterialClass,
		eDecreaseCooltime,
		eAddActionTime_Magnet,
		eAddActionTime_Shield,
		eAddActionTime_ScoreX,
	}

	/// <summary>
	/// "AddActionTime" is tested before "AddActionTime_Magnet". Compare checks full equality rather
	/// than prefixes, so the suffixed names still reach their own branches.
	/// </summary>
	public static BuffType GetBuffType(string s)
	{
		if(string.Compare("AddScore", s, true) == 0)
		{
			return BuffType.eAddScore;
		}
		else if(string.Compare("AddGold", s, true) == 0)
		{
			return BuffType.eAddGold;
		}
		else if(string.Compare("AddEnergy", s, true) == 0)
		{
			return BuffType.eAddEnergy;
		}
		else if(string.Compare("AddLife", s, true) == 0)
		{
			return BuffType.eAddLife;
		}
		else if(string.Compare("CreateItem", s, true) == 0)
		{
			return BuffType.eCreateItem;
		}
		else if(string.Compare("CreateEnergyItem", s, true) == 0)
		{
			return BuffType.eCreateEnergyItem;
		}
		else if(string.Compare("AddActionTime", s, true) == 0)
		{
			return BuffType.eAddActionTime;
		}
		else if(string.Compare("AddGearTime", s, true) == 0)
		{
			return BuffType.eAddGearTime;
		}
		else if(string.Compare("AddPercentGearTime", s, true) == 0)
		{
			return BuffType.eAddPercentGearTime;
		}
		else if(string.Compare("ChangeEnergyItem", s, true) == 0)
		{
			return BuffType.eChangeEnergyItem;
		}
		else if(string.Compare("DestroySomething", s, true) == 0)
		{
			return BuffType.eDestroySomething;
		}
		else if(string.Compare("RescueSomeone", s, true) == 0)
		{
			return BuffType.eRescueSomeone;
		}
		else if(string.Compare("ResurrectSomeone", s, true) == 0)
		{
			return BuffType.eResurrectSomeone;
		}
		else if(string.Compare("CombineMaterialExp", s, true) == 0)
		{
			return BuffType.eCombineMaterialExp;
		}
		else if(string.Compare("CombineMaterialClass", s, true) == 0)
		{
			return BuffType.eCombineMaterialClass;
		}
		else if(string.Compare("DecreaseCooltime", s, true) == 0)
		{
			return BuffType.eDecreaseCooltime;
		}
		else if(string.Compare("AddActionTime_Magnet", s, true) == 0)
		{
			return BuffType.eAddActionTime_Magnet;
		}
		else if(string.Compare("AddActionTime_Shield", s, true) == 0)
		{
			return BuffType.eAddActionTime_Shield;
		}
		else if(string.Compare("AddActionTime_ScoreX", s, true) == 0)
		{
			return BuffType.eAddActionTime_ScoreX;
		}

		return BuffType.eNone;
	}

	/// <summary>
	/// Linear scaling of a base value by level times per-level amount, e.g. v=10, l=3, pl=0.5 gives
	/// 10 + 1.5 = 11.5. The negative variant gives 8.5.
	/// </summary>
	public static float GetBufffValue_Positive(float v, float l, float pl) { return v + (l * pl); }
	public static float GetBufffValue_Nagative(float v, float l, float pl) { return v - (l * pl); }

	public enum Buff_ApplyType
	{
		eNone = 0,
		ePow,
	}

	/// <summary>
	/// Only "Pow", ignoring case, is recognised. Any other text, null included, yields eNone.
	/// </summary>
	public static Buff_ApplyType GetBuff_ApplyType(string s)
	{
		if(string.Compare("Pow", s, true) == 0)
		{
			return Buff_ApplyType.ePow;
		}

		return Buff_ApplyType.eNone;
	}

	public enum StageType
	{
		Stage_Normal = 0,
		Stage_Bonus,
		Stage_Gateway
	}

	public enum LobbyItemType
	{
		eNone = 0,
		eCash,
		eGold,
		eHeart,
		eCharacter,
		eJetpack,
		eBot,
    	eGateOpen,	//게이트 오픈권
    	eItem,
    	ePetCard,	//동물 카드
	}

	public enum Option
	{
		eSound,
		eBGM,
		ePushAlarm,
		eLanguage
	}

	public enum ExitType
	{
		eHome = 0,
		eAgain,
		eNext
	}

	public enum SelectItem
	{
		eNone = 0,
		eFirstBot,
		eSndBot,
		eCharacter,
		eJetpack
	}

	public enum ModalType
	{
		eNone			= 0,
		eOK				= 1,
		eYesNo			= 2
	}

	/// <summary>
	/// eMax follows eWon = 4, so it equals 5 and can size per-payment arrays.
	/// </summary>
	public enum PaymentType
	{
		eGold			= 0,
		eCash			= 1,
		eDone			= 2,
		eDollar			= 3,
		eWon			= 4,
		eMax,
	}

	public enum BotSkillType
	{
		eNone			= 0,
		ePassive		= 1,
		eActive_ItemPerCoolTime	= 2,
		eActive_ActionPerCoolTime = 3,
		eActive_ActionPerRecoolTime = 4,
	}

	public enum Attaker
	{
		eNone			= 0,
		ePlayer			= 1,
		eBot			= 2,
		eZombie			= 3
	}

	public enum AttackType
	{
		eNone			= 0,
		eTrample		= 1,
		eShield			= 2,
		eKick			= 3,
		eBot			= 4
	}

	public enum SlidingState
	{
		eNone			= 0,
		eDown			= 1,
		eLoop			= 2,
		eUp				= 3
	}

	public enum SpawnType
	{
		eNone			= 0,
		eItem			= 1,
		eObject			= 2,
		eNpc			= 3,
		eZombie			= 4,
		eCombine		= 5,
		eTrigger		= 6,
		eFX				= 7,
	}

	public enum FXComponentType
	{
		eNone			= 0,
		eSprite			= 1,
		eAnimation		= 2,
		eAnimator		= 3,
	}

	public enum ItemProbabilityTable
	{
		eNone			= 0,
		eDynamicProbability = 1,
		eStaticProbability	= 2,
	}

	public enum ItemPhysicType
	{
		eNone			= 0,
		eDynamic		= 1,
		eStatic			= 2,
		eMax			= 3,
	}

	public enum ItemUsageCondition
	{
		eNone			= 0,
		eStartPlay		= 1,
		eAfterCharDeath = 2,
	}

	public enum StartFollowTimeYieldType
	{
		eSpawn			= 0,
		eAction			= 1
	}

	public enum Class
	{
		eNone            = 0,
		eS               = 1,
		eA               = 2,
		eB               = 3,
		eC = 4,
	}

	/// <summary>
	/// eMax doubles as the count of mission kinds and as the result of GetMissionType for text it
	/// does not recognise.
	/// </summary>
	public enum MissionType
	{
		eCollectCoin = 0,
		eCollectParts,
		eCollectHQParts,
		eCollectSHQParts,
		eCollectItem,
		eProbeBox,
		eKillZombie,
		eSuccessDelivery,
		eSurvival,
		eAchieveScore,
		eAchieveCombo,
		eCollectEnergyR,
		eCollectEnergyB,

		eMax
	}

	public static MissionType GetMissionType(string s)
	{
		if(string.Compare("CollectCoin", s, true) == 0)
		{
			return MissionType.eCollectCoin;
		}
		else if(string.Compare("CollectParts", s, true) == 0)
		{
			return MissionType.eCollectParts;
		}
		else if(string.Compare("CollectHQParts", s, true) == 0)
		{
			return MissionType.eCollectHQParts;
		}
		else if(string.Compare("CollectSHQParts", s, true) == 0)
		{
			return MissionType.eCollectSHQParts;
		}
		else if(string.Compare("CollectItem", s, true) == 0)
		{
			return MissionType.eCollectItem;
		}
		else if(string.Compare("ProbeBox", s, true) == 0)
		{
			return MissionType.eProbeBox;
		}
		else if(string.Compare("KillZombie", s, true) == 0)
		{
			return MissionType.eKillZombie;
		}
		else if(string.Compare("SuccessDelivery", s, true) == 0)
		{
			return MissionType.eSuccessDelivery;
		}
		else if(string.Compare("Survival", s, true) == 0)
		{
			return MissionType.eSurvival;
		}
		else if(string.Compare("AchieveScore", s, true) == 0)
		{
			return MissionType.eAchieveScore;
		}
		else if(string.Compare("AchieveCombo", s, true) == 0)
		{
			return MissionType.eAchieveCombo;
		}
		else if(string.Compare("CollectEnergyR", s, true) == 0)
		{
			return MissionType.eCollectEnergyR;
		}
		else if(string.Compare("CollectEnergyB", s, true) == 0)
		{
			return MissionType.eCollectEnergyB;
		}

		return MissionType.eMax;
	}

	public enum MessageType
	{
		eNone = 0,
		eNormal,
		eIcon,
		ePopup,
		eCenterPopup
	}

	public enum ButtonState
	{
		eNone		= 0,
		eUse		= 1,
		ePrice		= 2,
		eBuy		= 3,
		eActive		= 4
	}

	public enum StarSection
	{
		eNone = 0,
		eS1,
		eS2,
		eS3,
	}

	public enum SubShopType
	{
		eNone = 0,
		eShield,
		eLife,
	}

	public enum RewardType
	{
		eFail		= 0,
		eFirst		= 1,
		eClear		= 2,
	}

	public enum BotMakeGrade
	{
		eBronze = 0,
		eSilver = 1,
		eGold = 2
	}

	public enum InputControlBlockType
	{
		eNone = 0,
		eInput_Jump,
		eInput_Diving,
		eInput_Sliding,
		eInput_Gear,
		eInput_LifeBack,
		eInput_Delivery
	}

	public static InputControlBlockType GetInputControlBlockType(string s)
	{
		if(string.Compare("Input_Jump", s, true) == 0)
		{
			return InputControlBlockType.eInput_Jump;
		}
		else if(string.Compare("Input_Diving", s, true) == 0)
		{
			return InputControlBlockType.eInput_Diving;
		}
		else if(string.Compare("Input_Sliding", s, true) == 0)
		{
			return InputControlBlockType.eInput_Sliding;
		}
		else if(string.Compare("Input_Gear", s, true) == 0)
		{
			return InputControlBlockType.eInput_Gear;
		}
		else if(string.Compare("Input_LifeBack", s, true) == 0)
		{
			return InputControlBlockType.eInput_LifeBack;
		}
		else if(string.Compare("Input_Delivery", s, true) == 0)
		{
			return InputControlBlockType.eInput_Delivery;
		}

		return InputControlBlockType.eNone;
	}

	public enum PlayerActionReservation
	{
		eReserve_None = 0,
		eReserve_Jump,
		eReserve_Sliding,
		eReserve_Max
	}

	public enum PlayerOrder
	{
		eMain = 0,
		eSub,
		eMax,
	}

	public enum ClanAbility
	{
		eNone = 0,
		eDistance,
		eEarning,
		eDelivery,
		eCombo,
	}

	public enum BotGrade
	{
		Bronze = 0,
		Silver,
		Gold
	}
	
	
	public enum UsingGameMode
	{
		eNone = 0,
		eStory,
		eWRank,
		eMRank,
		eCommonRank,
		eCommon,
		eMax,
	}

	public enum PetGradeType
	{
		PetType_Bronze = 0,
		PetType_Silver,
		PetType_Gold,
	}

	public enum EnchantEffectID
	{
		 e00 = 0,
		 e01,
		 e02,
		 e03,
		 e04,
		 e05,

		 eMax,
	}

	/// <summary>
	/// Each constant occupies its own bit (1, 2, 4, 8, 16, 32), so states combine with | and are
	/// tested with &amp;. For example, RunningOfFury | TechniqueOfShield = 2 | 32 = 34, and 34
	/// &amp; EnchantState_Adrenalin is 0.
	/// </summary>
	public const int EnchantState_InjuryFightingSpirit = 1 << 0;
	public const int EnchantState_RunningOfFury = 1 << 1;
	public const int EnchantState_Adrenalin = 1 << 2;
	public const int EnchantState_BrilliantAirAction = 1 << 3;
	public const int EnchantState_TechniqueOfStatorLineFlight = 1 << 4;
	public const int EnchantState_TechniqueOfShield = 1 << 5;
	
	/// <summary>
	/// Only eBlue and eRed have sprites. eMax, or any other value, returns an empty string rather
	/// than null.
	/// </summary>
	public static string GetEnergyBallSpriteName(EnergyType type)
	{
		if(type == EnergyType.eBlue)
		{
			return "mSBE";
		}
		else if(type == EnergyType.eRed)
		{
			return "mSRE";
		}

		return string.Empty;
	}

	/// <summary>
	/// Walks lock types in ordinal order and returns the localized text for the first present
	/// condition it can resolve, with "[num]" filled in. It returns null if the stage map table is
	/// not loaded or no condition yields text. The dictionary must not be null, since ContainsKey
	/// is called on it directly.
	/// </summary>
	public static string GetFirstUnlockText(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		StageMapXml mapXml = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if ( mapXml == null ) return null;

		for ( int i = 0, max = (int)CGameDefine.LockType.maxlock; i < max; ++i )
		{
			if ( dicLock.ContainsKey( (CGameDefine.LockType)i ) ) 
			{
				// The text ID is derived from the lock ordinal, e.g. ordinal 2 reads text 19003. A
				// lock type with no text is skipped rather than ending the search.
				string sText = LocalizeManager.Instance.GetText( 19001 + i, false );
				if ( string.IsNullOrEmpty(sText) ) continue;

				// 게이트 체크가 특수한 방법이라 다른 예외처리 해줌.
				if ( CGameDefine.LockType.gateway == (CGameDefine.LockType)i )
				{
					// Gateway lock values are stage-like positions mapped onto gate numbers. The
					// first threshold the value does not exceed gives gate index + 1. For example,
					// 32 fails 11 but passes 32, so "[num]" becomes "2". A value above every
					// threshold returns nothing here, and the outer loop moves on to later lock
					// types.
					for ( int indexArray = 0; indexArray < byGateWayIndex.Length; ++indexArray ) 
					{
						if ( dicLock[(CGameDefine.LockType)i] <= byGateWayIndex[indexArray] )
							return sText.Replace( "[num]", string.Format( "{0:n0}", indexArray + 1 ) );
					}
				}
				else if ( CGameDefine.LockType.stage == (CGameDefine.LockType)i )
				{
					// The lock value is cast to short for the lookup, so values above 32767 wrap.
					// If no map entry exists, the loop continues to the next lock type. The text
					// shows the entry's m_logTID rather than the raw lock value.
					StageMapData stgdata = mapXml.GetStageMapData( (short)dicLock[(CGameDefine.LockType)i] );
					if ( stgdata != null )
						return sText.Replace( "[num]", string.Format( "{0:n0}", stgdata.m_logTID ) );
				}
				else
					return sText.Replace( "[num]", string.Format( "{0:n0}", dicLock[(CGameDefine.LockType)i] ) );
			}
		}
		return null;
	}

	//잠김 체크
	public static bool CheckUnlock(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		// No conditions means the item is unlocked.
		if(dicLock.Count == 0)
		{
			return true;
		}

		// i is declared outside the loop so its final value shows whether the loop ran to the end
		// or stopped at a failing check.
		int i = 0;
		int max = (int)CGameDefine.LockType.maxlock;
		for(; i < max; ++i)
		{
			// The first failing check breaks out, so later checks are skipped. Every check returns
			// true when its key is absent, so only the keys actually present can lock an item.
			if(FunCheckUnlock[i] != null && FunCheckUnlock[i](dicLock) == false)
			{
				break;
			}
		}

		if(i != max)
		{//하나라도 언락 조건이 충족되지 않으면 여기에 걸린다.
			return false;
		}

		return true;
	}

	/// <summary>
	/// Unlocks only if the user has a stage record whose Stage equals the lock value and whose
	/// mission state is Mission_Clear. A record of that stage in any other state does not count.
	/// </summary>
	private static bool CheckStage(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		int iCheckValue = 0;
		if(dicLock.TryGetValue(CGameDefine.LockType.stage, out iCheckValue) == false)
		{
			return true;
		}

		// Without loaded user data, the condition is treated as unmet, so the item stays locked
		// rather than opening by default. Every other check follows the same rule.
		CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
		{
			return false;
		}

		return userData.StageList.Exists(e => e.Stage == iCheckValue && e.MissionState == (byte)CGameDefine.MissionState.Mission_Clear);
	}

	private static bool CheckLevel(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		int iCheckValue = 0;
		if(dicLock.TryGetValue(CGameDefine.LockType.level, out iCheckValue) == false)
		{
			return true;
		}

		CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
		{
			return false;
		}

		// The check is inclusive: a lock value of 10 opens at level 10.
		return (userData.Level >= iCheckValue);
	}

	private static bool CheckBuyBotCount(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		int iCheckValue = 0;
		if(dicLock.TryGetValue(CGameDefine.LockType.buypetcount, out iCheckValue) == false)
		{
			return true;
		}

		CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
		{
			return false;
		}

		// Counts every entry in PetList, whatever its level, against the lock's buypetcount value.
		return (userData.PetList.Count >= iCheckValue);
	}

	private static bool CheckMaxLevelBotCount(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		int iCheckValue = 0;
		if(dicLock.TryGetValue(CGameDefine.LockType.maxlevelpetcount, out iCheckValue) == false)
		{
			return true;
		}

		CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
		{
			return false;
		}

		// Only pets at exactly CGameDefine.MaxPetLevel are counted. FindAll builds a new list just
		// to take its Count.
		List<CPetData> lstMaxLevelPetData = userData.PetList.FindAll(e => e.Level == CGameDefine.MaxPetLevel);

		return (lstMaxLevelPetData.Count >= iCheckValue);
	}

	private static bool CheckCombo(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		int iCheckValue = 0;
		if(dicLock.TryGetValue(CGameDefine.LockType.combo, out iCheckValue) == false)
		{
			return true;
		}

		CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
		{
			return false;
		}

		// Compares against the user's best recorded combo, not a combo from the current run.
		return (userData.MaxCombo >= iCheckValue);
	}

	private static bool CheckArea(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		int iCheckValue = 0;
		if(dicLock.TryGetValue(CGameDefine.LockType.area, out iCheckValue) == false)
		{
			return true;
		}

		CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
		{
			return false;
		}

		// Uses the same cleared-stage test as CheckStage, applied to the area lock value.
		return userData.StageList.Exists(e => e.Stage == iCheckValue && e.MissionState == (byte)CGameDefine.MissionState.Mission_Clear);
	}

	private static bool CheckGateway(Dictionary<CGameDefine.LockType, int> dicLock)
	{
		int iCheckValue = 0;
		if(dicLock.TryGetValue(CGameDefine.LockType.gateway, out iCheckValue) == false)
		{
			return true;
		}

		CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
		{
			return false;
		}

		// When the gateway key is present, the result depends only on whether user data is loaded;
		// the stored value is not compared.
		return true;
	}
	#endregion

	#region Activity UI
	/// <summary>
	/// Applies to the object and every descendant, inactive ones included because of the true
	/// argument. Colliders are toggled and all sprites and labels are tinted white or gray. The
	/// object itself must be active: a null or inactive root is left untouched.
	/// </summary>
	public static void SetActivityChildUI(GameObject Obj, bool bActivity)
	{
		if(Obj == null ||
			Obj.activeSelf == false)
		{
			return;
		}

		BoxCollider[] BoxCollList = Obj.GetComponentsInChildren<BoxCollider>(true);
		for(short i = 0; i < BoxCollList.Length; i++)
		{
			BoxCollList[i].enabled = bActivity;
		}

		// Re-enabling sets plain white, not whatever tint the widgets had before, so custom
		// colours are lost after a disable and enable cycle.
		Color GrayColor = (bActivity) ? (Color.white) : (Color.gray);
		UISprite[] SpriteList = Obj.GetComponentsInChildren<UISprite>(true);
		for(short i = 0; i < SpriteList.Length; i++)
		{
			SpriteList[i].color = GrayColor;
		}

		UILabel[] LabelList = Obj.GetComponentsInChildren<UILabel>(true);
		for(short i = 0; i < LabelList.Length; i++)
		{
			LabelList[i].color = GrayColor;
		}
	}

	/// <summary>
	/// Same effect as SetActivityChildUI, but only on components attached to this object. Each of
	/// the three components is optional and skipped when missing.
	/// </summary>
	public static void SetActivityUI(GameObject Obj, bool bActivity)
	{
		if(Obj == null ||
			Obj.activeSelf == false)
		{
			return;
		}

		BoxCollider BoxColl = Obj.GetComponent<BoxCollider>();
		if(BoxColl != null)
		{
			BoxColl.enabled = bActivity;
		}

		Color GrayColor = (bActivity) ? (Color.white) : (Color.gray);
		UISprite Sprite = Obj.GetComponent<UISprite>();
		if(Sprite != null)
		{
			Sprite.color = GrayColor;
		}

		UILabel Label = Obj.GetComponent<UILabel>();
		if(Label != null)
		{
			Label.color = GrayColor;
		}
	}

	/// <summary>
	/// Toggles only the object's own BoxCollider and leaves colours alone. Input is blocked without
	/// any visual change, and an inactive object is skipped.
	/// </summary>
	public static void SetActivityBoxColl(GameObject Obj, bool bActivity)
	{
		if(Obj == null ||
			Obj.activeSelf == false)
		{
			return;
		}

		BoxCollider BoxColl = Obj.GetComponent<BoxCollider>();
		if(BoxColl != null)
		{
			BoxColl.enabled = bActivity;
		}
	}
	#endregion

	#region Replace String
	/// <summary>
	/// Every replace helper returns null, not the original text, when the template or any value is
	/// null or empty. Callers must handle null. string.Replace swaps every occurrence of the token,
	/// not just the first.
	/// </summary>
	public static string GetReplaceTextNum(string msgText, string num)
	{
		if(string.IsNullOrEmpty(msgText) ||
			string.IsNullOrEmpty(num))
		{
			return null;
		}

		return msgText.Replace("[num]", num);
	}

	public static string GetReplaceTextNum(string msgText, string num1, string num2)
	{
		if(string.IsNullOrEmpty(msgText) ||
			string.IsNullOrEmpty(num1) ||
			string.IsNullOrEmpty(num2))
		{
			return null;
		}

		// "[num1]" and "[num2]" do not contain the "[num]" token, so this overload leaves a plain
		// "[num]" in place, and the single-value overload does not touch these two.
		msgText = msgText.Replace("[num1]", num1);
		return msgText.Replace("[num2]", num2);
	}

	public static string GetReplaceTextName(string msgText, string name)
	{
		if(string.IsNullOrEmpty(msgText) ||
			string.IsNullOrEmpty(name))
		{
			return null;
		}

		return msgText.Replace("[name]", name);
	}

	public static string GetReplaceTextRewardName(string msgText, string name)
	{
		if(string.IsNullOrEmpty(msgText) ||
			string.IsNullOrEmpty(name))
		{
			return null;
		}

		return msgText.Replace("[rewardName]", name);
	}

	public static string GetReplaceTextNameNum(string msgText, string name, string num)
	{
		if(string.IsNullOrEmpty(msgText) ||
			string.IsNullOrEmpty(name) ||
			string.IsNullOrEmpty(num))
		{
			return null;
		}

		// The name is inserted before the number is substituted, so a name that itself contains
		// "[num]" also has that text replaced.
		string s = msgText.Replace("[name]", name);
		return s.Replace("[num]", num);
	}

	public static string GetReplaceTextTime(string msgText, string time)
	{
		if(string.IsNullOrEmpty(msgText) ||
			string.IsNullOrEmpty(time))
		{
			return null;
		}

		return msgText.Replace("[time]", time);
	}

	public static string GetReplaceTextLevel(string msgText, string level)
	{
		if(string.IsNullOrEmpty(msgText) ||
			string.IsNullOrEmpty(level))
		{
			return null;
		}

		return msgText.Replace("[level]", level);
	}

	public static string GetReplaceTextStage(string msgText, string stage)
	{
		if(string.IsNullOrEmpty(msgText) ||
			string.IsNullOrEmpty(stage))
		{
			return null;
		}

		return msgText.Replace("[stage]", stage);
	}
	#endregion

	/// <summary>
	/// Appends "_gray" to the name, e.g. "UI_Btn_Ok" becomes "UI_Btn_Ok_gray". The atlas must
	/// contain a sprite with that suffixed name.
	/// </summary>
	public static string GetGraySpriteName(bool bGray, string strSpriteName)
	{
		if(bGray)
		{
			return string.Format("{0}{1}", strSpriteName, "_gray");
		}

		return strSpriteName;
	}

	// 문자열 테이블 ID
	public enum Text
	{
		WorldChallange = 7001002,
	}
}
