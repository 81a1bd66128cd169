/*
 * Fills a jetpack movie panel from the gear the lobby jetpack selector has chosen: on enable it
 * looks up the gear data by slot TID, sets the description and name labels, then plays the gear's
 * movie or shows a warning depending on the SDK level check. Close stops the movie and deactivates
 * the panel; OnBackButton goes through Close.
 */
using UnityEngine;

public class Jetpack_Movie_Helper : MonoBehaviour
{
    public GameObject m_Warning;
    public Movie_Helper m_MovieHelper;
    public UILabel m_Label;
    public UILabel m_LabelName;

    private void OnEnable()
    {
        var _slotTID = UILobbyManager.Instance.m_uiNewSelectorJetpack.m_selectSlotTid;
        // No selection or no matching gear entry leaves the labels and movie untouched.
        if (string.IsNullOrEmpty(_slotTID))
            return;

        Asset_GearData _gearData = AssetTable.Instance.m_gearTable.GetAssetData(_slotTID);
        if (_gearData == null)
            return;

        LocalizeManager _LocalizeManager = LocalizeManager.Instance;

        _LocalizeManager.SetLabel(m_Label, _gearData.m_textTID);            //설명문구
        _LocalizeManager.SetLabel(m_LabelName, _gearData.m_nameTid);        //제목

        // When the check fails, no movie is played and only the warning object is shown.
        if (CommonUtility.CheckSDKLevel(14))
        {
            m_Warning.SetActive(false);
            m_MovieHelper.Play(_gearData.m_movieName);          //Movie 재생
        }
        else
        {
            m_Warning.SetActive(true);
        }
    }

    private void Close()
    {
        m_MovieHelper.Stop();
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Jetpack_Movie, false);
    }

    private void OnBackButton()
    {
        Close();
    }
}
