/*
 * Button message handlers that start device sign-in or a Facebook connection through the plugin
 * manager.
 */
using UnityEngine;
using Shared;
using Packet;
public class UIStart_LoginFenreto : MonoBehaviour
{
    void SignInDeviceButtonMessage()
    {
        PluginManager.Instance.SignIn();
    }
    void SignInFacebookButtonMessage()
    {
        PluginManager.Instance.ConnectToFacebook();
    }
}
