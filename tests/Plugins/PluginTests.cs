using System.Linq;
using PathologicalGames;
using Shared;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The plug-in stand-ins as the game's own scripts use them. (LitJson is taken by the billing path in
	/// NetTests; MiniJSON's only readers and writers here are the phone's platform plug-in and web servers.)</summary>
	[Collection("Engine")]
	public class PluginTests
	{
		static void RunFrames(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / Engine.FrameStep); i > 0; --i)
				Engine.Frame();
		}

		// Runs the frames; the largest x scale the object had meanwhile.
		static float LargestScaleOver(GameObject go, float seconds)
		{
			float largest = go.transform.localScale.x;
			for (int i = Mathf.RoundToInt(seconds / Engine.FrameStep); i > 0; --i)
			{
				Engine.Frame();
				largest = Mathf.Max(largest, go.transform.localScale.x);
			}
			return largest;
		}

		static GameObject Child(GameObject parent, string name, params System.Type[] components)
		{
			GameObject go = new GameObject(name, components);
			go.transform.parent = parent.transform;
			return go;
		}

		[Fact]
		public void HeadUpFlagFadesOutAfterItsTimeHidesItsCoreAndFadesBackInWhenShownAgain()
		{
			Engine.Reset();
			GameState.m_currentGameMode = CGameDefine.GameMode.eStage;
			UIPlay_HeadUp_Flag_Control flag = null;
			Engine.RunDeferred(() =>
			{
				flag = new GameObject("UIPlay_HeadUp_Flag").AddComponent<UIPlay_HeadUp_Flag_Control>();
				flag.m_childCore = Child(flag.gameObject, "Core");
				flag.m_tweenAlpha = flag.m_childCore.AddComponent<TweenAlpha>();
				flag.m_tweenAlpha.duration = 0.3f;
				flag.m_tweenAlpha.enabled = false;
				flag.m_spriteBackground = Child(flag.m_childCore, "Sprite_Background", typeof(UISprite)).GetComponent<UISprite>();
			});

			flag.ShowHeadUpFlag();
			RunFrames(1.4f);
			Assert.True(flag.m_childCore.activeSelf && flag.m_spriteBackground.alpha == 1.0f);
			RunFrames(0.6f);	// shown 1.5 s, faded out in 0.3 s, and the tween called DeactiveChildCore
			Assert.False(flag.m_childCore.activeSelf);
			Assert.Equal(0.0f, flag.m_spriteBackground.alpha);

			flag.ShowHeadUpFlag();
			RunFrames(0.5f);
			Assert.True(flag.m_childCore.activeSelf);
			Assert.Equal(1.0f, flag.m_spriteBackground.alpha);
		}

		[Fact]
		public void NationSlotsAreCheckedOneAtATimeAndOnlyAChosenNationCanBeApplied()
		{
			ShippedData.Load();
			UnityEngine.Object.DestroyImmediate(UIStartManager.Instance.gameObject);
			GameState.IsPreStartSceneLoaded = false;	// the patch is read once a run (ShippedData)
			Engine.RunDeferred(() => UnityPlayer.StartScene.BuildScene());
			UIStart_NationSelect_Helper helper = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_NationSelect).GetComponent<UIStart_NationSelect_Helper>();
			helper.Open();		// as NetManager does for a user with no nation
			RunFrames(0.2f);
			GameState.IsPreStartSceneLoaded = true;
			UIStart_NationSlot_Helper[] nations = helper.m_gridNation.GetComponentsInChildren<UIStart_NationSlot_Helper>();
			BoxCollider apply = helper.m_buttonApply.GetComponent<BoxCollider>();

			// the first continent starts checked: its nations, laid out on the grid, none chosen
			Assert.Equal(new[] { "flag_kr", "flag_jp" }, nations.Select(n => n.m_spriteIcon.spriteName));
			Assert.Equal(helper.m_gridNation.cellWidth, nations[1].transform.localPosition.x);
			Assert.False(apply.enabled);

			UICamera.Click(nations[0].gameObject);
			UICamera.Click(nations[1].gameObject);
			Assert.Equal(new[] { false, true }, nations.Select(n => n.m_checkBox.isChecked));
			Assert.True(apply.enabled);

			// another continent: its nations take the slots, and nothing is chosen
			UICamera.Click(helper.m_gridContinent.GetComponentsInChildren<UIStart_ContinentSlot_Helper>()[1].gameObject);
			Assert.Equal(new[] { "flag_us" }, helper.m_gridNation.GetComponentsInChildren<UIStart_NationSlot_Helper>().Select(n => n.m_spriteIcon.spriteName));
			Assert.False(apply.enabled);
		}

		[Fact]
		public void SpawnTriggersNearTheHeroSpawnTheirEffectWhichGoesBackToThePoolAfterItsTime()
		{
			Engine.Reset();
			SpawnPool pool = new GameObject("FX").AddComponent<SpawnPool>();
			Engine.CreatingAssets = true;
			FxHelper dust = new GameObject("FX_Dust").AddComponent<FxHelper>();
			Engine.CreatingAssets = false;
			dust.despawnDelayTime = 0.5f;
			pool.prefabs[dust.name] = dust.transform;
			Transform hero = new GameObject("Hero").transform;
			PlayerDataBase.Instance.m_fieldCharDB = new PlayerDataBase_FieldChar { m_fieldChar = new FieldChar { m_dpInstTransform = hero } };
			foreach (float x in new[] { 10.0f, 40.0f })
			{
				GameObject marker = new GameObject("Spawn");
				Trigger_Spawn trigger = Child(marker, "Trigger_Spawn", typeof(Trigger_Spawn)).GetComponent<Trigger_Spawn>();
				trigger.poolName = "FX";
				trigger.spawnObjectPrefabName = "FX_Dust";
				marker.transform.position = new Vector3(x, 0.0f, 0.0f);
			}

			RunFrames(0.2f);
			Transform fx = Assert.Single(pool);
			Assert.Equal(10.0f, fx.position.x);
			RunFrames(0.5f);	// FxHelper's time: back to the pool
			Assert.Empty(pool);
			Assert.False(fx.gameObject.activeSelf);

			hero.position = new Vector3(30.0f, 0.0f, 0.0f);
			RunFrames(0.2f);
			Assert.Equal(40.0f, Assert.Single(pool).position.x);
		}

		[Fact]
		public void GoldPunchSwellsItsCountWithItAfterItsDelayAndBothSettleBack()
		{
			Engine.Reset();
			UICommon_TweenPunchScale2 gold = new GameObject("Sprite_Gold").AddComponent<UICommon_TweenPunchScale2>();
			gold.m_punchAmount = new Vector3(0.3f, 0.3f, 0.0f);
			gold.m_punchTime = 0.5f;
			gold.m_delay = 0.3f;
			gold.m_linkTarget = new GameObject("Label_GoldCount");

			gold.DoTweenPunchScale();	// the score gauge filled up
			Assert.Equal(1.0f, LargestScaleOver(gold.m_linkTarget, 0.25f));
			Assert.True(LargestScaleOver(gold.m_linkTarget, 0.3f) > 1.0f);
			RunFrames(0.5f);
			Assert.True(gold.transform.localScale == Vector3.one && gold.m_linkTarget.transform.localScale == Vector3.one);
		}

		[Fact]
		public void MissionCountPunchIsNotRestartedWhileItRunsAndSettlesBack()
		{
			Engine.Reset();
			UIPlay_Mission_Notify_Helper notify = null;
			Engine.RunDeferred(() =>
			{
				notify = new GameObject("Mission_Notify").AddComponent<UIPlay_Mission_Notify_Helper>();
				notify.m_goCompleteMark = Child(notify.gameObject, "CompleteMark");
				notify.m_goBonusGold = Child(notify.gameObject, "BonusGold");
				notify.m_labelBonusGold = Child(notify.m_goBonusGold, "Label_BonusGold", typeof(UILabel)).GetComponent<UILabel>();
			});

			notify.DoTweenPunchScale();		// the mission's count went up
			float largest = LargestScaleOver(notify.gameObject, 0.1f);
			notify.DoTweenPunchScale();		// and again while it swells
			largest = Mathf.Max(largest, LargestScaleOver(notify.gameObject, 0.5f));

			Assert.InRange(largest, 1.1f, 1.17f);
			Assert.Equal(Vector3.one, notify.transform.localScale);
			Assert.False(LeanTween.isTweening(notify.gameObject));
		}
	}
}
