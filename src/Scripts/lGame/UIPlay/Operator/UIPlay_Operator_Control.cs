/*
 * Points a tutorial indicator at a UI target and shows a localized hint until the next button is
 * pressed. Show picks an OperatorIndicate using the enum value as its index, moves the shared
 * indicator under that entry's anchor, pulls the entry's target in front of this object and turns
 * on the operator panel. The button click hides the panel and calls Release, which puts the target
 * back, starts the run for the checkbox tutorial and resets the current type to eMax.
 */
using UnityEngine;

/// <summary>
/// Serializable so each entry's root, anchor and target can be assigned in the inspector on the
/// controller's array.
/// </summary>
[System.Serializable]
public class OperatorIndicate
{
    public GameObject m_goRoot;

    //! Indicator 뷰어 위치
    public Transform  m_posIndicator;

    public Transform  m_target;
    [HideInInspector]
    public Vector3    m_originTargetPos = Vector3.zero;

    [HideInInspector]
    public Vector3    m_newTargetPos = Vector3.zero;


    public void Destroy()
    {
        m_goRoot = null;
        m_posIndicator = null;
        m_target = null;
    }


    /// <summary> Target 위치 수정. </summary>
    public void SetupTargetPos(Transform posT)
    {
        // Saves the target's current local position so RevertTargetPos can restore it; a second
        // call without a revert would save the already moved position instead.
        m_originTargetPos = m_target.localPosition;

        // Example: with posT at local z 0 and the target at (10, 20, 5), the target moves to (10,
        // 20, -1), keeping x and y.
        float newPosZ = posT.localPosition.z + -1f;
        m_newTargetPos.Set(m_originTargetPos.x, m_originTargetPos.y, newPosZ);

        m_target.localPosition = m_newTargetPos;
    }


    /// <summary> Target 위치 되돌려 놓기. </summary>
    public void RevertTargetPos()
    {
        m_target.localPosition = m_originTargetPos;

        // Both stored positions are zeroed, so a second revert without a new setup would move the
        // target to the local origin.
        m_originTargetPos = Vector3.zero;
        m_newTargetPos = Vector3.zero;
    }
}

public class UIPlay_Operator_Control : MonoBehaviour 
{
    public enum OperatorIndicateType
    {
        eOperTutorialCheckbox = 0,

        eMax,
    }

    public Transform        m_indicator;            //!< 오퍼레이터 지시자
    public UILabel          m_labelComment;         //!< 오퍼레이터 이야기 풍선도움 말
    public GameObject       m_buttonNext;           //!< 오퍼레이터 풍선도움말 닫기

    //! 오퍼레이터 지시자 배열 
    public OperatorIndicate[]   m_operatorIndicateArray;


    private Transform       m_transform;
    /// <summary>
    /// eMax means no indicator is shown; Release skips the revert when this value is not a valid
    /// array index.
    /// </summary>
    private OperatorIndicateType m_currOperType = OperatorIndicateType.eMax;


    void OnDestroy()
    {
        m_indicator = null;
        m_labelComment = null;
        m_buttonNext = null;

        for (int i = 0, max = m_operatorIndicateArray.Length; i < max; i++)
        {
            m_operatorIndicateArray[i].Destroy();
            m_operatorIndicateArray[i] = null;
        }
    }


    void Awake()
    {
        m_transform = this.transform;

        UIEventListener.Get(m_buttonNext).onClick += OnClick;
    }


    void OnClick(GameObject go)
    {
        PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Operator, false);
        Release();
    }


    /// <summary> 오퍼레이터 지시기 진입. </summary>
    public void Show(OperatorIndicateType type)
    {
        m_currOperType = type;

        // The array must list its entries in enum order and hold one for every type passed to
        // Show.
        OperatorIndicate operIndicate = m_operatorIndicateArray[(int)type];

        // 지시자(Indicator) 표시
        operIndicate.m_goRoot.SetActive(true);
        m_indicator.parent = operIndicate.m_posIndicator;
        m_indicator.localPosition = Vector3.zero;
        m_indicator.localRotation = Quaternion.identity;

        // Passing this controller's transform gives the target a local z one less than this
        // object's local z.
        operIndicate.SetupTargetPos(m_transform);

        // 코멘트 표시
        SetComment(type);


        // 오직 Indicate 패널만 활성화 시킨다.
        PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Operator, true);
    }


    /// <summary>
    /// @Method: Release
    /// @Description: 오퍼레이터 소멸.
    /// </summary>
    void Release()
    {
        int nIdx = (int)m_currOperType;
        if(nIdx < m_operatorIndicateArray.Length)
        {
            OperatorIndicate operIndicate = m_operatorIndicateArray[nIdx];
            operIndicate.RevertTargetPos();
        }


        switch (m_currOperType)
        {
            case OperatorIndicateType.eOperTutorialCheckbox:
                UIPlayManager.Instance.StartControl.StartRun();
                break;
        }

        m_currOperType = OperatorIndicateType.eMax;
        m_labelComment.text = string.Empty;
    }
    //////////////////////////////////////////////////////////////////////////////////////////
    /// <summary> 오퍼레이터 코멘트 생성. </summary>
    void SetComment(OperatorIndicateType type)
    {
        LocalizeManager local = LocalizeManager.Instance;
        m_labelComment.font = local.GetFont();
        // Cleared first so a type without a case below leaves an empty comment rather than the
        // previous text.
        m_labelComment.text = string.Empty;

        switch (type)
        {
            case OperatorIndicateType.eOperTutorialCheckbox:
                m_labelComment.text = local.GetText(5058);
                break;
        }
    }
    //! 오퍼레이터 코멘트 생성. @E
}
