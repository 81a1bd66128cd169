/*
 * Defines a user's account record and the owned-item, stage and score records it holds, all
 * exchanged as SNetwork messages. CUserData.Read and Write walk the same fields in one fixed
 * order: scalars and dates first, with dates sent as formatted text, then each list as an int
 * count followed by its elements. Each element reads or writes itself through its own Read/Write,
 * so the wire layout is the concatenation of those per-type layouts. The Get* methods are linear
 * lookups over the owned lists. CEquipData and CPetData keep Level behind a handle from
 * NMSSSV.CNmssSvWrapper that is taken in the constructor and released in the finalizer, so the
 * handle is in place before Read assigns Level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SNetwork;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Shared
{
    /////회원테이블/////
    [Serializable]
    public class CUserData : INetSerialize
    {
        #region 기본정보
        /// <summary>
        /// Sent as the raw bytes from ObjectId.ToByteArray; the MongoDB driver's conventions map a
        /// member named _id to the document id.
        /// </summary>
        public ObjectId _id;
        public string UserID;                //회원ID
        public string EMail = string.Empty;                 //이메일
        public string NickName = string.Empty;               //닉네임
        /// <summary>
        /// A new record starts CreateDate, LoginDate, LogOutDate and HeartRefillTime at the current
        /// UTC moment; Read overwrites all four with the sender's values.
        /// </summary>
        public DateTime CreateDate = DateTime.UtcNow;         //생성일
        public DateTime LoginDate = DateTime.UtcNow;            //마지막로그인일
        public bool Deleted = false;       //회원탈퇴여부
        public DateTime DeleteDate = DateTime.MinValue;         //회원탈퇴일시
        #endregion
        #region 상세정보
        public int Exp;   //경험치
        /// <summary>
        /// Starts at 1 for a new record; as a byte it holds 0 to 255.
        /// </summary>
        public byte Level = 1; //레벨
        public int Review;   //1이면 리뷰팝업 완료상태
        public int SumLogin;   //접속횟수
        public int SumMoney;   //게임재화수집횟수
        public int SumDelivery;   //대성공 전달 갯수  
        public int Money;   //잔금
        public int Cash;   //캐시
        public int Heart;   //하트
        public int PlayGameStage;
        /// <summary>
        /// default(DateTime) is the same value as DateTime.MinValue, so these event dates start
        /// equal to the ones initialised with MinValue below.
        /// </summary>
        public DateTime PlayGameEventDate = default(DateTime); //게임횟수이벤트시간
        public DateTime ShopEventDate = default(DateTime); //구매달성이벤트시간
        public DateTime StageEventDate = default(DateTime);//스코어달성이벤트시간
        public DateTime BuyItemEventDate = default(DateTime);// 아이템구매이벤트시간
        public DateTime LevelUpEventDate = default(DateTime);// 레벨업이벤트시간
        public DateTime SeasonRankRewardDate = default(DateTime);// 시즌랭킹보상시간
        public DateTime WeekRankRewardDate = default(DateTime);// 주간랭킹보상시간
        public DateTime VipEndDate = DateTime.MinValue;// VIP종료시간
        public DateTime DailyEventDate = DateTime.MinValue;// 출석이벤트 날짜
        public DateTime LoginEventDate = default(DateTime);// 로그인이벤트 날짜
        /// <summary>
        /// Held as an absolute UTC time locally but sent as seconds remaining, so each side rebases
        /// it on its own clock.
        /// </summary>
        public DateTime HeartRefillTime = DateTime.UtcNow;     //하트충전시간
        public string MainCharID = string.Empty;  //대표캐릭터ID  
        public string MainEquipID = string.Empty;  //대표장비ID
        public string MainPetID1 = string.Empty;   //대표펫ID1
        public string MainPetID2 = string.Empty;   //대표펫ID2
        public bool MessageOff;   //팝업보임유무
        public int SumFailCount;
        public DateTime LogOutDate = DateTime.UtcNow;       //마지막로그아웃일
        public byte IncreaseMaxHeartFlag;   //하트맥스 증가 여부
        public DateTime RouletteDailyDate = DateTime.MinValue;       //일일룰렛 날짜
        public DateTime RouletteFaceBookDate = DateTime.MinValue;       //페북친구룰렛 날짜
        public DateTime RouletteFriendDate = DateTime.MinValue;       //지인룰렛 날짜
        public int RouletteCount;
        public int AskGiftCount;
        public string Achievement = string.Empty;   //업적
        public string FaceBookID = string.Empty;    //페이스북아이디
        public string GooglePlusID = string.Empty;  //구글 플러스 아이디
        public string AppleGameCenterID = string.Empty;  //애플 게임센터 아이디
        public byte NovicePackageCount; //초보자패키지 구매회수
        public byte SurvivalPackageCount; //생존패키지 구매횟수
        public DateTime BlockDate = DateTime.MinValue;       //계정 차단 일시
        public int MaxCombo;   //이전플레이에서획득한최대콤보
        public string LanguageCode = string.Empty;  //언어 코드
        public int TutorialKey; //튜토리얼 상태
        public int InviteRewardCount;
        public int Trophy;  //트로피
        public int TotalTrophy; //현재까지 누적 트로피
        public DateTime RankFreeCountDate = DateTime.MinValue;       //오늘 무료 플레이 패널티가 몇번 차감되었는지 기록하는 날짜
        public byte RankFreeCount;   //주간 랭킹 플레이 횟수
        public int SeasonNumber = 1;
        /// <summary>
        /// Both rank rates start at -1 on a new record and are replaced by the sender's floats in
        /// Read.
        /// </summary>
        public float SeasonRankRate = -1;   //시즌랭킹 백분률
        public float LastSeasonRankRate = -1;   //지난시즌랭킹 백분률
        public int DailyEventCount;  //출석이벤트 수
        public int NewDailyEventCount;   //무료이벤트 출석플레이 횟수
        public bool IsSnS;  //SNS 최초연동여부
        public int Nation;
        public string TeamName = string.Empty;   //팀이름
        /// <summary>
        /// On the wire the lists follow Write's order, not this declaration order: InviteFriendList
        /// is sent before AskHeartList and PartsItemList.
        /// </summary>
        public List<CRescueData> RescueList = new List<CRescueData>();   //구출리스트
        public List<CCharData> CharList = new List<CCharData>();   //보유캐릭터리스트
        public List<CEquipData> EquipList = new List<CEquipData>();   //보유장비리스트
        public List<CPetData> PetList = new List<CPetData>();   //보유펫리스트
        public List<CItemData> ItemList = new List<CItemData>();   //보유게임아이템리스트
        public List<CStageData> StageList = new List<CStageData>();   //클리어스테이지리스트
        public List<int> GatewayList = new List<int>();   //도달게이트리스트
        public List<CSendHeartData> SendHeartList = new List<CSendHeartData>();   //하트보냄 리스트
        public List<CAskHeartData> AskHeartList = new List<CAskHeartData>();   //하트요청 리스트
        public List<CItemData> PartsItemList = new List<CItemData>();  //아이템교환시 필요한 재료리스트
        public List<string> InviteFriendList = new List<string>();  //친구 초대 리스트
        public List<CTeamData> TeamList = new List<CTeamData>();    //팀 정보 리스트
        public List<CQuestData> QuestList = new List<CQuestData>(); //퀘스트 리스트
        public List<int> WeekSpecialRewardList = new List<int>(); //주간 스폐셜 보상 리스트
        public List<string> GameCenterQuestList = new List<string>();  //게임센터업적 리스트
        public List<CChallengeQuestData> ChallengeQuestList = new List<CChallengeQuestData>(); //도전과제 리스트
        public List<CStageData> RankStageList = new List<CStageData>();    //주간랭킹 리스트
        #endregion
        #region INetSerialize
        /// <summary>
        /// Must consume values in exactly the order and types Write emits them; a change to either
        /// method has to be mirrored in the other, or every later value is misread. Lists are
        /// appended to, not cleared, so Read expects a freshly constructed instance. Fields that
        /// neither method touches keep their initializer values after Read: SumLogin,
        /// PlayGameStage, the three Roulette dates, FaceBookID, GooglePlusID, AppleGameCenterID,
        /// BlockDate, LanguageCode, IsSnS and GameCenterQuestList.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            byte[] _bsonid = null;
            Reader.Read(ref _bsonid);
            // The ObjectId byte constructor expects the 12 bytes that ToByteArray produced on the
            // writing side, and throws for any other length.
            _id = new ObjectId(_bsonid);
            Reader.Read(ref UserID);
            Reader.Read(ref Deleted);
            // One scratch string is reused for every date. Convert.ToDateTime parses with the
            // current culture, so the reading side must accept the text Write's format produces.
            // The parsed value has DateTimeKind.Unspecified and no fraction of a second.
            string date = string.Empty;
            Reader.Read(ref date);
            CreateDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            LoginDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            DeleteDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            PlayGameEventDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            ShopEventDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            StageEventDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            BuyItemEventDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            LevelUpEventDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            SeasonRankRewardDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            WeekRankRewardDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            VipEndDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            DailyEventDate = Convert.ToDateTime(date);
            Reader.Read(ref date);
            LoginEventDate = Convert.ToDateTime(date);
            Reader.Read(ref SumMoney);
            Reader.Read(ref SumDelivery);
            Reader.Read(ref Money);
            Reader.Read(ref Cash);
            Reader.Read(ref Heart);
            double heartRefillTime = 0;
            Reader.Read(ref heartRefillTime);
            // The sender wrote the seconds left until refill, so adding them to this machine's
            // UtcNow rebuilds the absolute time on the local clock. For example, 90.5 received
            // becomes now plus 90.5 s, and a negative value yields a time that has already passed.
            HeartRefillTime = DateTime.UtcNow.AddSeconds(heartRefillTime);
            Reader.Read(ref MainCharID);
            Reader.Read(ref MainEquipID);
            Reader.Read(ref MainPetID1);
            Reader.Read(ref MainPetID2);
            Reader.Read(ref MessageOff);
            Reader.Read(ref SumFailCount);
            Reader.Read(ref date);
            LogOutDate = Convert.ToDateTime(date);
            Reader.Read(ref IncreaseMaxHeartFlag);
            Reader.Read(ref EMail);
            Reader.Read(ref NickName);
            Reader.Read(ref TeamName);
            Reader.Read(ref RouletteCount);
            Reader.Read(ref AskGiftCount);
            Reader.Read(ref Achievement);
            Reader.Read(ref NovicePackageCount);
            Reader.Read(ref SurvivalPackageCount);
            // Level is read before Exp here, matching Write, although Exp is declared first.
            Reader.Read(ref Level);
            Reader.Read(ref Exp);
            Reader.Read(ref MaxCombo);
            Reader.Read(ref Review);
            Reader.Read(ref TutorialKey);
            Reader.Read(ref InviteRewardCount);
            Reader.Read(ref Trophy);
            Reader.Read(ref TotalTrophy);
            Reader.Read(ref DailyEventCount);
            Reader.Read(ref Nation);
            Reader.Read(ref RankFreeCount);
            Reader.Read(ref date);
            RankFreeCountDate = Convert.ToDateTime(date);
            Reader.Read(ref SeasonNumber);
            Reader.Read(ref SeasonRankRate);
            Reader.Read(ref LastSeasonRankRate);
            Reader.Read(ref NewDailyEventCount);
            // count is reused by every list block. Each block reads an int count and then reads
            // that many elements; a count of zero leaves the list as it was.
            int count = 0;
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                // A new element is built for each entry and fills itself from the reader. For
                // CEquipData and CPetData, the constructor has already obtained the Level handle
                // at this point.
                CRescueData Value = new CRescueData();
                Reader.Read(Value);
                RescueList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CCharData Value = new CCharData();
                Reader.Read(Value);
                CharList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CEquipData Value = new CEquipData();
                Reader.Read(Value);
                EquipList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CPetData Value = new CPetData();
                Reader.Read(Value);
                PetList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CItemData Value = new CItemData();
                Reader.Read(Value);
                ItemList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CStageData Value = new CStageData();
                Reader.Read(Value);
                StageList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                // GatewayList entries are bare ints, so they are read by ref rather than through
                // an element object.
                int Value = 0;
                Reader.Read(ref Value);
                GatewayList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CSendHeartData Value = new CSendHeartData();
                Reader.Read(Value);
                SendHeartList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                // InviteFriendList entries are plain strings read in place, with no wrapper type.
                string Value = string.Empty;
                Reader.Read(ref Value);
                InviteFriendList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CAskHeartData Value = new CAskHeartData();
                Reader.Read(Value);
                AskHeartList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CItemData Value = new CItemData();
                Reader.Read(Value);
                PartsItemList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CTeamData Value = new CTeamData();
                Reader.Read(Value);
                TeamList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CQuestData Value = new CQuestData();
                Reader.Read(Value);
                QuestList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                int Value = 0;
                Reader.Read(ref Value);
                WeekSpecialRewardList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CChallengeQuestData Value = new CChallengeQuestData();
                Reader.Read(Value);
                ChallengeQuestList.Add(Value);
            }
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CStageData Value = new CStageData();
                Reader.Read(Value);
                RankStageList.Add(Value);
            }
        }

        /// <summary>
        /// Emits the layout Read consumes: id bytes, scalar fields, dates as text, then sixteen
        /// count-prefixed lists.
        /// </summary>
        public void Write(SNetWriter Writer)
        {
            Writer.Write(_id.ToByteArray());
            Writer.Write(UserID);
            Writer.Write(Deleted);
            // The yyyy-MM-dd HH:mm:ss format drops fractional seconds and the DateTimeKind, so a
            // date read back equals the original only to the whole second.
            Writer.Write(CreateDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(LoginDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(DeleteDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(PlayGameEventDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(ShopEventDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(StageEventDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(BuyItemEventDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(LevelUpEventDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(SeasonRankRewardDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(WeekRankRewardDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(VipEndDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(DailyEventDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(LoginEventDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(SumMoney);
            Writer.Write(SumDelivery);
            Writer.Write(Money);
            Writer.Write(Cash);
            Writer.Write(Heart);
            // Sent as a signed number of seconds relative to this machine's UtcNow rather than as
            // a date. For example, a refill due 90 s from now is written as about 90.0, and an
            // overdue one as a negative number.
            Writer.Write((HeartRefillTime - DateTime.UtcNow).TotalSeconds);
            Writer.Write(MainCharID);
            Writer.Write(MainEquipID);
            Writer.Write(MainPetID1);
            Writer.Write(MainPetID2);
            Writer.Write(MessageOff);
            Writer.Write(SumFailCount);
            Writer.Write(LogOutDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(IncreaseMaxHeartFlag);
            Writer.Write(EMail);
            Writer.Write(NickName);
            Writer.Write(TeamName);
            Writer.Write(RouletteCount);
            Writer.Write(AskGiftCount);
            Writer.Write(Achievement);
            Writer.Write(NovicePackageCount);
            Writer.Write(SurvivalPackageCount);
            Writer.Write(Level);
            Writer.Write(Exp);
            Writer.Write(MaxCombo);
            Writer.Write(Review);
            Writer.Write(TutorialKey);
            Writer.Write(InviteRewardCount);
            Writer.Write(Trophy);
            Writer.Write(TotalTrophy);
            Writer.Write(DailyEventCount);
            Writer.Write(Nation);
            Writer.Write(RankFreeCount);
            Writer.Write(RankFreeCountDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(SeasonNumber);
            Writer.Write(SeasonRankRate);
            Writer.Write(LastSeasonRankRate);
            Writer.Write(NewDailyEventCount);
            // Each list goes out as its Count followed by its elements; the list order here is the
            // one Read follows.
            Writer.Write(RescueList.Count);
            foreach (CRescueData Value in RescueList)
            {
                Writer.Write(Value);
            }
            Writer.Write(CharList.Count);
            foreach (CCharData Value in CharList)
            {
                Writer.Write(Value);
            }
            Writer.Write(EquipList.Count);
            foreach (CEquipData Value in EquipList)
            {
                Writer.Write(Value);
            }
            Writer.Write(PetList.Count);
            foreach (CPetData Value in PetList)
            {
                Writer.Write(Value);
            }
            Writer.Write(ItemList.Count);
            foreach (CItemData Value in ItemList)
            {
                Writer.Write(Value);
            }
            Writer.Write(StageList.Count);
            foreach (CStageData Value in StageList)
            {
                Writer.Write(Value);
            }
            Writer.Write(GatewayList.Count);
            foreach (int Value in GatewayList)
            {
                Writer.Write(Value);
            }
            Writer.Write(SendHeartList.Count);
            foreach (CSendHeartData Value in SendHeartList)
            {
                Writer.Write(Value);
            }
            Writer.Write(InviteFriendList.Count);
            // Strings are written directly; Read restores them with a by-ref string read, in the
            // same position between SendHeartList and AskHeartList.
            foreach (string Value in InviteFriendList)
            {
                Writer.Write(Value);
            }
            Writer.Write(AskHeartList.Count);
            foreach (CAskHeartData Value in AskHeartList)
            {
                Writer.Write(Value);
            }
            Writer.Write(PartsItemList.Count);
            foreach (CItemData Value in PartsItemList)
            {
                Writer.Write(Value);
            }
            Writer.Write(TeamList.Count);
            foreach (CTeamData Value in TeamList)
            {
                Writer.Write(Value);
            }
            Writer.Write(QuestList.Count);
            foreach (CQuestData Value in QuestList)
            {
                Writer.Write(Value);
            }
            Writer.Write(WeekSpecialRewardList.Count);
            foreach (int Value in WeekSpecialRewardList)
            {
                Writer.Write(Value);
            }
            Writer.Write(ChallengeQuestList.Count);
            foreach (CChallengeQuestData Value in ChallengeQuestList)
            {
                Writer.Write(Value);
            }
            Writer.Write(RankStageList.Count);
            foreach (CStageData Value in RankStageList)
            {
                Writer.Write(Value);
            }
        }
        #endregion

        /// <summary>
        /// Scans CharList in order and returns the first entry whose CharID equals tid, ignoring
        /// case, or null when none matches.
        /// </summary>
        public CCharData GetCharData(string tid)
        {
            foreach (CCharData CharData in CharList)
            {
                if (string.Compare(CharData.CharID, tid, true) != 0) continue;
                return CharData;
            }
            return null;
        }

        /// <summary>
        /// Unlike the other string lookups, this one compares with ==, so PetID matching is
        /// case-sensitive. It returns the first match, or null.
        /// </summary>
        public CPetData GetPetData(string ID)
        {
            foreach (CPetData PetData in PetList)
            {
                if (PetData.PetID != ID) continue;
                return PetData;
            }
            return null;
        }

        /// <summary>
        /// Returns the first EquipList entry whose EquipID matches tid, ignoring case, or null.
        /// </summary>
        public CEquipData GetEquipData(string tid)
        {
            foreach (CEquipData EquipData in EquipList)
            {
                if (string.Compare(EquipData.EquipID, tid, true) != 0) continue;
                return EquipData;
            }
            return null;
        }

        /// <summary>
        /// Searches only ItemList, not PartsItemList. It returns the first entry whose ItemID
        /// matches tid, ignoring case, or null.
        /// </summary>
        public CItemData GetItemData(string tid)
        {
            foreach (CItemData ItemData in ItemList)
            {
                if (string.Compare(ItemData.ItemID, tid, true) != 0) continue;
                return ItemData;
            }
            return null;
        }

        /// <summary>
        /// List.Find returns the first StageList entry whose Stage equals tid, or null when that
        /// stage is not in the list.
        /// </summary>
        public CStageData GetStageData(int tid)
        {
            return StageList.Find(e => e.Stage == tid);
        }

        /// <summary>
        /// Same lookup as GetStageData, but over RankStageList, which holds its own CStageData
        /// entries.
        /// </summary>
        public CStageData GetRankStageData(int tid)
        {
            return RankStageList.Find(e => e.Stage == tid);
        }
    }

    /// <summary>
    /// Carries only a character id, and its wire form is that single string; GetCharData matches
    /// against CharID.
    /// </summary>
    [Serializable]
    public class CCharData : INetSerialize
    {
        public string CharID;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref CharID);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(CharID);
        }
    }

    /// <summary>
    /// Pairs an equipment id with a level that is kept not in a field but behind the hLevel handle.
    /// The constructor obtains the handle and the finalizer releases it.
    /// </summary>
    [Serializable]
    public class CEquipData : INetSerialize
    {
        public string EquipID;

        private long hLevel;
        /// <summary>
        /// Every get or set goes through the wrapper using hLevel. The getter narrows the wrapper's
        /// return value to int.
        /// </summary>
        public int Level
        {
            get
            {
                return (int)NMSSSV.CNmssSvWrapper.getnvl(hLevel);
            }
            set
            {
                NMSSSV.CNmssSvWrapper.setnvl(hLevel, value);
            }
        }

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref EquipID);
            // Read into a local first because a property cannot be passed by ref; the assignment
            // then goes through the setter.
            int _Level = 0;
            Reader.Read(ref _Level);
            Level = _Level;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(EquipID);
            // The value written is whatever the getter returns at this moment, in the order id
            // then level that Read expects.
            Writer.Write(Level);
        }

        public CEquipData()
        {
            AssignSecureValue();
        }

        /// <summary>
        /// Runs on the garbage collector's finalizer thread at an unspecified time after the object
        /// is unreachable, releasing the handle taken in the constructor.
        /// </summary>
        ~CEquipData()
        {
            ReleaseSecureValue();
        }

        /// <summary>
        /// Called from the constructor, so hLevel holds a handle before any Level access, including
        /// the one in Read.
        /// </summary>
        public void AssignSecureValue()
        {
            hLevel = NMSSSV.CNmssSvWrapper.ctsvar(3);
        }

        public void ReleaseSecureValue()
        {
            NMSSSV.CNmssSvWrapper.rlsvar(hLevel);
        }
    }

    /// <summary>
    /// Mirrors CEquipData with PetID in place of EquipID: an id plus a Level held behind a wrapper
    /// handle, obtained at construction and released at finalization.
    /// </summary>
    [Serializable]
    public class CPetData : INetSerialize
    {

        public string PetID;

        private long hLevel;
        public int Level
        {
            get
            {
                return (int)NMSSSV.CNmssSvWrapper.getnvl(hLevel);
            }
            set
            {
                NMSSSV.CNmssSvWrapper.setnvl(hLevel, value);
            }
        }

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref PetID);
            int _Level = 0;
            Reader.Read(ref _Level);
            // Assigned through the setter, which stores the value via the handle the constructor
            // already obtained.
            Level = _Level;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(PetID);
            Writer.Write(Level);
        }

        public CPetData()
        {
            AssignSecureValue();
        }

        ~CPetData()
        {
            ReleaseSecureValue();
        }

        public void AssignSecureValue()
        {
            hLevel = NMSSSV.CNmssSvWrapper.ctsvar(3);
        }

        public void ReleaseSecureValue()
        {
            NMSSSV.CNmssSvWrapper.rlsvar(hLevel);
        }
    }

    /// <summary>
    /// Item id and quantity, used both for owned items in ItemList and for materials in
    /// PartsItemList.
    /// </summary>
    [Serializable]
    public class CItemData : INetSerialize
    {
        public string ItemID;
        public int Count;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref ItemID);
            Reader.Read(ref Count);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(ItemID);
            Writer.Write(Count);
        }        
    }

    /// <summary>
    /// Per-stage result record shared by StageList and RankStageList; GetStageData and
    /// GetRankStageData key on Stage.
    /// </summary>
    [Serializable]
    public class CStageData : INetSerialize
    {
        public int Stage;
        public byte AchieveStar;
        public int Score;
        public byte MissionState;
        public int PlayCount;
        public DateTime AchieveDate;
        public int LastSeasonScore;
        public int FailCount;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref Stage);
            Reader.Read(ref AchieveStar);
            Reader.Read(ref Score);
            Reader.Read(ref MissionState);
            Reader.Read(ref PlayCount);
            string date = string.Empty;
            Reader.Read(ref date);
            // AchieveDate round-trips as text, so it comes back parsed by the current culture, to
            // the whole second, with Unspecified kind.
            AchieveDate = Convert.ToDateTime(date);
            Reader.Read(ref LastSeasonScore);
            Reader.Read(ref FailCount);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(Stage);
            Writer.Write(AchieveStar);
            Writer.Write(Score);
            Writer.Write(MissionState);
            Writer.Write(PlayCount);
            Writer.Write(AchieveDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(LastSeasonScore);
            Writer.Write(FailCount);
        }
    }

    /// <summary>
    /// Associates a user id with a score on one stage. CUserData does not hold this type; it
    /// travels on its own as user id, stage, score.
    /// </summary>
    [Serializable]
    public class CStageInfoData : INetSerialize
    {
        public string UserID;
        public int Stage;
        public int Score;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref UserID);
            Reader.Read(ref Stage);
            Reader.Read(ref Score);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(UserID);
            Writer.Write(Stage);
            Writer.Write(Score);
        }
    }
}
