// Stand-in for the Unity player: the prefabs of the patch's Dialog bundle (dialog.unity3d), registered as its contents.
// The prologue (UIDialogSceneControl.m_dialog_prologue) is a UIDialogScene; its lines are not shipped with the game's
// data, so it holds none, and it ends as soon as it starts (then the prologue's play is asked for).
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
	public static class DialogBundle
	{
		public static void Register()
		{
			Engine.RegisterBundle("dialog", Prefab);
		}

		static Object Prefab(string name)
		{
			if (!string.Equals(name, UIDialogSceneControl.m_dialog_prologue, System.StringComparison.OrdinalIgnoreCase))
				return null;
			GameObject prologue = new GameObject(name.ToLower());
			prologue.AddComponent<UIDialogScene>().m_dialogList = new DialogUnit[0];
			return prologue;
		}
	}
}
