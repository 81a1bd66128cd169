/*
 * Validates a team name typed into an input field and sends either an availability-check request
 * or a create request. OnEnable resets the input to localized default text and turns both buttons
 * off. InputName re-runs IsCheck and turns both buttons on only when the name passes. Each button
 * handler validates again, sends its request once, and sets a pending flag that the matching
 * ClearRequest method resets. IsCheck opens a modal message for the first rule the name breaks.
 */
using UnityEngine;
using System;
using Shared;
using Packet;

public class UIStart_TeamName_Helper : MonoBehaviour
{
    /// <summary>
    /// These are inclusive length limits in characters; they are also placed into the tip text's
    /// [minNum] and [maxNum] placeholders.
    /// </summary>
    public int m_min;
    public int m_max;
    public UIInput m_input;
    public GameObject m_buttonOverlap;
    public GameObject m_buttonCreate;
    
    public UILabel m_labelTip;

    /// <summary>
    /// These pending flags block a second request of the same kind until the matching ClearRequest
    /// method runs.
    /// </summary>
    bool m_requestOverlap = false;
    bool m_requestCreate  = false;

    /// <summary>
    /// Set true by a passing IsCheck, and set false by InputName and by both ClearRequest methods.
    /// </summary>
    bool m_success        = false;

    /// <summary>
    /// Cancels any Invoke calls still pending on this behaviour when it is destroyed or disabled.
    /// </summary>
    void OnDestroy()
    {
        CancelInvoke();
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void OnEnable()
    {
        // Without an input, nothing is reset, not even the tip label.
        if (null == m_input)
            return ;

        LocalizeManager localize = LocalizeManager.Instance;

        m_input.text           = localize.GetText(8001006, false);
        Asset_Common.SetActivityChildUI(m_buttonCreate, false);
        Asset_Common.SetActivityChildUI(m_buttonOverlap, false);

        if ((UILabel)null != m_labelTip)
        {
            string text_min_max = localize.GetText(8001007, false);
            // For example, with min 2 and max 8, "[minNum]" becomes "2" and "[maxNum]" becomes
            // "8".
            text_min_max = text_min_max.Replace("[minNum]", m_min.ToString());
            text_min_max = text_min_max.Replace("[maxNum]", m_max.ToString());

            m_labelTip.text = text_min_max;
            m_labelTip.font = localize.GetFont();
        }
    }

    /// <summary>
    /// The create flag is cleared whatever the result, so the create button can send again.
    /// </summary>
    public void ClearRequestCreate(Packet_Result.Result result)
    {
        m_requestCreate = false;
        m_success       = false;
    }

    public void ClearRequestOverlap(Packet_Result.Result result)
    {
        m_requestOverlap = false;
        m_success = false;

        // 사용가능
        if (result == Packet_Result.Result.Success)
        {
            // A Success result opens message 8001015, and UseTeamName turns the create button off;
            // any other result only clears the flags.
            OpenMessage(8001015);
        }
        else if (result == Packet_Result.Result.UseTeamName)
        {
            Asset_Common.SetActivityChildUI(m_buttonCreate, false);
        }
    }

    void InputName()
    {
        m_success = false;
        bool isCheck = IsCheck();
        Asset_Common.SetActivityChildUI(m_buttonCreate, isCheck);
        Asset_Common.SetActivityChildUI(m_buttonOverlap, isCheck);
    }

    bool IsCheck()
    {
        if (null == m_input)
            return false;

        string name = m_input.text;
        // This counts characters through string Length, not bytes, so "Team1" counts 5.
        short byteCnt = (short)name.Length;

        LocalizeManager localize = LocalizeManager.Instance;

        // Length is checked before content, and the min or max value is passed with the localized
        // message to GetReplaceTextNum.
        if (m_min > byteCnt)
        {
            string text_min = Asset_Common.GetReplaceTextNum(localize.GetText(8001013, false), m_min.ToString());
            OpenMessage(text_min);
            return false;
        }
        if (m_max < byteCnt)
        {
            string text_max = Asset_Common.GetReplaceTextNum(localize.GetText(8001012, false), m_max.ToString());
            OpenMessage(text_max);
            return false;
        }
        // Letters and digits pass. Whitespace gives message 8001010. Symbols and any other
        // character, such as '_' or '-', give 8001009.
        for (short i = 0; i < byteCnt; ++i)
        {
            if (false == Char.IsLetter(name[i]))
            {
                if (Char.IsWhiteSpace(name[i]))
                {
                    OpenMessage(8001010);
                    return false;
                }
                else if (Char.IsSymbol(name[i]))
                {
                    OpenMessage(8001009);
                    return false;
                }
                else if (Char.IsDigit(name[i]))
                {
                }
                else
                {
                    OpenMessage(8001009);
                    return false;
                }
            }

            // This range test also runs for letters, so a character strictly between 0x3130 and
            // 0x318F is rejected with 8001011 even though IsLetter accepted it.
            if (0x3130 < (int)(name[i])
                && 0x318F >(int)(name[i]))
            {
                OpenMessage(8001011);
                return false;
            }
        }

        // Missing user data fails the check without showing a message.
        CUserData userd = NetManager.Instance.UserData;
        if (null == userd)
            return false;

        // 금칙어 체크
        UIBusyMark.Instance.Show(LocalizeManager.Instance.GetText(8001042, false), 0f);
        // The busy mark is shown and then hidden around the prohibited-word lookup, which compares
        // the name using the current system language.
        bool isProhibitionWord = AssetTable.Instance.m_prohibitTextTable.CompareText( LocalizeManager.Instance.GetCurrentSystemLanguage() , name );
        UIBusyMark.Instance.Hide(true);
        if (isProhibitionWord)
        {
            OpenMessage(8001041);
            return false;
        }

        if (false == m_success)
        {
            m_success = true;
        }

        return true;
    }

    /// <summary>
    /// Both overloads open the same OK modal titled "Notice"; this one looks up the localized text
    /// by its ID first.
    /// </summary>
    public void OpenMessage(int messageTId)
    {
        UIModalControl.Instance.MessageOK(
             "Notice"
            , LocalizeManager.Instance.GetText(messageTId, false)
            , null, string.Empty, true, true, false);
    }
    public void OpenMessage(string message)
    {
        UIModalControl.Instance.MessageOK(
             "Notice"
            , message
            , null, string.Empty, true, true, false);
    }

    /// <summary>
    /// An invalid name does not set the pending flag, but the button is turned off either way, so
    /// only InputName passing again turns it back on.
    /// </summary>
    public void ButtonOverlap()
    {
        if (m_requestOverlap)
            return;

        if (IsCheck())
        {
            NetManager.Instance.C2P_RequestTeamName(true, m_input.text);
            m_requestOverlap = true;
        }

        Asset_Common.SetActivityChildUI(m_buttonOverlap, false);
    }

    /// <summary>
    /// Follows the same flow as ButtonOverlap, but passes false to C2P_RequestTeamName where
    /// ButtonOverlap passes true.
    /// </summary>
    public void ButtonCreate()
    {
        if (m_requestCreate)
            return;

        if (IsCheck())
        {
            NetManager.Instance.C2P_RequestTeamName(false, m_input.text);
            m_requestCreate = true;
        }

        Asset_Common.SetActivityChildUI(m_buttonCreate, false);
    }
}
