// Stand-in for the Unity player: the prefabs of the patch's Dialog bundle (dialog.unity3d), registered as its contents.
// The prologue (UIDialogSceneControl.m_dialog_prologue) is a UIDialogScene; its lines are not shipped with the game's
// data, so it holds none, and it ends as soon as it starts (then the prologue's play is asked for).
using UnityEngine;

namespace UnityPlayer
{
	public static class DialogBundle
	{
		public static void Register()
		{
			bool creating = Engine.CreatingAssets;
			Engine.CreatingAssets = true;
			try
			{
				GameObject prologue = new GameObject(UIDialogSceneControl.m_dialog_prologue.ToLower());
				prologue.AddComponent<UIDialogScene>().m_dialogList = new DialogUnit[0];
				AssetBundle.RegisterAsset("dialog", prologue.name, prologue);
			}
			finally
			{
				Engine.CreatingAssets = creating;
			}
		}
	}
}
