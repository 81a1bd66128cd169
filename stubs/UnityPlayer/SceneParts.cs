// Stand-in for the Unity player: the parts that the registered scenes are made of, as NGUI's scene objects are put
// together in the editor: a child object, a label, an input field on its label, a button sending its message, and
// a prefab (an asset, made outside the scene).
using System;
using UnityEngine;

namespace UnityPlayer
{
	public static class SceneParts
	{
		/// <summary>What build makes, made as an asset (a prefab), not as an object of the scene.</summary>
		public static T Asset<T>(Func<T> build)
		{
			bool creating = Engine.CreatingAssets;
			Engine.CreatingAssets = true;
			try
			{
				return build();
			}
			finally
			{
				Engine.CreatingAssets = creating;
			}
		}

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		public static UILabel Label(GameObject parent, string name, string text)
		{
			UILabel label = Child(parent, name).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		// An input field on its label; what it submits goes to the receiver's function.
		public static UIInput Input(GameObject parent, string name, string text, GameObject receiver, string function)
		{
			UILabel label = Label(parent, name, text);
			label.gameObject.AddComponent<BoxCollider>();
			UIInput input = label.gameObject.AddComponent<UIInput>();
			input.label = label;
			input.defaultText = text;
			if (receiver != null)
			{
				input.eventReceiver = receiver;
				input.functionName = function;
			}
			return input;
		}

		// A button: a collider to touch, a sprite and a label, and the message its click sends.
		public static GameObject Button(GameObject parent, string name, GameObject target, string function)
		{
			GameObject button = Child(parent, name);
			button.AddComponent<BoxCollider>();
			Child(button, "Background").AddComponent<UISprite>();
			Label(button, "Label", "");
			if (function != null)
			{
				UIButtonMessage message = button.AddComponent<UIButtonMessage>();
				message.target = target;
				message.functionName = function;
			}
			return button;
		}
	}
}
