// Stand-in for the Unity player: the prefabs that the Play scene's pools hold for the stage's triggers, as the scene
// file lists them, and the play's data and HUD parts those triggers use. The Trigger pool holds trigger sets (a jump
// pad, a speed strip), each with its TriggerHelper (TriggerReused: the collider to switch back on when reused) and
// its DespawnChecking; the Object pool holds objects (the flag a hang-flag pole gets, a sign board that animates as
// the hero passes), each with its ObjectHelper; the Combine pool holds sets of those under a CombineHelper; the FX
// pool the flag's effect (FxHelper). DB_PlayScene gets the hang-flag data (the pole's sectors, their scores and
// flags); the HUD gets the head-up flag (tagged YE_UI_HEADUP_FLAG) with its small flag, and the enchant effects of
// the team skills. Art stays blank.
using System;
using UnityEngine;
using PathologicalGames;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class TriggerPrefabs
	{
		public const string JumpPad = "Trigger_JumpPad";
		public const string SpeedUp = "Trigger_SpeedUp";
		public const string Flag = "Object_Flag";
		public const string SignBoard = "Object_SignBoard";
		public const string JumpPadSet = "Combine_JumpPadSet";
		public const string FlagFx = "Fx_Flag";

		// The pole's sectors from the bottom to the ball on top (HangFlagSectorInfo.FlagSector e0-e5).
		const int FlagSectors = 6;

		/// <summary>Fills the pools under the PoolManager root and the play's hang-flag data.</summary>
		public static void Register(GameObject pools, DB_PlayScene db)
		{
			SpawnPool trigger = Pool(pools, "Trigger"), objects = Pool(pools, "Object"), combine = Pool(pools, "Combine"), fx = Pool(pools, "FX");
			trigger.prefabs[JumpPad] = Asset(() => JumpPadPrefab(null).transform);
			trigger.prefabs[SpeedUp] = Asset(() => SpeedUpPrefab(null).transform);
			objects.prefabs[Flag] = Asset(() => FlagPrefab().transform);
			objects.prefabs[SignBoard] = Asset(() => SignBoardPrefab(null).transform);
			combine.prefabs[JumpPadSet] = Asset(() => JumpPadSetPrefab().transform);
			fx.prefabs[FlagFx] = Asset(() => FxPrefab(FlagFx).transform);

			DB_HangFlagInfo flags = db.m_DB_HangFlagInfo;
			flags.m_oxBallSizeY = 0.5f;
			flags.m_perfectZoneSizeY = 0.5f;
			flags.m_timeDelayFlagSectorSound = 0.5f;
			flags.m_timeDelayFlagSectorSoundForRankMode = 0.3f;
			flags.m_DefaultSoundName = "Flag_Hang";
			flags.m_flagSectorInfo.m_flagScores = new[] { 100, 300, 500, 1000, 3000, 5000 };
			flags.m_hangFlagObjects = new HangFlagObject[FlagSectors];
			for (int i = 0; i < FlagSectors; ++i)
			{
				flags.m_hangFlagObjects[i] = new HangFlagObject
				{
					m_flagObjectPrefab = objects.prefabs[Flag],
					m_flagSpawnFXPrefab = fx.prefabs[FlagFx],
					m_fxCompType = Asset_Common.FXComponentType.eSprite,
					m_FlagSoundName = "Flag_Sector" + i,
					m_titleSpriteName = string.Format("{0:00}_FlagWord01", i + 1),
					m_bgSpriteName = string.Format("{0:00}_FlagBG", i + 1),
					m_spriteNameMiniResult = string.Format("{0:00}_FlagMini", i + 1),
				};
			}
		}

		/// <summary>The HUD's head-up flag and small flag, the team skills' enchant effects, and the item bar's jetpack
		/// gauge showing the icon of the gear worn.</summary>
		public static void HeadUp(GameObject hud)
		{
			Transform jetpack = hud.transform.Find("ItemBar/Jetpack");
			UIPlay_ItemGauge_Jetpack_Helper jetpackIcon = jetpack.gameObject.AddComponent<UIPlay_ItemGauge_Jetpack_Helper>();
			jetpackIcon.m_spriteGearNameList = UnityEngine.Object.FindObjectOfType<DB_PlayScene>().m_GearCommonDB.m_gearIconNameList;
			jetpackIcon.m_spriteOff = Child(jetpack.gameObject, "Sprite_Off").AddComponent<UISprite>();
			jetpackIcon.m_spriteOnFill = jetpack.Find("Sprite_Gauge").GetComponent<UISprite>();

			GameObject flag = Child(hud, "HeadUp_Flag");
			flag.tag = "YE_UI_HEADUP_FLAG";
			UIPlay_HeadUp_Flag_Control flagControl = flag.AddComponent<UIPlay_HeadUp_Flag_Control>();
			GameObject core = Child(flag, "Core");
			core.AddComponent<UIPanel>().alpha = 0.0f;
			flagControl.m_childCore = core;
			flagControl.m_tweenAlpha = core.AddComponent<TweenAlpha>();
			flagControl.m_tweenAlpha.enabled = false;
			flagControl.m_labelFlagTitle = Label(core, "Label_FlagTitle", "");
			flagControl.m_labelFlagScore = Label(core, "Label_FlagScore", "");
			flagControl.m_spriteTitle = Child(core, "Sprite_Title").AddComponent<UISprite>();
			flagControl.m_spriteBackground = Child(core, "Sprite_Background").AddComponent<UISprite>();

			GameObject mini = Child(hud, "HeadUp_FlagMini");
			UIPlay_HeadUp_FlagMini_Control miniControl = mini.AddComponent<UIPlay_HeadUp_FlagMini_Control>();
			miniControl.m_panel = mini.AddComponent<UIPanel>();
			miniControl.m_panel.alpha = 0.0f;
			miniControl.m_spriteFlagMini = Child(mini, "Sprite_FlagMini").AddComponent<UISprite>();
			miniControl.m_labelFlagScoreMini = Label(mini, "Label_FlagScoreMini", "");
			flagControl.m_uiHeadupFlagMiniControl = miniControl;

			// The enchant effects in UIPlay_EnchantEffect_Control's order: 802, 1004, 1003, 1002, 803, 303.
			GameObject enchant = Child(hud, "EnchantEffect");
			UIPlay_EnchantEffect_Control enchantControl = enchant.AddComponent<UIPlay_EnchantEffect_Control>();
			enchantControl.m_enchantEffects = new GameObject[6];
			for (int i = 0; i < enchantControl.m_enchantEffects.Length; ++i)
			{
				GameObject effect = enchantControl.m_enchantEffects[i] = Child(enchant, "Effect" + i);
				effect.AddComponent<UIPlay_EnchantEffect>().m_timeGauge = Child(effect, "Sprite_TimeGauge").AddComponent<UISprite>();
				GameObject shown = Child(effect, "Effect");
				UIPanel panel = shown.AddComponent<UIPanel>();
				panel.alpha = 0.0f;
				switch (i)
				{
					case 0:
						UIPlay_EnchantEffect_00 e0 = effect.AddComponent<UIPlay_EnchantEffect_00>();
						e0.m_goEffect = shown;
						e0.m_panelEffectUI = panel;
						break;
					case 1:
						UIPlay_EnchantEffect_01 e1 = effect.AddComponent<UIPlay_EnchantEffect_01>();
						e1.m_goEffect = shown;
						e1.m_panelEffectUI = panel;
						e1.m_timeGauge = effect.GetComponent<UIPlay_EnchantEffect>().m_timeGauge;
						break;
					case 2:
						UIPlay_EnchantEffect_02 e2 = effect.AddComponent<UIPlay_EnchantEffect_02>();
						e2.m_goEffects = shown;
						e2.m_panelEffectList = new[] { panel };
						break;
					case 3:
						effect.AddComponent<UIPlay_EnchantEffect_03>();
						break;
					default:
						effect.AddComponent<UIPlay_EnchantEffect_04>().m_goExtension = shown;
						break;
				}
			}
		}

		// ----- the prefabs -----

		// A jump pad: the ultra jump with its sprite that plays as the hero steps on it.
		static GameObject JumpPadPrefab(GameObject parent)
		{
			GameObject pad = Trigger(parent, JumpPad, new Vector3(1.0f, 1.0f, 3.0f));
			Trigger_UltraJumpEvent jump = pad.AddComponent<Trigger_UltraJumpEvent>();
			jump.jumpHeight = 5.0f;
			jump.m_packedSprite = Sprite(Child(pad, "Sprite"));
			return Reusable(pad, parent == null);
		}

		// A speed strip: the run is faster for a while.
		static GameObject SpeedUpPrefab(GameObject parent)
		{
			GameObject strip = Trigger(parent, SpeedUp, new Vector3(1.0f, 2.0f, 3.0f));
			strip.AddComponent<Trigger_SpeedChangeEvent>();
			return Reusable(strip, parent == null);
		}

		// A sign board that lights up and animates as the hero passes it.
		static GameObject SignBoardPrefab(GameObject parent)
		{
			GameObject board = Trigger(parent, SignBoard, new Vector3(1.0f, 3.0f, 3.0f));
			Trigger_EventSM2 sm2 = board.AddComponent<Trigger_EventSM2>();
			sm2.spriteAnimationObject = Sprite(Child(board, "Sprite")).transform;
			sm2.spriteAnimationObject.renderer.enabled = false;
			TriggerReused reused = board.AddComponent<TriggerReused>();
			reused.m_disableColliderList = new Transform[0];
			reused.m_enableColliderList = new[] { board.transform };
			reused.m_enableRendererList = new Transform[0];
			board.AddComponent<ObjectHelper>().m_triggerReused = reused;
			if (parent == null)
				Pooled(board, DespawnChecking.PoolObjectType.eObject);
			return board;
		}

		// A speed strip, a jump pad after it and a sign board between them.
		static GameObject JumpPadSetPrefab()
		{
			GameObject set = new GameObject(JumpPadSet);
			set.AddComponent<CombineHelper>();
			SpeedUpPrefab(set).transform.localPosition = Vector3.zero;
			SignBoardPrefab(set).transform.localPosition = new Vector3(4.0f, 0.0f, 2.0f);
			JumpPadPrefab(set).transform.localPosition = new Vector3(8.0f, 0.0f, 0.0f);
			return Pooled(set, DespawnChecking.PoolObjectType.eCombine);
		}

		// The flag hung on the pole.
		static GameObject FlagPrefab()
		{
			GameObject flag = new GameObject(Flag);
			flag.AddComponent<MeshRenderer>();
			return Pooled(flag, DespawnChecking.PoolObjectType.eObject);
		}

		static GameObject FxPrefab(string name)
		{
			GameObject fx = new GameObject(name);
			Sprite(fx);
			fx.AddComponent<FxHelper>().despawnDelayTime = 1.0f;
			return fx;
		}

		// ----- parts -----

		static SpawnPool Pool(GameObject pools, string name)
		{
			return pools.transform.Find(name).GetComponent<SpawnPool>();
		}

		// A trigger box standing on its origin.
		static GameObject Trigger(GameObject parent, string name, Vector3 size)
		{
			GameObject go = parent == null ? new GameObject(name) : Child(parent, name);
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = size;
			box.center = new Vector3(0.0f, size.y * 0.5f, 0.0f);
			return go;
		}

		static PackedSprite Sprite(GameObject go)
		{
			go.AddComponent<MeshRenderer>();
			return go.AddComponent<PackedSprite>();
		}

		// A trigger set's TriggerHelper switching its collider back on; in its own pool, its DespawnChecking.
		static GameObject Reusable(GameObject trigger, bool pooled)
		{
			TriggerReused reused = trigger.AddComponent<TriggerReused>();
			reused.m_disableColliderList = new Transform[0];
			reused.m_enableColliderList = new[] { trigger.transform };
			reused.m_enableRendererList = new Transform[0];
			trigger.AddComponent<TriggerHelper>().m_triggerReused = reused;
			return pooled ? Pooled(trigger, DespawnChecking.PoolObjectType.eTrigger) : trigger;
		}

		// What every pooled prefab carries: its DespawnChecking back to its pool once the hero is past it.
		static GameObject Pooled(GameObject go, DespawnChecking.PoolObjectType pool)
		{
			go.AddComponent<DespawnChecking>().m_poolObjectType = pool;
			if (pool == DespawnChecking.PoolObjectType.eObject && go.GetComponent<ObjectHelper>() == null)
			{
				TriggerReused reused = go.AddComponent<TriggerReused>();
				reused.m_disableColliderList = new Transform[0];
				reused.m_enableColliderList = new Transform[0];
				reused.m_enableRendererList = new[] { go.transform };
				go.AddComponent<ObjectHelper>().m_triggerReused = reused;
			}
			SceneFiller.Fill(go);
			return go;
		}
	}
}
