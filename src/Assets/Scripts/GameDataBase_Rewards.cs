/*
 * Holds three reward amounts whose values are kept outside the object, behind handles from
 * CNmssSvWrapper. The constructor obtains the handles and then writes the defaults. Each property
 * reads or writes through its handle as an int. Release frees the handles, which GameDataBase does
 * in OnDestroy.
 */
using UnityEngine;
using NMSSSV;

public class GameDataBase_Rewards
{
    /// <summary>
    /// These are handles, not the values themselves; the int properties below read and write
    /// through them.
    /// </summary>
    private long hRewardScore_SavingFriend;			// 친구 구출시 보상 점수
    private long hRewardGold_MissionClear;			// 미션 클리어 획득 골드
    private long hRewardGold_FlagPoint;				// 구간 성공시 획득 골드

    public int m_rewardScore_SavingFriend
    {
        get { return (int)CNmssSvWrapper.getnvl(hRewardScore_SavingFriend); }
        set { CNmssSvWrapper.setnvl(hRewardScore_SavingFriend, value); }
    }

    public int m_rewardGold_MissionClear
    {
        get { return (int)CNmssSvWrapper.getnvl(hRewardGold_MissionClear); }
        set { CNmssSvWrapper.setnvl(hRewardGold_MissionClear, value); }
    }

    public int m_rewardGold_FlagPoint
    {
        get { return (int)CNmssSvWrapper.getnvl(hRewardGold_FlagPoint); }
        set { CNmssSvWrapper.setnvl(hRewardGold_FlagPoint, value); }
    }

    /// <summary>
    /// The handles must be obtained before the defaults are written, because the setters use them.
    /// </summary>
    public GameDataBase_Rewards()
    {
        AssignSecureValue();
        SetRewardDefaultValue();
    }


    private void AssignSecureValue()
    {
        hRewardScore_SavingFriend = CNmssSvWrapper.ctsvar(3);
        hRewardGold_MissionClear = CNmssSvWrapper.ctsvar(3);
        hRewardGold_FlagPoint = CNmssSvWrapper.ctsvar(3);
    }

    private void ReleaseSecureValue()
    {
        CNmssSvWrapper.rlsvar(hRewardScore_SavingFriend);
        CNmssSvWrapper.rlsvar(hRewardGold_MissionClear);
        CNmssSvWrapper.rlsvar(hRewardGold_FlagPoint);
    }

    private void SetRewardDefaultValue()
    {
        // Defaults: 5000 score per rescued friend, 200 gold per mission clear and 300 gold per
        // section.
        m_rewardScore_SavingFriend = 5000;
        m_rewardGold_MissionClear = 200;
        m_rewardGold_FlagPoint = 300;
    }

    /// <summary>
    /// The public way to free the three handles; it does no other cleanup.
    /// </summary>
    public void Release()
    {
        ReleaseSecureValue();
    }

}
