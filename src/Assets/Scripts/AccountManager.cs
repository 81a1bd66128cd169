/*
 * Holds the signed-in player's profile and their buddies in one process-wide singleton. Server
 * data arrives as IDictionary maps. SetUserInfo hands one to UserInfo.Load, and SetBuddyList turns
 * each map into a BuddyInfo that is stored both in an ordered list and in a dictionary keyed by
 * player ID. SetDummyBuddyList fills the same two collections with generated entries, and both
 * buddy fillers end by asking FriendManager for the friend list. Reinstance swaps in a fresh,
 * empty manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserInfo
{
    /// <summary>
    /// Backing fields may be null. Each property below maps null to string.Empty, so callers never
    /// see null, and a null field reads the same as an empty string.
    /// </summary>
    protected string m_userKey = null;
    protected string m_userToken = null;
    protected string m_countryCode = null;
    protected string m_languageCode = null;
    protected string m_facebookID = null;
    protected string m_googlePlusID = null;
    protected string m_appleGameCenterID = null;
    protected string m_nickname = null;
    protected string m_profileImageUrl = null;

    public string userKey { get { return m_userKey == null ? string.Empty : m_userKey; } set { m_userKey = value; } }
    public string userToken { get { return m_userToken == null ? string.Empty : m_userToken; } set { m_userToken = value; } }
    public string countryCode { get { return m_countryCode == null ? string.Empty : m_countryCode; } set { m_countryCode = value; } }
    public string languageCode { get { return m_languageCode == null ? string.Empty : m_languageCode; } set { m_languageCode = value; } }
    public string facebookID { get { return m_facebookID == null ? string.Empty : m_facebookID; } set { m_facebookID = value; } }
    public string googlePlusID { get { return m_googlePlusID == null ? string.Empty : m_googlePlusID; } set { m_googlePlusID = value; } }
    public string appleGameCenterID { get { return m_appleGameCenterID == null ? string.Empty : m_appleGameCenterID; } set { m_appleGameCenterID = value; } }
    public string nickname { get { return m_nickname == null ? string.Empty : m_nickname; } set { m_nickname = value; } }
    public string profileImageUrl { get { return m_profileImageUrl == null ? string.Empty : m_profileImageUrl; } set { m_profileImageUrl = value; } }

    /// <summary>
    /// Copies only the display name and image URL from the map; the key, token, locale and
    /// linked-account IDs keep their values. Each value is cast to string, so a non-string value
    /// throws InvalidCastException. Always returns true.
    /// </summary>
    public bool Load(System.Collections.IDictionary userInfo)
    {
        m_nickname = (string) userInfo["name"];
        m_profileImageUrl = (string) userInfo["profileImageURL"];
        return true;
    }
}

public class BuddyInfo
{
    protected string m_userKey = null;
    protected string m_facebookID = null;
    protected string m_nickname = null;
    protected string m_profileImageUrl = null;

    public string UserKey       { get { return m_userKey == null ? string.Empty : m_userKey; } set { m_userKey = value; } }
    public string FacebookID    { get { return m_facebookID == null ? string.Empty : m_facebookID; } set { m_facebookID = value; } }
    public string Nickname      { get { return m_nickname == null ? string.Empty : m_nickname; } set { m_nickname = value; } }
    public string ProfileImageUrl { get { return m_profileImageUrl == null ? string.Empty : m_profileImageUrl; } set { m_profileImageUrl = value; } }

    /// <summary>
    /// Reads the four fields from the "playerID", "facebookID", "name" and "profileImageURL"
    /// entries and casts each to string. It never returns false, so a caller's failure branch is
    /// never taken because of this method.
    /// </summary>
    public bool Load(System.Collections.IDictionary data)
    {
        m_userKey           = (string)data["playerID"];
        m_facebookID        = (string)data["facebookID"];
        m_nickname          = (string)data["name"];
        m_profileImageUrl   = (string)data["profileImageURL"];
        return true;
    }
}

public class AccountManager
{
    /// <summary>
    /// Created eagerly when the class is first used, so Instance never returns null. Reinstance
    /// replaces it.
    /// </summary>
    private static AccountManager m_Instance = new AccountManager();

    public bool IsSignIn { get; set; }

    private UserInfo m_User = new UserInfo();
    /// <summary>
    /// The played list keeps arrival order. The buddy dictionary indexes the same BuddyInfo objects
    /// by UserKey. Both are only appended to here and never cleared.
    /// </summary>
    List<BuddyInfo> m_PlayedList = new List<BuddyInfo>();
    Dictionary<string, BuddyInfo> m_BuddyList = new Dictionary<string, BuddyInfo>();
    List<string> m_InviterList = new List<string>();

    public static AccountManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Discards the whole account state: user, buddies, push settings and sign-in flag. Code that
    /// cached the old Instance keeps that old object.
    /// </summary>
    public static void Reinstance()
    {
        m_Instance = new AccountManager();
    }

    public UserInfo User { get { return m_User; } }

    /// <summary>
    /// Because facebookID maps null to empty, an ID counts as present only when it is a non-empty
    /// string. The next two properties work the same way.
    /// </summary>
    public bool IsFacebookId { get { return m_User.facebookID != string.Empty; } }
    public bool IsGooglePlusId { get { return m_User.googlePlusID != string.Empty; } }
    public bool IsAppleGameCenterId { get { return m_User.appleGameCenterID != string.Empty; } }

    public List<BuddyInfo> PlayedList { get { return m_PlayedList; } }
    public Dictionary<string, BuddyInfo> BuddyList { get { return m_BuddyList; } }
    public List<string> InviterList { get { return m_InviterList; } }


    public bool IsPushEnabled { get; set; }					// 앱 푸쉬 수신 동의 여부
    public string RegistrationID { get; set; }				// 등록 ID
    public bool IsNoticePushEnabled { get; set; }			// 공지사항 알림 수신 동의
    public bool IsGamePushEnabled { get; set; }				// 게임 알림 수신 동의
    public bool IsNightNoticePushEnabled { get; set; }		// 야간(21시~08시 알림 수신 동의)

    public bool SetUserInfo(System.Collections.IDictionary userInfo)
    {
        return m_User.Load(userInfo);
    }

    /// <summary>
    /// Returns null for an unknown key instead of throwing. A null key throws ArgumentNullException
    /// from ContainsKey.
    /// </summary>
    public BuddyInfo GetBuddy(string key)
    {
        if (!m_BuddyList.ContainsKey(key))
            return null;

        return m_BuddyList[key];
    }

    /// <summary>
    /// Each element must be an IDictionary, or the foreach cast throws. Entries are appended to
    /// what is already held. Dictionary.Add throws on a repeated key, so a player ID that appears
    /// twice, or that an earlier call already stored, stops the loop. At that point the played list
    /// holds one more entry than the dictionary.
    /// </summary>
    public bool SetBuddyList(System.Collections.IList buddyList)
    {
        foreach (System.Collections.IDictionary data in buddyList)
        {
            BuddyInfo buddy = new BuddyInfo();
            if (buddy.Load(data))
            {
                m_PlayedList.Add(buddy);
                m_BuddyList.Add(buddy.UserKey, buddy);
            }
        }
        // The friend-list request is sent only while the lobby scene is current; in other scenes
        // the buddies are just stored.
        if(GameState.IsLobbyScene())
            Singleton<FriendManager>.GetInstance().C2P_RequestFriendList();

        return true;
    }

    public void SetDummyBuddyList()
    {
        // Twelve fixed IDs. The one matching the current user's key is skipped, so 11 or 12
        // buddies are added; for example, a user keyed "DummyUser03" gets the other eleven.
        string[] buddyName = { "DummyUser01", "DummyUser02", "DummyUser03", "DummyUser04", "DummyUser05", "DummyUser06", "DummyUser07", "DummyUser08", "DummyUser09", "DummyUser10", "DummyUser11", "DummyUser12" };

        for (int i = 0; i < buddyName.Length; i++)
        {
            if (m_User.userKey == buddyName[i])
                continue;

            BuddyInfo buddy = new BuddyInfo();
            buddy.UserKey = buddyName[i];
            // The nickname is the ID with "(Nick)" appended, e.g. "DummyUser05(Nick)".
            buddy.Nickname = string.Format("{0}(Nick)", buddyName[i]);
            buddy.ProfileImageUrl = "https://profiles.example/dummy/profile_160x160.jpg";
            m_PlayedList.Add(buddy);
            m_BuddyList.Add(buddy.UserKey, buddy);
        }
        // Unlike SetBuddyList, this method makes the request whatever the current scene is.
        Singleton<FriendManager>.GetInstance().C2P_RequestFriendList();
    }
}
