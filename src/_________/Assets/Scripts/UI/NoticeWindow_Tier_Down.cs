/*
 * Notice shown after a tier drop. Check looks for a "tier_down" PlayerPrefs key; when it is
 * present, Check runs TierManager.Action_Update and passes the same key to
 * CommonUtility.DeleteCache before reporting true. SetUI fills the helper's description with
 * localized text whose number is replaced by the season rank rate, then sets the font and plays a
 * sound.
 */
using UnityEngine;
using Meldevio;
using Shared;

public class NoticeWindow_Tier_Down : NoticeWindow
{
    private Tier_Detail m_BeforeTier;
    private Tier_Detail m_CurrentTier;

    public NoticeWindow_Tier_Down()
    {
        // The helper matches this type against its m_typeOrder to choose which title and content
        // to show.
        m_Type = NoticeWindow.Type.Tier_Down;
    }

    public override bool Check()
    {
        bool res = PlayerPrefs.HasKey("tier_down");
        if (res == true)
        {
            TierManager.Action_Update();
            CommonUtility.DeleteCache("tier_down");
            return true;
        }
        return false;
    }

    public override void SetUI(NoticeWindow_Helper _Helper)
    {
        if (_Helper == null)
        {
            return;
        }

        LocalizeManager localizeManager = LocalizeManager.Instance;

        _Helper.m_LabelDesc.text =
            Asset_Common.GetReplaceTextNum(
                localizeManager.GetText(3020016),
                CommonUtility.GetRankRate(NetManager.Instance.UserData.SeasonRankRate));
        _Helper.m_LabelDesc.font = localizeManager.GetFont();

        AudioManager.Instance.PlayCommon("Rythem_RankDown");
    }
}
