using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Writes down the NGUI messages its object receives.</summary>
	public class NguiMessageLog : MonoBehaviour
	{
		public List<string> log = new List<string>();

		void OnPress(bool isPressed) { log.Add("OnPress " + isPressed); }
		void OnClick() { log.Add("OnClick"); }
		void OnBuy(GameObject button) { log.Add("OnBuy " + button.name); }
		void OnFaded() { log.Add("OnFaded"); }
	}

	[Collection("Engine")]
	public class NguiTests
	{
		static void RunFrames(int count)
		{
			for (int i = 0; i < count; ++i)
				Engine.Frame();
		}

		[Fact]
		public void TweenAlphaFadesAPanelOverItsDurationAndCallsBack()
		{
			Engine.Reset();
			GameObject go = new GameObject("Popup");
			UIPanel panel = go.AddComponent<UIPanel>();
			NguiMessageLog receiver = go.AddComponent<NguiMessageLog>();
			int finished = 0;

			TweenAlpha tween = TweenAlpha.Begin(go, 0.5f, 0.0f);
			tween.eventReceiver = go;
			tween.callWhenFinished = "OnFaded";
			tween.onFinished = t => ++finished;

			RunFrames((int)Mathf.Round(0.2f / Engine.FrameStep));
			Assert.Equal(0.6f, panel.alpha, 3);
			Assert.Empty(receiver.log);

			RunFrames((int)Mathf.Round(0.3f / Engine.FrameStep) + 1);
			Assert.Equal(0.0f, panel.alpha);
			Assert.False(tween.enabled);
			Assert.Equal(new[] { "OnFaded" }, receiver.log);
			Assert.Equal(1, finished);

			RunFrames(5);
			Assert.Single(receiver.log);
		}

		[Fact]
		public void AClickThroughUICameraReachesAButtonMessageTargetAndAListener()
		{
			Engine.Reset();
			GameObject shop = new GameObject("Shop");
			NguiMessageLog target = shop.AddComponent<NguiMessageLog>();
			GameObject button = new GameObject("BuyButton");
			button.transform.parent = shop.transform;
			BoxCollider box = button.AddComponent<BoxCollider>();
			NguiMessageLog pressed = button.AddComponent<NguiMessageLog>();
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = shop;
			message.functionName = "OnBuy";
			GameObject clicked = null;
			UIEventListener.Get(button).onClick = go => clicked = go;
			RunFrames(1);

			Assert.True(UICamera.Click(button));
			Assert.Equal(new[] { "OnPress True", "OnPress False", "OnClick" }, pressed.log);
			Assert.Equal(new[] { "OnBuy BuyButton" }, target.log);
			Assert.Same(button, clicked);
			Assert.Same(box, UICamera.lastHit.collider);

			box.enabled = false;
			Assert.False(UICamera.Click(button));
			Assert.Single(target.log);
		}

		[Fact]
		public void GridRepositionLaysOutTheActiveChildrenByCellSize()
		{
			Engine.Reset();
			UIGrid grid = new GameObject("Grid").AddComponent<UIGrid>();
			grid.cellWidth = 100.0f;
			grid.cellHeight = 50.0f;
			grid.maxPerLine = 2;
			grid.sorted = true;
			Dictionary<string, Transform> slots = new Dictionary<string, Transform>();
			foreach (string name in new[] { "c", "a", "hidden", "b", "e" })
			{
				Transform t = new GameObject(name).transform;
				t.parent = grid.transform;
				t.localPosition = new Vector3(7.0f, 7.0f, -1.0f);
				slots[name] = t;
			}
			slots["hidden"].gameObject.SetActive(false);

			grid.Reposition();

			Assert.Equal(new Vector3(0.0f, 0.0f, -1.0f), slots["a"].localPosition);
			Assert.Equal(new Vector3(100.0f, 0.0f, -1.0f), slots["b"].localPosition);
			Assert.Equal(new Vector3(0.0f, -50.0f, -1.0f), slots["c"].localPosition);
			Assert.Equal(new Vector3(100.0f, -50.0f, -1.0f), slots["e"].localPosition);
			Assert.Equal(new Vector3(7.0f, 7.0f, -1.0f), slots["hidden"].localPosition);
		}
	}
}
