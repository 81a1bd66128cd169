/*
 * Central shared game definitions: account defaults, heart and mail numbers, level and class-tier
 * bounds, per-mode run limits, and enums naming modes, item kinds, mail, events, missions, quests
 * and UI modes. The static helpers below read these same fields. GetClassTypeFromLevel and
 * IsLimitClassLevel follow the Max*ClassLevel values, and GetLevelExp stops at MaxLevel, so
 * changing a bound changes their results. Most helpers are plain arithmetic on their arguments.
 * GetPlayKey is the exception: it draws from one Random instance kept for the whole class.
 */
using System;
using System.Text;

namespace Shared
{
    public class CGameDefine
    {
        #region fenreto
        public static string ChinaCountry = "China";
        public static string FenretoGameCode = "YOUR_GAME_CODE"; 
        public static string FenretoApplicationID = "YOUR_APPLICATION_ID";
        public static string FenretoCertTokenKey = "YOUR_CERT_TOKEN_KEY";
        public static string FenretoCountryCode = "US";
        public static string FenretoLanguageCode = "EN-US";
        #endregion

        public static int ServerVersion = 15072101;

        public enum ReviewState
        {
            None = 0,
            Success = 10000,
        }
        public static int DefaultMoney = 0;
        public static int DefaultCash = 0;
        public static int DefaultHeart = 5;

        public static int DefaultMaxBotCard = 5;
        public static int DefaultGateOpenCharge = 10;
        public static int MaxPet = 20;
        public static int MaxLevel = 50;
        public static int MaxCharLevel = 10;
        public static int MaxEquipLevel = 6;
        public static int MaxPetLevel = 6;

        public static int MaxAskGiftCount = 3;
        public static int GameHeartCount = 1;//필요하트
        public static int RankGameHeartCount = 2;//미션모드

        public static int HeartRefillTime = 900;
        public static int HeartRefillTimeBuff = 60;
        public static int IncreaseMaxHeartCount = 5;//최대하트보유가능개수
        public static int FirstStageHeartReward = 3;//첫스테이지3클리어보상
        public static int MaxRescueCountToStage = 2;//캐릭터를 잃어버리지 않은상태로 클리어 시 해당 횟수만큼 줄여줌
        public static int MaxRescueCountToRank = 5;//캐릭터를 잃어버리지 않은상태로 클리어 시 해당 횟수만큼 줄여줌

        public static string CloseWeekRank = "Monday";//랭킹 화끝요일
        public static string StartWeekRank = "Tuesday";//랭킹 시작요일

        public static int MyRankRefleshTimeSecond = 300;//아이템모드, 월드 랭킹 내 기록 정보
        public static int RankRefreshTimeSecond = 60;//아이템모드, 월드 랭킹 정보
        public static int FriendRankRefleshTimeSecond = 300;//친구랭킹 정보
        public static int LastRankRefleshTimeSecond = 21600;//지난주 랭킹 정보

        public static byte MaxRankFreeCount = 3;//일일 3회 무료

        public static int UpdateRankingNumber = 50;//주간 랭킹 보상 최대 지급 개수
        public static int StageCrystalReward = 1;
        public static int WeekRankStage = 1000;//주간랭킹
        public static int DailyRankStage = 1001;//일일랭킹

        public static int MailReloadTime = 600;
        public static int HeartMailHeartCount = 1;
        public static int MailExpireTime = 168;
        public static int SendExpireHours = 4;

        public static string SystemMailSendID = "GM";
        public static int HeartMailCount = 50;
        public static int AskMailCount = 30;

        public static string FriendInviteRewardType = "cash";
        public static int FriendInviteRewardCount = 10;
        public static int SNSLoginRewardCount = 50;
        public static int MaxInviteRewardCount = 10;

        public static int MinCClassLevel = 1;
        public static int MaxCClassLevel = 10;
        public static int MinBClassLevel = MaxCClassLevel + 1; //Level을 int 데이터가 아닌 byte 데이터로 변경하여 Max 클래스 레벨은 Byte의 최대값보다 크게 해서는 안됨.
        public static int MaxBClassLevel = 20;
        /// <summary>
        /// Static field initializers run in the order written, so each Min*ClassLevel picks up the
        /// Max value declared above it: B starts at 11, A at 21 and S at 31, leaving no gaps
        /// between tiers.
        /// </summary>
        public static int MinAClassLevel = MaxBClassLevel + 1;
        public static int MaxAClassLevel = 30;
        public static int MinSClassLevel = MaxAClassLevel + 1;
        public static int MaxSClassLevel = 40;

        //오픈용
        public static int MaxDistance = 1500;
        /// <summary>
        /// Limits for a stage run. The Rank block below holds the ranking-mode values, which are
        /// higher for distance (3800 against 1500), money, high parts, shine parts and delivery,
        /// and equal for score and normal parts.
        /// </summary>
        public static int MaxMoney = 10000;
        public static int MaxScore = 99900000;
        public static int MaxNormalParts = 1000;
        public static int MaxHighParts = 300;
        public static int MaxShineParts = 30;
        public static int MaxDelivery = 15;

        //오픈용
        public static int RankMaxDistance = 3800;
        public static int RankMaxMoney = 20000;
        public static int RankMaxScore = 99900000;
        public static int RankMaxNormalParts = 1000;
        public static int RankMaxHighParts = 500;
        public static int RankMaxShineParts = 100;
        public static int RankMaxDelivery = 50;

        /// <summary>
        /// GetGameModeStr matches these numbers as ints, so eStage, eWeekRanking and eDailyRanking
        /// must keep 1, 2 and 3; eMax follows as 4.
        /// </summary>
        public enum GameMode
        {
            eNone = 0,
            eStage = 1,
            eWeekRanking = 2,
            eDailyRanking = 3,
            eMax,
        }


        /// <summary>
        /// Members count up from 0, so maxitemtype equals 8, the number of item kinds before it.
        /// </summary>
        public enum ITEMTYPE
        {
            money,
            cash,
            heart,
            character,
            equip,
            pet,
            item,
            parts,
            maxitemtype
        };

        public const int FLAG_ON = 1;   // 켜짐 표시 (IncreaseMaxHeartFlag 등)

        /// <summary>
        /// No values are assigned, so each mail type's number is its position; inserting a member
        /// anywhere but the end renumbers every member after it.
        /// </summary>
        public enum MailType
        {
            GMGift,//일반
            GMNotice,//일반
            StageClearReward,//일반
            LoginEvent,//일반
            FriendInviteReward,//일반
            AskHeart,//하트선물받기
            HeartGet,//하트선물전달
            KeyAsk,//열쇠선물받기
            KeyGet,//열쇠선물전달
            StageOpenSlot,//일반
            RescueReward,//일반
            RouletteEvent,
            FirstFaceBookLogin,
            StageClearEvent,
            BuyItemEvent,
            ShopDisCountEvent,
            LevelUpEvent,
            NovicePakage,
            DailyEvent,

            FirstGooglePlusLogin,
            FirstAppleGameCenterLogin,

            StageAreaReward,
            StageTutorialReward,
            WorldChallenge_Rank_Reward,
            GameCenterQuestReward,
            GMMessage,           //알림창처럼 띄워서 알려줌
            NewDailyEvent,
        }

        public enum EventType
        {
            Daily,
            ExpUp,
            MoneyUp,
            PartsUp,
            StageClear,
            BuyItem,
            ShopDisCount,
            LevelUp,
            Login,
            MaxEvent,
        }

        public enum FailMission
        {
            GetGold,
            GetNormalParts,
            GetHighParts,
            GetBestParts,
            GetItem,
            SearchBox,
            KillZombie,
            Delivery,
            Life,
            Score,
            Combo,
            RedBall,
            BlueBall,
            Max,
        }

        /// <summary>
        /// Starting at -1 shifts the rest down: eShort is 0, eDeath 1, eOut 2 and eMax 3.
        /// </summary>
        public enum MissionFailCause
        {
            eNone = -1,
            eShort,
            eDeath,
            eOut,
            eMax,
        }

        public enum PartsItem
        {
            LowParts,
            HighParts,
            BestParts,
            MaxPart,
        }

        public enum WeekType
        {
            Week,
            LastWeek,
        }


        public enum ClassType
        {
            C,
            B,
            A,
            S,
            Max
        }

        /// <summary>
        /// These values are stage numbers, not positions; GetStageOpenSlot switches on them to pick
        /// the slot name for that stage.
        /// </summary>
        public enum StageOpenSlot
        {
            JetPack = 4,
            BotSlot1 = 5,
            BotSlot2 = 15,
        }

        /// <summary>
        /// The input is upper-cased first, so "b" and "B" both give B. Any other text yields
        /// ClassType.Max, and a null string throws NullReferenceException at the ToUpper call.
        /// </summary>
        public static CGameDefine.ClassType ToClassType(string value)
        {
            switch (value.ToUpper())
            {
                case "C": return CGameDefine.ClassType.C;
                case "B": return CGameDefine.ClassType.B;
                case "A": return CGameDefine.ClassType.A;
                case "S": return CGameDefine.ClassType.S;
            }
            return CGameDefine.ClassType.Max;
        }

        /// <summary>
        /// Tiers are checked from the top down, so each test only needs a lower bound. Level 25
        /// fails &gt; 30, passes &gt; 20 and gives A; level 10 gives C and level 11 gives B. Levels
        /// above 40 still give S, and zero or negative levels give C.
        /// </summary>
        public static CGameDefine.ClassType GetClassTypeFromLevel(int Level)
        {
            if (Level > MaxAClassLevel)
            {
                return CGameDefine.ClassType.S;
            }

            if (Level > MaxBClassLevel)
            {
                return CGameDefine.ClassType.A;
            }

            if (Level > MaxCClassLevel)
            {
                return CGameDefine.ClassType.B;
            }

            return CGameDefine.ClassType.C;
        }

        /// <summary>
        /// True only at the last level of a tier, which is 10, 20, 30 or 40 with the current
        /// values.
        /// </summary>
        public static bool IsLimitClassLevel(int Level)
        {
            return (Level == MaxCClassLevel || Level == MaxBClassLevel || Level == MaxAClassLevel || Level == MaxSClassLevel);
        }

        /// <summary>
        /// Experience needed to leave CurLevel, growing by 1700 per level: level 1 needs 2200,
        /// level 2 needs 3900 and level 3 needs 5600.
        /// </summary>
        public static int GetMaxExp(int CurLevel)
        {
            return 2200 + (CurLevel - 1) * 1700;
        }
        /// <summary>
        /// Turns surplus experience into levels in place. Each pass subtracts the current level's
        /// requirement, raises the level by one, then recurses while experience is left. From level
        /// 1 with 5000: 5000 - 2200 leaves 2800 at level 2, and 2800 is below 3900, so it stops at
        /// level 2 with 2800.
        /// </summary>
        public static void GetLevelExp(ref byte CurLevel, ref int Exp)
        {
            // Levels outside 1..MaxLevel-1 are left unchanged, so at level 50 experience keeps
            // accumulating without further level-ups.
            if (CurLevel < 1 || CurLevel >= CGameDefine.MaxLevel)
            {
                return;
            }

            if (Exp < GetMaxExp(CurLevel))
            {
                return;
            }

            int tempExp = Exp;

            byte t_byte;
            // The post-increment passes the old level to GetMaxExp, then moves CurLevel up by one.
            Exp = tempExp - GetMaxExp(t_byte = CurLevel++);

            // When Exp exactly equals the requirement, it becomes 0 and the level still rises, but
            // no further recursion happens.
            if (Exp > 0)
            {
                GetLevelExp(ref CurLevel, ref Exp);
            }
        }

        /// <summary>
        /// Stages 4, 5 and 15 map to slot names; any other stage gets an empty string.
        /// </summary>
        public static string GetStageOpenSlot(int Stage)
        {
            switch (Stage)
            {
                case (int)StageOpenSlot.BotSlot1:
                    return "OpenSlotBob1";
                case (int)StageOpenSlot.BotSlot2:
                    return "OpenSlotBob2";
                case (int)StageOpenSlot.JetPack:
                    return "OpenSlotJetPack";
            }

            return string.Empty;
        }

        /// <summary>
        /// One generator is created when the class is initialized and shared by every GetPlayKey
        /// call; Next returns a non-negative int below int.MaxValue.
        /// </summary>
        static System.Random m_Rand = new System.Random();
        public static int GetPlayKey()
        {
            return m_Rand.Next();
        }

        /// <summary>
        /// Experience for one run is 450 plus a fifth of the distance, cut by a tenth on failure.
        /// Distance 1500 gives 450 + 300 = 750, or 750 - 75 = 675 if the run failed.
        /// </summary>
        public static int GetGameExp(int Distance, bool fail)
        {
            int baseExp = 450;
            float distanceRate = 0.2f;
            float failPenaltyRate = 0.1f;

            // Both casts truncate toward zero, so distance 4 adds 0 (from 0.8), and a 10% penalty
            // on 655 removes 65.
            int gameExp = baseExp + (int)(Distance * distanceRate);
            if (fail)
            {
                gameExp -= (int)(gameExp * failPenaltyRate);
            }

            return gameExp;
        }

        public static string GetGameModeStr(int gameMode)
        {
            switch (gameMode)
            {
                case (int)GameMode.eStage:
                    return "Story";
                case (int)GameMode.eWeekRanking:
                    return "WeekRanking";
                case (int)GameMode.eDailyRanking:
                    return "DailyRanking";
            }

            return string.Empty;
        }

        public static int GetWorldRankingDistanceBonus(int Score)
        {
            // Integer division runs before the multiply, so only whole 100000 steps count: 250000
            // gives 40 and 99999 gives 0. The clamp keeps results in 0..1000, reached at a score
            // of 5,000,000; negative scores end at 0.
            int bonus = Score / 100000 * 20;
            bonus = Math.Max(0, Math.Min(bonus, 1000));

            return bonus;
        }

        /// <summary>
        /// Adds up the UTF-8 byte values of the ID, so "abc" gives 97 + 98 + 99 = 294. Character
        /// order does not matter, so "ab" and "ba" give the same number.
        /// </summary>
        public static int GetDBGUID(string UserID)
        {
            int retValue = 0;
            byte[] bytes = Encoding.UTF8.GetBytes(UserID);

            foreach (byte aByte in bytes)
            {
                retValue += (int)aByte;
            }

            return retValue;
        }

        /// <summary>
        /// Weights normal, high and shine parts as 2, 30 and 500, divides by 380 and rounds up. For
        /// example, 100 normal, 10 high and 1 shine sum to 1000, and 1000 / 380 is about 2.63,
        /// giving 3. Any positive weighted total costs at least 1; all zero costs 0.
        /// </summary>
        public static int GetBotUpgradeMoreCost(int NormalCount, int HighCount, int ShineCount)
        {
            double retValue =
                (NormalCount * 2 + HighCount * 30 + ShineCount * 500) / 380.0f;

            double math = Math.Ceiling(retValue);

            return (int)math;
        }

        public enum LockType
        { 
            stage,
            level,
            buypetcount,
            maxlevelpetcount,
            combo,
            area,
		    gateway,
            maxlock
        };

        public enum PetNewFlag
        {
            PetNewFlag_ON,
            PetNewFlag_OFF
        };

        public enum eHeartType
        {
            UsePlayGame,
            AddStage,
            AddBuy,
            AddMaxLimit,
            AddTeam,
            AddAuto,
            AddMail,
            AddLevelUp,
        };

        public enum eModeType
        {
            SelectMode,
            GameStage,
            GameWeekRanking,
            GameMissionRanking,
            UIDressShop,
            UIEnchant,
            UIDailyQuest,
            UIRoulette,
            UIMail,
            BotEnchant,
            EquipEnchant,
            BotSlot_1,
            BotSlot_2,
            EquipSlot,
            EnchantTutorial
        };

        public enum RankModeType
        {
            None,
            WeekRank,
            SeasonRank,
            LastWeekRank,
            LastSeasonRank,
        }

        public enum eRankRewardType
        {
            Delivery,
            Finish,
            Score,
        }; 

        
        /// <summary>
        /// NormalTeam is set to 1, so SpecialTeam is 2 and no member has 0.
        /// </summary>
        public enum eTeamGroupType
        {
            NormalTeam = 1,
            SpecialTeam,
        };

        public enum ePackageType
        {
            None,
            Novice,
            Survival,
        };

        public enum MissionState
        {
            Mission_None,
            Mission_Fail,
            Mission_Clear,
            RankMode_Out,
            RankMode_Play
        };

        public static int MaxTodayRandomQuest = 6;//일일퀘스트에 필요한 퀘스트내 인수
        public static int MaxQuestLevel = 4;

        public static int NoticeTextID_WR_ScoreChange = 8001057;
        public static int NoticeTextID_WR_RankingChange = 8001058;

        /// <summary>
        /// Starting at 1 makes QuestEvent_Story 2, QuestEvent_Ranking 3 and QuestEvent_Etc 4.
        /// </summary>
        public enum eQuestType
        {
            QuestEvent_Fix = 1,
            QuestEvent_Story,
            QuestEvent_Ranking,
            QuestEvent_Etc
        };
        public enum eQuestTriggerType
        {
            story_clear = 1,        //stage번호
            ranking_clear = 2,       //고정값 : 0
            all_clear = 3,
            get_parts = 4,           //획득량
            get_highparts = 5,       //획득량
            get_combo = 6,           //획득량
            get_coin = 7,            //획득량
            get_bigcoin = 8,         //획득량
            rank_get_parts = 9,          //획득량
            rank_get_highparts = 10,      //획득량
            rank_get_combo = 11,         //획득량
            rank_get_coin = 12,           //획득량
            rank_get_bigcoin = 13,        //획득량
            rank_get_delivery = 14,       //획득량
            vip = 15,
        }

        public enum eQuestState
        {
            QuestNone = 0,
            QuestIssue = 1,          //퀘스트 발행됨
            QuestReward = 2,         //보상가능
            QuestComplete = 3,
        }
    }
}
