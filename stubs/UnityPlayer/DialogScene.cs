// Stand-in for the Unity player: the dialog scene object (UIDialogSceneControl) that the Lobby and Play scenes each
// hold, as one prefab placed in both scene files: the talks' resources (a side each for the speakers, a marionette each
// for the characters who talk) hidden until a talk, the fade, and the next and skip-all buttons, on only while a
// dialog plays.
using UnityEngine;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class DialogScene
	{
		public static UIDialogSceneControl Build()
		{
			GameObject root = new GameObject("UIDialogSceneControl");
			UIDialogSceneControl dialog = root.AddComponent<UIDialogSceneControl>();
			GameObject resObject = Child(root, "DialogRes");
			UIDialogSceneRes res = resObject.AddComponent<UIDialogSceneRes>();
			res.m_panel = resObject.AddComponent<UIPanel>();
			res.m_panel.alpha = 0.0f;
			res.m_sideLeft = Side(resObject, "Side_Left");
			res.m_sideRight = Side(resObject, "Side_Right");
			res.m_marionetteList = new UIDialogSceneRes_Marionette[(int)DialogEnum.Marionette.eMax];
			for (int i = 0; i < res.m_marionetteList.Length; ++i)
				res.m_marionetteList[i] = new UIDialogSceneRes_Marionette { m_spriteMain = new UIDialogSceneRes_Sprite(), m_spriteFace = new UIDialogSceneRes_Sprite(), m_spriteFaces = new UIDialogSceneRes_Sprite[0] };
			dialog.m_dialogRes = res;
			GameObject fade = Child(root, "Panel_Fade");
			dialog.m_panelFade = fade.AddComponent<UIPanel>();
			dialog.m_panelFade.alpha = 0.0f;
			dialog.m_taFade = fade.AddComponent<TweenAlpha>();
			dialog.m_taFade.enabled = false;
			GameObject next = Button(resObject, "Button_Next", root, "SkipButtonMessage");
			dialog.m_tsNextButton = next.AddComponent<TweenScale>();
			dialog.m_tsNextButton.enabled = false;
			dialog.m_tcNextButton = next.AddComponent<TweenColor>();
			dialog.m_tcNextButton.enabled = false;
			GameObject skip = Button(resObject, "Button_SkipAll", root, "SkipAllButtonMessage");
			dialog.m_buttonCollArray = new Collider[] { next.GetComponent<Collider>(), skip.GetComponent<Collider>() };
			foreach (Collider c in dialog.m_buttonCollArray)
				c.enabled = false;
			SceneFiller.Fill(root);
			return dialog;
		}

		static UIDialogSceneRes_Side Side(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			UIDialogSceneRes_Side side = go.AddComponent<UIDialogSceneRes_Side>();
			side.m_tweenPos = go.AddComponent<TweenPosition>();
			side.m_tweenPos.enabled = false;
			side.m_lableLine = Label(go, "Label_Line", "");
			side.m_labelName = Label(go, "Label_Name", "");
			side.m_spriteMain = Child(go, "Sprite_Main").AddComponent<UISprite>();
			side.m_spriteFace = Child(go, "Sprite_Face").AddComponent<UISprite>();
			side.m_spriteFaceList = new UISprite[0];
			side.m_taLineGroup = new UIDialogSceneRes_TweenAlphaGroup { m_taGroup = new UIDialogSceneRes_TweenAlpha[0] };
			return side;
		}
	}
}
