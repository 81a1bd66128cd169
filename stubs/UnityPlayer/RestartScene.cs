// Stand-in for the Unity player: the Restart scene (GameState.RestartGame loads it after a withdrawal), built as its
// scene file would hold it. UIReStartManager logs the same account in again; the scene holds what its script looks
// up: the "touch to start" panel (m_panelStarter, sending OnTouchStarterClick), the loading shown on the way to the
// lobby (m_panelNextLoading), the zone label and the busy mark. The message window (UIModalControl) is the one kept
// from the Start scene.
using UnityEngine;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class RestartScene
	{
		public static void Build()
		{
			GameObject root = new GameObject("UIReStartManager");
			UIReStartManager manager = root.AddComponent<UIReStartManager>();

			GameObject starter = Child(root, "Panel_Starter");
			manager.m_panelStarter = starter.AddComponent<UIPanel>();
			manager.m_panelStarter.alpha = 0.0f;
			starter.AddComponent<BoxCollider>();
			UIButtonMessage touch = starter.AddComponent<UIButtonMessage>();
			touch.target = root;
			touch.functionName = "OnTouchStarterClick";
			Label(starter, "Label_Starter", "");

			GameObject nextLoading = Child(root, "Panel_NextLoading");
			manager.m_panelNextLoading = nextLoading.AddComponent<UIPanel>();
			manager.m_panelNextLoading.alpha = 0.0f;
			manager.m_LabelZone = Label(root, "Label_Zone", "");

			StartScene.BuildBusyMark();
			SceneFiller.Fill(root);
		}
	}
}
