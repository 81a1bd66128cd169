/*
 * Builds a Facebook friend invite from two localized texts, the second formatted with the user's
 * nickname, and passes it to the plugin manager.
 */
using UnityEngine;

public class UIPlay_Facebook : MonoBehaviour
{
	void FacebookLogin ()
	{
	}
	void FacebookInvite ()
	{
		LocalizeManager lang = LocalizeManager.Instance;
		string _name = string.Format (lang.GetText (5118, false), AccountManager.Instance.User.nickname);
		PluginManager.Instance.InviteFacebookFriend (lang.GetText (5117, false), _name);
	}
}
