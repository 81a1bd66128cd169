/*
 * Shows or hides a sign-in or sign-out control for Facebook, Google or Apple according to the
 * account's link state, and re-evaluates whenever the lobby raises ActionSocial. A Login object is
 * visible when linked and a Logout object when not. Google and Apple controls also require
 * GameCenterManager's connection state to agree, and they appear only on Android or iPhone
 * respectively.
 */
using UnityEngine;

public class SocialGameObject : MonoBehaviour 
{
    public enum SocialType
    {
        Facebook,
        Google,
        Apple,
    }

    public enum StateType
    {
        Login,
        Logout,     
    }

    public SocialType m_SocialType;
    public StateType m_StateType;

    void Awake()
    {
        UpdateState();
        // Subscribes after the first evaluation so that later login or logout events update
        // visibility.
        UILobbyManager.Instance.ActionSocial += UpdateState;
    }

    void UpdateState()
    {
        switch (m_SocialType)
        {
            case SocialType.Facebook:
                {
                    //페이스북에 연결되어있으며 타입이 로그인이거나 페이스북에 연결되어있지 않으며 타입이 로그아웃이면 보여준다.
                    bool bVisible = false;
                    if (AccountManager.Instance.IsFacebookId && m_StateType == StateType.Login ||
                        AccountManager.Instance.IsFacebookId == false && m_StateType == StateType.Logout)
                    {
                        bVisible = true;
                    }

                    gameObject.SetActive(bVisible);                   
                }
                break;

            case SocialType.Google:
                {
                    bool bVisible = false;
                    // Connection and account flag must agree: if CheckConnect is true but
                    // IsGooglePlusId is false, neither the Login nor the Logout variant is shown.
                    if (GameCenterManager.GetInstance().CheckConnect() && AccountManager.Instance.IsGooglePlusId && m_StateType == StateType.Login ||
                        GameCenterManager.GetInstance().CheckConnect() == false && AccountManager.Instance.IsGooglePlusId == false && m_StateType == StateType.Logout)
                    {
                        bVisible = true;
                    }
                    gameObject.SetActive(Application.platform == RuntimePlatform.Android && bVisible);
                }
                break;

            case SocialType.Apple:
                {

                    bool bVisible = false;
                    if (GameCenterManager.GetInstance().CheckConnect() && AccountManager.Instance.IsAppleGameCenterId && m_StateType == StateType.Login ||
                        GameCenterManager.GetInstance().CheckConnect() == false && AccountManager.Instance.IsAppleGameCenterId == false && m_StateType == StateType.Logout)
                    {
                        bVisible = true;
                    }
                    // Apple follows the same rule, limited to iPhone players; on any other
                    // platform both variants stay hidden.
                    gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer && bVisible);

                }
                break;
        }
    }

}
