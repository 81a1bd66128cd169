// Stand-in for the Unity player: the Play scene, built as its scene file would hold it. SetupPlay (the spawn point
// and the two touch pads it hands the character: jump on the left, slide on the right) loads the stage additively and
// makes the character from the Characters bundle; the main camera with its focus, scrolling and helper; the play
// managers the scripts find (PlayManager, ActionController, ScoreManager with its energy balls, QBPoolManager,
// AnimationManager with an animation set per character); the spawn pools that QBPoolManager empties; and
// UIPlayManager with its screens: the HUD (life, score, distance, gold, combo, missions, star gauge, time attack,
// distance bar, item bar, gear tank and gauge), the start panel (Play_Start) with a starter per game mode, the
// operator panel, the pause menu, the loading panel and the result panel (Play_Result) with the story result (Step01:
// missions, Next; Step02: score, stars, rewards, Home / Again / Next) and the week-rank result, each with the closing
// fade that takes the game back to the Lobby. Then the still-empty serialized fields get blank placeholders.
using System;
using UnityEngine;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class PlayScene
	{
		// The missions a stage has at most (StageMapTable's mission lists), the hearts the life bar shows at most.
		const int MissionMax = 3;
		const int LifeMax = 5;

		/// <summary>Registers the Play scene and the bundles' prefabs that the play takes.</summary>
		public static void Register()
		{
			Engine.RegisterScene((int)GameState.SCENE_TYPE.Play, "Play", Build);
			Bundles.Register();
		}

		public static void Build()
		{
			Stages.Register();
			BuildCamera();
			BuildManagers();
			BuildPools();
			UIPlayManager manager = BuildPlayManager();
			BuildSetupPlay(manager);
			DialogScene.Build();
		}

		// ----- the scene's objects -----

		static void BuildCamera()
		{
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			CCameraFocus focus = camera.AddComponent<CCameraFocus>();
			focus.targets = new Transform[1];
			camera.AddComponent<CCameraScrolling>();
			camera.AddComponent<CCameraHelper>();
			SceneFiller.Fill(camera);
		}

		static void BuildManagers()
		{
			Scenes.Root<PlayManager>("PlayManager");
			Scenes.Root<ActionController>("ActionController");
			Scenes.Root<QBPoolManager>("QBPoolManager");

			// The energy balls the items fill, one per energy type, each full at its gauge.
			ScoreManager score = new GameObject("ScoreManager").AddComponent<ScoreManager>();
			score.energyBalls = new EnergyBall[(int)Asset_Common.EnergyType.eMax];
			for (int i = 0; i < score.energyBalls.Length; ++i)
			{
				score.energyBalls[i] = (EnergyBall)Activator.CreateInstance(typeof(EnergyBall), true);
				score.energyBalls[i].id = (Asset_Common.EnergyType)i;
				score.energyBalls[i].availableGauge = 100;
			}
			SceneFiller.Fill(score.gameObject);

			// An animation set per character of CharTable (Player_AnimationControl.m_playerIndex): each animation ID
			// plays the clip of its name.
			AnimationManager animations = new GameObject("AnimationManager").AddComponent<AnimationManager>();
			int ids = (int)AnimationManager.PlayerAnimationID.CASE_MAX;
			PlayerAnimationNameController names = new PlayerAnimationNameController();
			names.m_playerAnimationFileNameList = new string[ids];
			for (int id = 0; id < ids; ++id)
				names.m_playerAnimationFileNameList[id] = ((AnimationManager.PlayerAnimationID)id).ToString().Substring("CASE_".Length).ToLowerInvariant();
			int characters = Bundles.Characters().Count;
			names.m_playerList = new PlayerAnimationIndex[characters];
			for (int c = 0; c < characters; ++c)
			{
				names.m_playerList[c] = new PlayerAnimationIndex { m_aminNameIndexList = new int[ids] };
				for (int id = 0; id < ids; ++id)
					names.m_playerList[c].m_aminNameIndexList[id] = id;
			}
			animations.m_playerAnimationNameController = names;
		}

		// The pools QBPoolManager empties at the end of a play, under one root as PoolManager keeps them. The FX pool
		// holds the gears' effects: their jet and their charge, each an animated sprite.
		static void BuildPools()
		{
			GameObject root = new GameObject("PoolManager");
			foreach (string pool in new[] { "FX", "Trigger", "Zombie", "Npc", "Item", "Combine", "Object" })
				Child(root, pool).AddComponent<PathologicalGames.SpawnPool>();
			PathologicalGames.SpawnPool fx = root.transform.Find("FX").GetComponent<PathologicalGames.SpawnPool>();
			foreach (string effect in new[] { Bundles.GearJetFx, Bundles.GearChargeFx, GearMagnetFx })
				fx.prefabs[effect] = Asset(() => new GameObject(effect).AddComponent<PackedSprite>().transform);
			PetDeliveryPrefabs.Build(root);
			ZombieItemPrefabs.Build(root);

			// The play's data hub, whose gear part names the magnet effect a running gear spawns from the FX pool.
			DB_PlayScene db = new GameObject("DB_PlayScene").AddComponent<DB_PlayScene>();
			db.m_GearCommonDB.m_prefabMagnetFX = fx.prefabs[GearMagnetFx].gameObject;
			db.m_GearCommonDB.m_gearIconNameList = new[] { "UI_gear_default", "UI_gear_rocket", "UI_gear_glider", "UI_gear_propeller", "UI_gear_booster2" };
			TriggerPrefabs.Register(root, db);
			SceneFiller.Fill(db.gameObject);
		}

		const string GearMagnetFx = "Fx_GearMagnet";

		// SetupPlay: the character's spawn point (the stage's one replaces it) and the touch pads, which lie on the
		// left and right control panels of the play screen. Its PlayMakerFSM holds the global variables.
		static void BuildSetupPlay(UIPlayManager manager)
		{
			GameObject root = new GameObject("SetupPlay");
			SetupPlay setup = root.AddComponent<SetupPlay>();
			root.AddComponent<PlayMakerFSM>();
			setup.m_startSetupOuter = new StartSetupPlayer_Outer();
			setup.m_startSetupOuter.m_spawnPointPlayer = Child(root, "SpawnPoint_Player").transform;
			setup.m_startSetupOuter.m_touchPadJump = TouchPad(manager.uiControlLeft.gameObject, "TouchPad_Jump");
			setup.m_startSetupOuter.m_touchPadSlide = TouchPad(manager.uiControlRight.gameObject, "TouchPad_Slide");
			SceneFiller.Fill(root);
		}

		static Joystick TouchPad(GameObject panel, string name)
		{
			GameObject pad = Child(panel, name);
			pad.AddComponent<BoxCollider>();
			return pad.AddComponent<Joystick>();
		}

		// ----- UIPlayManager and its screens -----

		static UIPlayManager BuildPlayManager()
		{
			GameObject root = new GameObject("UIPlayManager");
			UIPlayManager manager = root.AddComponent<UIPlayManager>();
			GameObject uiCamera = Child(root, "Camera");
			uiCamera.AddComponent<Camera>();
			uiCamera.AddComponent<UICamera>();

			manager.uiControlLeft = Child(root, "Panel_ControlLeft").AddComponent<UIPanel>();
			manager.uiControlRight = Child(root, "Panel_ControlRight").AddComponent<UIPanel>();
			manager.m_goTutorialPosition = Child(root, "TutorialPosition").transform;
			manager.m_goTutorialPosition.gameObject.tag = "YE_TUTORIAL_ANCHOR_CENTER";	// where the stage's tutorials put their UI

			BuildHud(manager, root);
			BuildStart(manager, root);
			BuildOperator(manager, root);
			BuildPause(root);
			BuildLoading(manager, root);
			BuildResult(manager, root);
			BuildScreenPlay(manager, root);

			SceneFiller.Fill(root);
			return manager;
		}

		// The HUD shown during the run.
		static void BuildHud(UIPlayManager manager, GameObject root)
		{
			GameObject hud = Child(root, "Panel_HUD");
			hud.AddComponent<UIPanel>();

			// Life: a heart per two lives.
			GameObject life = Child(hud, "Life");
			manager.m_uiLife = new UIPlay_Life { m_goLife = life, m_uiLifeFGList = new UISprite[LifeMax], m_uiLifeBGList = new UISprite[LifeMax] };
			for (int i = 0; i < LifeMax; ++i)
			{
				manager.m_uiLife.m_uiLifeBGList[i] = Child(life, "Heart_BG" + i).AddComponent<UISprite>();
				manager.m_uiLife.m_uiLifeFGList[i] = Child(life, "Heart" + i).AddComponent<UISprite>();
			}

			// Score, distance, gold and combo, with the combo counts that fly up.
			GameObject scores = Child(hud, "Scores");
			UIPlay_Scores_Helper scoresHelper = scores.AddComponent<UIPlay_Scores_Helper>();
			scoresHelper.m_labelScoreValue = Label(scores, "Label_Score", "0");
			scoresHelper.m_labelDistanceValue = Label(scores, "Label_Distance", "0");
			scoresHelper.m_labelGoldCount = Label(scores, "Label_Gold", "0");
			scoresHelper.m_labelComboCannonCount = Label(scores, "Label_ComboCannon", "0");
			GameObject combo = Child(scores, "ComboAddCount");
			UIPlay_Combo_AddCount_Control comboControl = combo.AddComponent<UIPlay_Combo_AddCount_Control>();
			comboControl.m_prefab = ComboAddCountPrefab();
			comboControl.m_labelTotalComboCount = Label(combo, "Label_TotalCombo", "0");
			comboControl.m_tsTotalComboCount = comboControl.m_labelTotalComboCount.gameObject.AddComponent<TweenScale>();
			scoresHelper.m_comboAddCountControl = comboControl;
			manager.m_uiScores = new UIPlay_Scores { m_scoresHelper = scoresHelper };

			// Head-up combo over the character.
			GameObject headUp = Child(hud, "HeadUp_Combo");
			UIPlay_HeadUp_Combo_Control headUpCombo = headUp.AddComponent<UIPlay_HeadUp_Combo_Control>();
			headUpCombo.m_labelComboCount = Label(headUp, "Label_ComboCount", "");
			headUpCombo.m_tweenAlpha = headUp.AddComponent<TweenAlpha>();
			headUpCombo.m_tweenAlpha.enabled = false;
			manager.m_uiHeadUp = new UIPlay_HeadUp { m_headupComboControl = headUpCombo };

			// Missions, a line each under the first free place.
			manager.m_uiMission = new UIPlay_Mission { m_missionNotifyController = MissionNotify(hud) };

			// Star gauge: the score's bar and a mark per star.
			GameObject stars = Child(hud, "StarGauge");
			UIPlay_StarGauge_Controller starGauge = stars.AddComponent<UIPlay_StarGauge_Controller>();
			starGauge.m_sliderStarGauge = Slider(stars, "Slider_Star", null);
			starGauge.m_sectionStarMarks = new UIPlay_StarGauge_Star_Helper[3];
			for (int i = 0; i < 3; ++i)
			{
				GameObject mark = Child(Child(stars, "StarPos" + (i + 1)), "Star");
				UIPlay_StarGauge_Star_Helper star = mark.AddComponent<UIPlay_StarGauge_Star_Helper>();
				star.m_starFXs = new[] { Child(mark, "StarFX").AddComponent<UISprite>() };
				star.m_tsStarFX = mark.AddComponent<TweenScale>();
				star.m_tsStarFX.enabled = false;
				starGauge.m_sectionStarMarks[i] = star;
			}
			manager.m_uiStarScoreGauge = new UIPlay_StarScore { m_starGaugeControl = starGauge };
			ActiveInMode(stars, Asset_Common.UsingGameMode.eStory);

			// Score steps of the rank mode: every 100,000 points pay gold.
			GameObject step = Child(hud, "ScoreStepGauge");
			UIPlay_ScoreStepGauge_Control stepGauge = step.AddComponent<UIPlay_ScoreStepGauge_Control>();
			stepGauge.m_helper = step.AddComponent<UIPlay_ScoreStepGauge_Helper>();
			stepGauge.m_helper.m_gaugeColorTable = new[] { new Color(1.0f, 0.9f, 0.2f, 1.0f), new Color(0.3f, 0.9f, 0.3f, 1.0f), new Color(0.3f, 0.8f, 1.0f, 1.0f), new Color(1.0f, 0.4f, 0.8f, 1.0f) };
			stepGauge.m_sliderGauge = Slider(step, "Slider_Step", null);
			stepGauge.m_spriteBG = Child(step, "Sprite_BG").AddComponent<UISprite>();
			stepGauge.m_spriteFG = stepGauge.m_sliderGauge.foreground.GetComponent<UISprite>();
			stepGauge.m_labelBaseScore = Label(step, "Label_BaseScore", "");
			stepGauge.m_labelGetGoldCount = Label(step, "Label_GetGold", "");
			manager.m_uiScoreStepGaugeControl = stepGauge;
			ActiveInMode(step, Asset_Common.UsingGameMode.eCommonRank);

			// Item bar: the time left of each item in use.
			GameObject items = Child(hud, "ItemBar");
			manager.m_uiItemBar = new UIPlay_ItemBar
			{
				m_doubleScoreGauge = ItemGauge(items, "DoubleScore"),
				m_magnetGauge = ItemGauge(items, "Magnet"),
				m_shieldGauge = ItemGauge(items, "Shield"),
				m_jetpackGauge = ItemGauge(items, "Jetpack"),
			};
			TriggerPrefabs.HeadUp(hud);

			// Alarm (item taken, jetpack pack full), its own panel.
			GameObject alarm = Panel(root, "Panel_Alarm", PanelManager.PanelType.Play_Alarm, false);
			UIPlay_Alarm_Helper alarmHelper = alarm.AddComponent<UIPlay_Alarm_Helper>();
			alarmHelper.m_labelAlarm = Label(alarm, "Label_Alarm", "");
			alarmHelper.m_tweenScaleAlarm = alarm.AddComponent<TweenScale>();
			alarmHelper.m_tweenScaleAlarm.enabled = false;
			alarmHelper.m_AudioList = new[] { "Alarm_Double", "Alarm_Magnet", "Alarm_Shield", "Alarm_Zetpack" };
			alarmHelper.m_StopAlarmDelayTime = 1.5f;
			manager.m_AlarmHelper = alarmHelper;

			// Gear: the energy tank with its packs, and the gauge over the character's head while the gear runs.
			GameObject tank = Child(hud, "GearEnergyTank");
			UIPlay_Gear_EnergyTank_Controller tankControl = tank.AddComponent<UIPlay_Gear_EnergyTank_Controller>();
			tankControl.m_panelEnergyTank = tank.AddComponent<UIPanel>();
			tankControl.m_energyTankGaugeBlue = Slider(tank, "Slider_Blue", null);
			tankControl.m_energyTankGaugeRed = Slider(tank, "Slider_Red", null);
			const int packs = 4;
			tankControl.m_goEnergyPackBlueMarkList = new GameObject[packs];
			tankControl.m_goEnergyPackRedMarkList = new GameObject[packs];
			tankControl.m_goChargePackCapacityList = new Transform[packs];
			for (int i = 0; i < packs; ++i)
			{
				tankControl.m_goEnergyPackBlueMarkList[i] = Child(tank, "PackBlue" + i);
				tankControl.m_goEnergyPackRedMarkList[i] = Child(tank, "PackRed" + i);
				tankControl.m_goChargePackCapacityList[i] = Child(Child(tank, "PackSlot" + i), "PackFull").transform;
			}
			tankControl.m_labelTankPercent = Label(tank, "Label_TankPercent", "0%");
			tankControl.m_energyTankGauge = new Gear_EnergyTank_Gauge();
			tankControl.m_fullChargeFxPrefab = FullChargeFxPrefab();
			GameObject gauge = Child(hud, "GearGaugeOnHead");
			UIPlay_Gear_GaugeOnHead_Controller gaugeControl = gauge.AddComponent<UIPlay_Gear_GaugeOnHead_Controller>();
			gaugeControl.m_tweenAlpha = gauge.AddComponent<TweenAlpha>();
			gaugeControl.m_tweenAlpha.enabled = false;
			gaugeControl.m_tweenAlpha.alpha = 0.0f;
			gaugeControl.m_uiGaugeBlue = Slider(gauge, "Slider_Blue", null);
			gaugeControl.m_uiGaugeRed = Slider(gauge, "Slider_Red", null);
			manager.m_uiGearEnergy = new UIPlay_GearEnergy { m_gearEnergyTankControl = tankControl, m_gearEnergyGaugeControl = gaugeControl };

			// Life back: what a fallen character shows to get up.
			GameObject lifeBack = Child(hud, "LifeBack");
			UIPanel lifeBackPanel = lifeBack.AddComponent<UIPanel>();
			lifeBackPanel.alpha = 0.0f;
			manager.m_uiLifeBackIndicator = new UIPlay_Indicator { m_panelArray = new[] { lifeBackPanel } };

			// Delivery: its scores and the area titles.
			GameObject delivery = Panel(hud, "Delivery", PanelManager.PanelType.Play_DeliveryScroe, false);
			UIPlay_Delivery_Display_Control deliveryDisplay = delivery.AddComponent<UIPlay_Delivery_Display_Control>();
			deliveryDisplay.m_labelPerfect = CommonLabel(delivery, "Label_Perfect");
			deliveryDisplay.m_labelScore = CommonLabel(delivery, "Label_Score");
			deliveryDisplay.m_labelBonus = CommonLabel(delivery, "Label_Bonus");
			GameObject area = Panel(hud, "DeliveryArea", PanelManager.PanelType.Play_DeliveryArea, false);
			UIPlay_Delivery_AreaTitle_Control areaTitle = area.AddComponent<UIPlay_Delivery_AreaTitle_Control>();
			areaTitle.m_panelTitle = Child(area, "Panel_Title").AddComponent<UIPanel>();
			areaTitle.m_panelComment = Child(area, "Panel_Comment").AddComponent<UIPanel>();
			areaTitle.m_panelTitle.alpha = areaTitle.m_panelComment.alpha = 0.0f;
			areaTitle.m_labelAreaTitle = Label(areaTitle.m_panelTitle.gameObject, "Label_AreaTitle", "");
			areaTitle.m_labelAreaComment = Label(areaTitle.m_panelComment.gameObject, "Label_AreaComment", "");
			manager.m_uiDelivery = new UIPlay_Delivery { m_deliveryDisplayControl = deliveryDisplay, m_deliveryAreaTitleControl = areaTitle };

			// The talk at the destination, the gold of the end point and the friend saved.
			GameObject talk = Child(hud, "DestinationTalk");
			manager.m_uiDestinationTalk = new UIPlay_DestinationTalk { m_audioSource = talk.AddComponent<AudioSource>(), m_uiTalkLabel = Label(talk, "Label_Talk", "") };
			GameObject rewardDest = Child(hud, "RewardDestination");
			UIPlay_Reward_Destination reward = rewardDest.AddComponent<UIPlay_Reward_Destination>();
			reward.m_panel = Child(rewardDest, "Panel").AddComponent<UIPanel>();
			reward.m_panelGold = Child(rewardDest, "Panel_Gold").AddComponent<UIPanel>();
			manager.m_uiRewardDestGold = reward;
			GameObject friend = Child(hud, "SavingFriend");
			UIPlay_Display_SavingFriend_Control saving = friend.AddComponent<UIPlay_Display_SavingFriend_Control>();
			saving.m_TweenScale = friend.AddComponent<TweenScale>();
			saving.m_TweenScale.enabled = false;
			saving.m_labelBonusGoldValue = Label(friend, "Label_BonusGold", "");
			manager.m_SavingFriendControl = saving;

			// The pause button, which pauses the game through the pause menu.
			Button(hud, "Button_Pause", null, "ButtonMessage_PauseGame");
		}

		// A mission line per mission: its mark, its count and the gold its completion pays.
		static UIPlay_Mission_Notify_Controller MissionNotify(GameObject hud)
		{
			GameObject missions = Child(hud, "MissionNotify");
			UIPlay_Mission_Notify_Controller control = missions.AddComponent<UIPlay_Mission_Notify_Controller>();
			control.setPosList = new Transform[MissionMax];
			for (int i = 0; i < MissionMax; ++i)
				control.setPosList[i] = Child(missions, "Pos_" + (i + 1) + "Missions").transform;
			control.missionNotify = Child(missions, "Missions").transform;
			control.goMissionArray = new GameObject[MissionMax];
			control.missionNotifyArray = new UIPlay_Mission_Notify_Helper[MissionMax];
			for (int i = 0; i < MissionMax; ++i)
			{
				GameObject line = Child(control.missionNotify.gameObject, "Mission" + (i + 1));
				UIPlay_Mission_Notify_Helper helper = line.AddComponent<UIPlay_Mission_Notify_Helper>();
				TweenPosition slide = line.AddComponent<TweenPosition>();
				slide.enabled = false;
				slide.eventReceiver = line;
				slide.callWhenFinished = "CallWhenFinishedTweenPosition";
				helper.m_labelMissionSimpleDesc = Label(line, "Label_Mission", "");
				helper.m_spriteMissionTypeMark = Child(line, "Sprite_Mark").AddComponent<UISprite>();
				helper.m_goCompleteMark = Child(line, "CompleteMark");
				helper.m_goBonusGold = Child(line, "BonusGold");
				helper.m_labelBonusGold = Label(helper.m_goBonusGold, "Label_BonusGold", "");
				helper.missionLabelColor = line.AddComponent<UIPlay_Mission_Notify_Common>();
				control.goMissionArray[i] = line;
				control.missionNotifyArray[i] = helper;
			}
			return control;
		}

		// The start panel: the stage's name, missions and rewards, and the start button of the game mode's starter.
		static void BuildStart(UIPlayManager manager, GameObject root)
		{
			GameObject panel = Panel(root, "Panel_Start", PanelManager.PanelType.Play_Start, true);
			UIPlay_Start_Control start = panel.AddComponent<UIPlay_Start_Control>();
			start.m_background = Child(panel, "Sprite_Background").AddComponent<UISprite>();
			start.m_labelLoading = Label(panel, "Label_Loading", "Loading...");
			start.m_posYForLabelLoading = new float[] { -100.0f, -100.0f, -100.0f };

			// The time attack and distance bars are the HUD's, which the starters start.
			GameObject hud = root.transform.Find("Panel_HUD").gameObject;
			GameObject timeAttack = Child(hud, "TimeAttack");
			UIPlay_Indicator_TimeAttack_Control timeControl = timeAttack.AddComponent<UIPlay_Indicator_TimeAttack_Control>();
			timeControl.m_panel = timeAttack.AddComponent<UIPanel>();
			timeControl.m_timeBar = Slider(timeAttack, "Slider_Time", timeAttack);
			timeControl.m_markIndicator = Child(timeAttack, "Mark_Indicator").transform;
			timeControl.m_markTimesUp = Child(timeAttack, "Mark_TimesUp").transform;
			timeControl.m_labelTimeCount = Label(timeAttack, "Label_TimeCount", "");
			timeControl.m_labelTimeTotalCount = Label(timeAttack, "Label_TimeTotal", "");
			timeControl.m_goResultTimeAttack = Child(timeAttack, "ResultTimeAttack");
			timeControl.m_labelResultTimeAttack = Label(timeControl.m_goResultTimeAttack, "Label_Result", "");
			GameObject distance = Child(hud, "Distance");
			UIPlay_Indicator_Distance_Control distanceControl = distance.AddComponent<UIPlay_Indicator_Distance_Control>();
			distanceControl.m_panel = distance.AddComponent<UIPanel>();
			distanceControl.m_distanceBar = Slider(distance, "Slider_Distance", null);
			distanceControl.m_markIndicator = Child(distance, "Mark_Indicator").transform;
			distanceControl.m_markDestinationFlag = Child(distance, "Mark_Destination").transform;
			distanceControl.m_labelDistance = Label(distance, "Label_Distance", "");
			distanceControl.m_labelTotalDistance = Label(distance, "Label_TotalDistance", "");
			distanceControl.m_markDZpoint = Child(distance, "MarkDZ").transform;
			distanceControl.m_markDZprefab = MarkPrefab("Mark_DZ");
			start.m_indicatorTimeAttackControl = timeControl;
			start.m_indicatorDistanceControl = distanceControl;

			// Story mode: the stage's name, the mission lines placed by their count, the rewards and the start button.
			GameObject stage = Child(panel, "StageMode");
			UIPlay_Start_StageMode stageMode = stage.AddComponent<UIPlay_Start_StageMode>();
			stageMode.m_labelStageName = Label(stage, "Label_StageName", "");
			stageMode.m_missionGroup = Child(stage, "MissionGroup").transform;
			stageMode.m_noticeGroup = Child(stage, "NoticeGroup").transform;
			stageMode.m_noticeRewardLabels = new UILabel[3];
			for (int i = 0; i < 3; ++i)
				stageMode.m_noticeRewardLabels[i] = Label(stageMode.m_noticeGroup.gameObject, "Label_Reward" + (i + 1), "");
			stageMode.m_positionArray = new UIPlay_Start_Position[MissionMax];
			stageMode.m_missionArray = new GameObject[MissionMax];
			stageMode.m_uiContentsArray = new UIPlay_Start_Contents[MissionMax];
			for (int i = 0; i < MissionMax; ++i)
			{
				GameObject pos = Child(stage, "Pos_" + (i + 1) + "Missions");
				stageMode.m_positionArray[i] = new UIPlay_Start_Position { m_missionPos = Child(pos, "MissionPos").transform, m_noticePos = Child(pos, "NoticePos").transform };
				GameObject mission = Child(stageMode.m_missionGroup.gameObject, "Mission" + (i + 1));
				stageMode.m_missionArray[i] = mission;
				stageMode.m_uiContentsArray[i] = new UIPlay_Start_Contents
				{
					m_labelMissionCount = Label(mission, "Label_Count", ""),
					m_labelMissionDesc = Label(mission, "Label_Desc", ""),
					m_spriteMissionMark = Child(mission, "Sprite_Mark").AddComponent<UISprite>(),
					m_spriteMissionColor = Child(mission, "Sprite_Color").AddComponent<UISprite>(),
				};
			}
			stageMode.m_missionNotifyControl = manager.m_uiMission.m_missionNotifyController;
			stageMode.m_indicatorTimeAttackControl = timeControl;
			stageMode.m_indicatorDistanceControl = distanceControl;
			stageMode.m_goButtonStart = StartButton(stage);
			stageMode.m_screenCollider = ScreenCollider(stage);
			start.m_stageModeStarter = stageMode;

			// Week-rank mode: the best score, the description and the start button.
			GameObject week = Child(panel, "WeekRankMode");
			UIPlay_Start_WeekRankMode weekMode = week.AddComponent<UIPlay_Start_WeekRankMode>();
			weekMode.m_labelBestScore = Label(week, "Label_BestScore", "");
			weekMode.m_labelDesc = Label(week, "Label_Desc", "");
			weekMode.m_goButtonStart = StartButton(week);
			weekMode.m_screenCollider = ScreenCollider(week);
			start.m_weekRankModeStarter = weekMode;

			// Mission-rank mode: the start button.
			GameObject missionRank = Child(panel, "MissionRankMode");
			UIPlay_Start_MissionRankMode missionMode = missionRank.AddComponent<UIPlay_Start_MissionRankMode>();
			missionMode.m_goButtonStart = StartButton(missionRank);
			missionMode.m_screenCollider = ScreenCollider(missionRank);
			start.m_missionRankModeStarter = missionMode;

			manager.m_uiStartControl = start;

			// The field-tutorial checkbox of a tutorial stage played before.
			GameObject checkPanel = Panel(root, "Panel_CheckboxTutorial", PanelManager.PanelType.Play_CheckboxTutorial, true);
			UIPlay_Tutorial_Checkbox check = checkPanel.AddComponent<UIPlay_Tutorial_Checkbox>();
			GameObject box = Child(checkPanel, "Checkbox_Tutorial");
			box.AddComponent<BoxCollider>();
			check.m_uiCheckbox = box.AddComponent<UICheckbox>();
			check.m_uiCheckbox.checkSprite = Child(box, "Sprite_Check").AddComponent<UISprite>();
			check.m_uiCheckbox.eventReceiver = checkPanel;
			check.m_uiCheckbox.functionName = "OnActivate";
			manager.m_uiTutorialCheckbox = check;
		}

		// A starter's start button: shown a moment after the start panel, it sends OnHide to its starter (Setup makes
		// the starter its target).
		static GameObject StartButton(GameObject starter)
		{
			GameObject button = Button(starter, "Button_Start", starter, "OnHide");
			button.SetActive(false);
			return button;
		}

		// The collider over the whole screen that keeps taps off the play until the run starts.
		static GameObject ScreenCollider(GameObject starter)
		{
			GameObject screen = Child(starter, "ScreenCollider");
			screen.AddComponent<BoxCollider>();
			return screen;
		}

		// The operator: a talk balloon pointing at what it explains, closed by its Next button. The control wakes with
		// the scene (it listens to Next from then on); its panel (Play_Operator) opens when it shows.
		static void BuildOperator(UIPlayManager manager, GameObject root)
		{
			GameObject operatorObject = Child(root, "Operator");
			UIPlay_Operator_Control control = operatorObject.AddComponent<UIPlay_Operator_Control>();
			GameObject panel = Panel(operatorObject, "Panel_Operator", PanelManager.PanelType.Play_Operator, false);
			control.m_indicator = Child(panel, "Indicator").transform;
			control.m_labelComment = Label(panel, "Label_Comment", "");
			control.m_buttonNext = Button(panel, "Button_Next", null, null);
			int types = (int)UIPlay_Operator_Control.OperatorIndicateType.eMax;
			control.m_operatorIndicateArray = new OperatorIndicate[types];
			for (int i = 0; i < types; ++i)
			{
				GameObject indicate = Child(panel, ((UIPlay_Operator_Control.OperatorIndicateType)i).ToString());
				indicate.SetActive(false);
				control.m_operatorIndicateArray[i] = new OperatorIndicate
				{
					m_goRoot = indicate,
					m_posIndicator = Child(indicate, "PosIndicator").transform,
					m_target = manager.m_uiTutorialCheckbox.transform,
				};
			}
			manager.m_uiOperatorControl = control;
		}

		// The pause menu: the stage's name, and per game mode its resume and quit buttons.
		static void BuildPause(GameObject root)
		{
			GameObject menu = Child(root, "PauseMenu");
			UIPlay_PauseMenu_Controller pause = menu.AddComponent<UIPlay_PauseMenu_Controller>();
			root.transform.Find("Panel_HUD/Button_Pause").GetComponent<UIButtonMessage>().target = menu;
			GameObject panel = Child(menu, "Panel_PauseMenu");
			pause.m_panel = panel.AddComponent<UIPanel>();
			pause.m_panel.alpha = 0.0f;
			pause.m_TextStage = Label(panel, "Label_Stage", "");
			pause.m_goModeStage = Child(panel, "ModeStage");
			pause.m_goModeRank = Child(panel, "ModeRank");
			foreach (GameObject mode in new[] { pause.m_goModeStage, pause.m_goModeRank })
			{
				Button(mode, "Button_Resume", menu, "ButtonMessage_ResumeGame");
				Button(mode, "Button_Quit", menu, "ButtonMessage_StopGame");
			}
		}

		// The loading shown on the way back to the Lobby.
		static void BuildLoading(UIPlayManager manager, GameObject root)
		{
			GameObject panel = Panel(root, "Panel_Loading", PanelManager.PanelType.Play_Loading, false);
			UIPlay_Loading_Control loading = panel.AddComponent<UIPlay_Loading_Control>();
			loading.m_posLoadingArray = new Vector3[0];
			loading.m_scaleLoadingArray = new Vector3[0];
			loading.m_LoadingArray = new string[0];
			loading.m_uiLoadingTrn = Child(panel, "Loading").transform;
			loading.m_uiLoadingTex = Child(panel, "Texture_Loading").AddComponent<UITexture>();
			loading.m_labelTip = Label(panel, "Label_Tip", "");
			manager.m_uiPlayLoadingControl = loading;
			manager.m_LoadingSlider = Slider(panel, "Slider_Loading", null);
		}

		// The screen play (the ending's cut scene panels).
		static void BuildScreenPlay(UIPlayManager manager, GameObject root)
		{
			manager.m_goScreenPlay = Child(root, "ScreenPlay");
			manager.m_panelScreenPlayList = new[] { Child(manager.m_goScreenPlay, "Panel_ScreenPlay").AddComponent<UIPanel>() };
			Panel(root, "Panel_Fade", PanelManager.PanelType.Play_Fade, true);
		}

		// ----- the result -----

		static void BuildResult(UIPlayManager manager, GameObject root)
		{
			// The result control hides itself and its modes when the scene wakes; Show brings back the game mode's one
			// and opens the panel (Play_Result) that they lie on.
			GameObject resultRoot = Child(root, "Result");
			UIPlay_Result_Control result = resultRoot.AddComponent<UIPlay_Result_Control>();
			GameObject panel = Panel(resultRoot, "Panel_Result", PanelManager.PanelType.Play_Result, false);
			result.m_modeStage = BuildResultStage(panel);
			result.m_modeWeekRank = BuildResultWeekRank(panel);
			manager.m_ResultControl = result;
		}

		// The result's score labels: the stage, the total (clear and fail) and the bonuses.
		static UIPlay_Result_Score_Control ScoreControl(GameObject parent)
		{
			return new UIPlay_Result_Score_Control
			{
				m_labelStageName = Label(parent, "Label_StageName", ""),
				m_labelClearTotalScore = Label(parent, "Label_ClearTotalScore", ""),
				m_labelFailTotalScore = Label(parent, "Label_FailTotalScore", ""),
				m_labelBonusCombo = Label(parent, "Label_BonusCombo", ""),
				m_labelBonusLife = Label(parent, "Label_BonusLife", ""),
				m_labelBonusPerfect = Label(parent, "Label_BonusPerfect", ""),
				m_labelBonusLevel = Label(parent, "Label_BonusLevel", ""),
			};
		}

		// The closing fade: it runs when shown and, at its end, calls back the button that asked for the Lobby.
		static GameObject ClosingTime(GameObject parent, out TweenAlpha fade)
		{
			GameObject closing = Child(parent, "ClosingTime");
			fade = closing.AddComponent<TweenAlpha>();
			fade.from = 0.0f;
			fade.to = 1.0f;
			fade.duration = 0.3f;
			closing.AddComponent<UIPanel>().alpha = 0.0f;
			return closing;
		}

		// Story result: Step01 shows the missions and Next; Step02 the score, stars, rewards, exp and gold, and the
		// Home / Again / Next buttons, each a UIPlay_Result_ButtonOK_Helper sending its message to itself.
		static UIPlay_Result_ModeStage_Control BuildResultStage(GameObject parent)
		{
			GameObject mode = Child(parent, "ModeStage");
			UIPlay_Result_ModeStage_Control stage = mode.AddComponent<UIPlay_Result_ModeStage_Control>();
			stage.m_scoreControl = ScoreControl(Child(mode, "Score"));
			stage.m_goClosingTime = ClosingTime(mode, out TweenAlpha closing);

			// Step01: the mission results, per mission count a group of result lines.
			GameObject step01Object = Child(mode, "Step01");
			UIPlay_Result_Step01_Control step01 = step01Object.AddComponent<UIPlay_Result_Step01_Control>();
			step01.m_missionCharMarks = new[] { Child(step01Object, "CharMark_Fail"), Child(step01Object, "CharMark_Clear") };
			step01.m_missionResultMarks = new[] { Child(step01Object, "ResultMark_Fail"), Child(step01Object, "ResultMark_Clear") };
			Label(step01.m_missionResultMarks[0], "Label_Fail", "Mission Fail");
			Label(step01.m_missionResultMarks[1], "Label_Clear", "Mission Clear");
			step01.m_missionResultMarks[0].AddComponent<UIPlay_Result_Step01_Mission_Fail_Helper>().m_labelFailDesc = Label(step01.m_missionResultMarks[0], "Label_FailDesc", "");
			step01.m_missionLabels = new UIPlay_Result_MissionLabel[MissionMax];
			GameObject missionLabels = Child(step01Object, "MissionLabel");
			for (int count = 1; count <= MissionMax; ++count)
			{
				GameObject group = Child(missionLabels, count + "Missions");
				UIPlay_Result_MissionLabel label = new UIPlay_Result_MissionLabel { m_goMissionLabel = group, m_missionResultHelpers = new UIPlay_Mission_Result_Helper[count] };
				for (int i = 0; i < count; ++i)
				{
					GameObject line = Child(group, "Mission" + (i + 1));
					UIPlay_Mission_Result_Helper helper = line.AddComponent<UIPlay_Mission_Result_Helper>();
					helper.m_labelMissionCount = Label(line, "Label_Mission", "");
					helper.m_labelResultText = Label(line, "Label_Result", "");
					helper.m_spriteMissionTypeMark = Child(line, "Sprite_Mark").AddComponent<UISprite>();
					helper.m_spriteMissionBg = Child(line, "Sprite_BG").AddComponent<UISprite>();
					helper.m_imgMissionColor = Child(line, "Sprite_Color").AddComponent<UISprite>();
					helper.m_imgMissionResultFailed = Child(line, "Failed");
					helper.m_MissionResultEffect = Child(line, "Effect");
					label.m_missionResultHelpers[i] = helper;
				}
				step01.m_missionLabels[count - 1] = label;
			}
			UIPlay_Result_Mission_TweenController tweens = missionLabels.AddComponent<UIPlay_Result_Mission_TweenController>();
			tweens.m_resultStep01Control = step01;
			tweens.m_goTweenPositions = new GameObject[0];
			tweens.m_goTweenScales = new GameObject[0];
			step01.m_uiCharIconTex = Child(step01Object, "Texture_CharIcon").AddComponent<UITexture>();
			step01.m_BackWood = Child(step01Object, "BackWood");
			step01.m_MissionClearSound = "Result_MissionClear";
			step01.m_MissionFailSound = "Result_MissionFail";
			step01Object.AddComponent<AudioSource>();
			step01Object.SetActive(false);
			stage.m_goStep01 = step01Object;

			// Step02: out go the mission lines, in come the stars, the rank, the rewards and the buttons.
			GameObject step02Object = Child(mode, "Step02");
			UIPlay_Result_Step02_Control step02 = step02Object.AddComponent<UIPlay_Result_Step02_Control>();
			step02.m_taCharIcon = step01.m_uiCharIconTex.gameObject.AddComponent<TweenPosition>();
			step02.m_taCharIcon.enabled = false;
			step02.m_taZombieIcon = Child(step01Object, "ZombieIcon").AddComponent<TweenPosition>();
			step02.m_taZombieIcon.enabled = false;
			step02.m_goOut_Line = Child(step01Object, "Line");
			step02.m_goOut_MissionResultMark = Child(step01Object, "MissionResultMark");
			step02.m_goOut_MissionLabel = missionLabels;
			step02.m_goIn_StarMarkBG = Child(step02Object, "StarMarkBG");
			step02.m_goIn_Line = Child(step02Object, "Line");
			step02.m_goIn_Reward = Child(step02Object, "Reward");
			step02.m_goIn_Parts = Child(step02Object, "Parts");
			step02.m_goIn_Facebook = Child(step02Object, "Facebook");
			step02.m_goIn_Rank = Child(step02Object, "Rank");
			step02.m_goIn_RewardCrystal3Star = Child(step02Object, "RewardCrystal3Star");
			step02.m_labelRewardCrystal3Star = Label(step02.m_goIn_RewardCrystal3Star, "Label_Crystal", "");

			// The score, failed (0) or cleared (1); a clear shows its stars, then the buttons.
			GameObject scoreFail = Child(step02Object, "Score_Fail");
			Label(scoreFail, "Label_Fail", "Fail");
			stage.m_scoreControl.m_labelFailTotalScore.transform.parent = scoreFail.transform;
			GameObject scoreClear = Child(step02Object, "Score_Clear");
			stage.m_scoreControl.m_labelClearTotalScore.transform.parent = scoreClear.transform;
			GameObject starsObject = Child(scoreClear, "Stars");
			UIPlay_Result_Star_Control stars = starsObject.AddComponent<UIPlay_Result_Star_Control>();
			stars.m_resultStep02 = step02;
			stars.m_goStarResultMarks = new[] { Child(starsObject, "Star1"), Child(starsObject, "Star2"), Child(starsObject, "Star3") };
			TweenScale scoreIn = scoreClear.AddComponent<TweenScale>();
			scoreIn.from = Vector3.one * 2.0f;
			scoreIn.to = Vector3.one;
			scoreIn.duration = 0.2f;
			scoreIn.eventReceiver = starsObject;
			scoreIn.callWhenFinished = "ActiveSelf";
			step02.m_goScore = new[] { scoreFail, scoreClear };

			// Rewards by result (0 fail, 1 first clear, 2 clear again): the gold and exp sit at the result's place.
			step02.m_goRewards = new GameObject[3];
			step02.m_posGoldArray = new Transform[3];
			step02.m_posUserExpArray = new Transform[3];
			string[] kinds = { "Fail", "FirstClear", "Clear" };
			for (int i = 0; i < 3; ++i)
			{
				step02.m_goRewards[i] = Child(step02.m_goIn_Reward, "Reward_" + kinds[i]);
				step02.m_posGoldArray[i] = Child(step02.m_goIn_Reward, "PosGold_" + kinds[i]).transform;
				step02.m_posUserExpArray[i] = Child(step02.m_goIn_Reward, "PosExp_" + kinds[i]).transform;
			}
			step02.m_earningCoinBounsByResult = new[] { 1, 1, 1 };
			step02.m_gold = Child(step02.m_goIn_Reward, "Gold").transform;
			step02.m_labelGoldCount = Label(step02.m_gold.gameObject, "Label_Gold", "");
			step02.m_userExp = Child(step02.m_goIn_Reward, "Exp").transform;
			step02.m_labelUserExp = Label(step02.m_userExp.gameObject, "Label_Exp", "");
			step02.m_ExpEvent = Child(step02.m_goIn_Reward, "Sprite_ExpEvent").AddComponent<UISprite>();
			step02.m_goldEvent = Child(step02.m_goIn_Reward, "GoldEvent");
			step02.m_labelPartsCount = new[] { Label(step02.m_goIn_Parts, "Label_LowParts", ""), Label(step02.m_goIn_Parts, "Label_HighParts", ""), Label(step02.m_goIn_Parts, "Label_BestParts", "") };
			step02.m_PartsEvent = Child(step02.m_goIn_Parts, "PartsEvent");
			step02.m_resultRankControl = RankGrid(step02.m_goIn_Rank);
			step02.m_ResultList = new Result[0];

			// Buttons: with one button line (0) Home, Again and Next; with two (1) Home and Again.
			step02.m_goIn_ButtonHome = new GameObject[2];
			step02.m_goIn_ButtonAgain = new GameObject[2];
			for (int i = 0; i < 2; ++i)
			{
				step02.m_goIn_ButtonHome[i] = ResultButton(step02Object, "Home" + (i + 1), "Button_Home", "ButtonMessage_Home", step01, step02, closing);
				step02.m_goIn_ButtonAgain[i] = ResultButton(step02Object, "Again" + (i + 1), "Button_Again", "ButtonMessage_Again", step01, step02, closing);
			}
			step02.m_goIn_ButtonNext = ResultButton(step02Object, "Next", "Button_Next", "ButtonMessage_Next", step01, step02, closing);
			step02Object.SetActive(false);
			stage.m_goStep02 = step02Object;

			// Step01's Next opens Step02.
			step01.m_goButtonNext = Child(step01Object, "Button_Next");
			step01.m_goButtonNext.AddComponent<BoxCollider>();
			Label(step01.m_goButtonNext, "Label", "Next");
			UIPlay_Result_ButtonOK_Helper next = step01.m_goButtonNext.AddComponent<UIPlay_Result_ButtonOK_Helper>();
			next.m_resultStep01 = step01;
			next.m_resultStep02 = step02;
			next.m_taClosingTime = closing;
			UIButtonMessage nextMessage = step01.m_goButtonNext.AddComponent<UIButtonMessage>();
			nextMessage.target = step01.m_goButtonNext;
			nextMessage.functionName = "ButtonMessage_OpenStep02";
			return stage;
		}

		// A result button in its place (m_goIn_*): the button itself carries the helper its message goes to.
		static GameObject ResultButton(GameObject parent, string place, string name, string message, UIPlay_Result_Step01_Control step01, UIPlay_Result_Step02_Control step02, TweenAlpha closing)
		{
			GameObject root = Child(parent, place);
			GameObject button = Button(root, name, null, message);
			button.GetComponent<UIButtonMessage>().target = button;
			UIPlay_Result_ButtonOK_Helper helper = button.AddComponent<UIPlay_Result_ButtonOK_Helper>();
			helper.m_resultStep01 = step01;
			helper.m_resultStep02 = step02;
			helper.m_taClosingTime = closing;
			return root;
		}

		// The stage's ranking on the result: a slot per ranker (the user, friends or, for a guest, the characters at
		// the star scores) in a grid under a draggable panel, and the slot that invites friends.
		static UIPlay_Result_Rank_Grid RankGrid(GameObject parent)
		{
			GameObject drag = Child(parent, "DragPanel_Rank");
			drag.AddComponent<UIPanel>();
			GameObject gridObject = Child(drag, "Grid_Rank");
			UIPlay_Result_Rank_Grid grid = gridObject.AddComponent<UIPlay_Result_Rank_Grid>();
			grid.m_uiDragPanel = drag.AddComponent<UIDraggablePanel>();
			grid.m_uiGrid = gridObject.AddComponent<UIGrid>();
			grid.m_prefabRankSlot = Asset(() =>
			{
				GameObject slot = new GameObject("RankSlot");
				UIPlay_Result_Rank_Slot helper = slot.AddComponent<UIPlay_Result_Rank_Slot>();
				helper.m_labelRank = Label(slot, "Label_Rank", "");
				helper.m_labelScore = Label(slot, "Label_Score", "");
				helper.m_labelUserName = Label(slot, "Label_UserName", "");
				helper.m_texUserPhoto = Child(slot, "Texture_UserPhoto").AddComponent<UITexture>();
				helper.m_SNSTexture = helper.m_texUserPhoto.gameObject.AddComponent<SNSTexture>();
				helper.m_sprCharPhoto = Child(slot, "Sprite_CharPhoto").AddComponent<UISprite>();
				helper.m_sprBackground = Child(slot, "Sprite_Background").AddComponent<UISprite>();
				helper.m_goMedalMarkArray = new[] { Child(slot, "Medal_Gold"), Child(slot, "Medal_Silver"), Child(slot, "Medal_Bronze") };
				SceneFiller.Fill(slot);
				return slot;
			});
			grid.m_prefabRankSlot_Invitation = Asset(() =>
			{
				GameObject slot = new GameObject("RankSlot_Invitation");
				slot.AddComponent<UIPanel>();
				Label(slot, "Label_Invite", "");
				return slot;
			});
			return grid;
		}

		// Week-rank result: its Step01 (awake with the mode, it hides its parts until Show) shows the score, the
		// rewards, exp, gold and parts, and the Home button.
		static UIPlay_Result_ModeWeekRank_Control BuildResultWeekRank(GameObject parent)
		{
			GameObject mode = Child(parent, "ModeWeekRank");
			UIPlay_Result_ModeWeekRank_Control week = mode.AddComponent<UIPlay_Result_ModeWeekRank_Control>();
			week.m_scoreControl = ScoreControl(Child(mode, "Score"));
			week.m_goClosingTime = ClosingTime(mode, out TweenAlpha closing);

			GameObject stepObject = Child(mode, "Step01");
			UIPlay_Result_ModeWeekRank_Step01_Control step = stepObject.AddComponent<UIPlay_Result_ModeWeekRank_Step01_Control>();
			step.m_taClosingTime = closing;
			step.m_uiCharIconTex = Child(stepObject, "Texture_CharIcon").AddComponent<UITexture>();
			step.m_goIn_ScoreStepGauge = Child(stepObject, "ScoreStepGauge").transform;
			step.m_goIn_CharMark = Child(stepObject, "CharMark");
			step.m_goIn_Line = Child(stepObject, "Line");
			step.m_goIn_Reward = Child(stepObject, "Reward");
			step.m_goIn_Parts = Child(stepObject, "Parts");
			step.m_goScore = Child(stepObject, "Score");
			week.m_scoreControl.m_labelClearTotalScore.transform.parent = step.m_goScore.transform;
			step.m_goReward = Child(step.m_goIn_Reward, "Reward_Rank");
			step.m_gold = Child(step.m_goIn_Reward, "Gold").transform;
			step.m_labelGoldCount = Label(step.m_gold.gameObject, "Label_Gold", "");
			step.m_posGold = Child(step.m_goIn_Reward, "PosGold").transform;
			step.m_goldEvent = Child(step.m_goIn_Reward, "GoldEvent");
			step.m_userExp = Child(step.m_goIn_Reward, "Exp").transform;
			step.m_labelUserExp = Label(step.m_userExp.gameObject, "Label_Exp", "");
			step.m_posUserExp = Child(step.m_goIn_Reward, "PosExp").transform;
			step.m_ExpEvent = Child(step.m_goIn_Reward, "Sprite_ExpEvent").AddComponent<UISprite>();
			step.m_labelPartsCount = new[] { Label(step.m_goIn_Parts, "Label_LowParts", ""), Label(step.m_goIn_Parts, "Label_HighParts", ""), Label(step.m_goIn_Parts, "Label_BestParts", "") };
			step.m_PartsEvent = Child(step.m_goIn_Parts, "PartsEvent");
			Button(step.m_goScore, "Button_Home", stepObject, "ButtonMessage_Home");
			GameObject newRecord = Panel(stepObject, "Panel_NewRecord", PanelManager.PanelType.Play_Result_NewRecord, false);
			step.m_NewRecord = newRecord.AddComponent<UIPlay_Result_Rank_RankScore>();
			step.m_NewRecord.m_SlotPanel = newRecord.GetComponent<UIPanel>();
			week.m_goStep01 = stepObject;
			return week;
		}

		// ----- parts -----

		// The object is shown in the game modes that use it only.
		static void ActiveInMode(GameObject go, Asset_Common.UsingGameMode mode)
		{
			UIPlay_ActiveCheckForGameMode check = go.AddComponent<UIPlay_ActiveCheckForGameMode>();
			check.m_useGameMode = mode;
			check.m_childGameObject = go;
		}

		// A panel that PanelManager opens and closes by its type; shown from the start when awakeActive.
		static GameObject Panel(GameObject parent, string name, PanelManager.PanelType type, bool awakeActive)
		{
			GameObject go = Child(parent, name);
			DerivedPanel panel = go.AddComponent<DerivedPanel>();
			panel.type = type;
			panel.awakeActive = awakeActive;
			return go;
		}

		// A slider with its foreground sprite; it tells the receiver (OnSliderChange) when its value changes.
		static UISlider Slider(GameObject parent, string name, GameObject receiver)
		{
			GameObject go = Child(parent, name);
			UISlider slider = go.AddComponent<UISlider>();
			GameObject foreground = Child(go, "Foreground");
			foreground.AddComponent<UISprite>();
			foreground.transform.localScale = new Vector3(300.0f, 20.0f, 1.0f);
			slider.foreground = foreground.transform;
			slider.eventReceiver = receiver;
			return slider;
		}

		static ItemGauge ItemGauge(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			return new ItemGauge
			{
				m_labelTimeCount = Label(go, "Label_Time", ""),
				m_highlightBG = Child(go, "Sprite_Highlight").AddComponent<UISprite>(),
				m_timeGauge = Child(go, "Sprite_Gauge").AddComponent<UISprite>(),
			};
		}

		// A label shown a moment with its tweens: the label itself carries it.
		static UICommon_Label CommonLabel(GameObject parent, string name)
		{
			UILabel label = Label(parent, name, "");
			UICommon_Label common = label.gameObject.AddComponent<UICommon_Label>();
			common.m_label = label;
			common.m_tweens = new UITweener[0];
			return common;
		}

		// ----- the in-play tutorials' UI -----

		/// <summary>
		/// The UI prefab of the in-play tutorial of that number (1 to 12), which the tutorial stages' TutorialNNControl
		/// instantiate under the tutorial anchor: its panel, the description label, the buttons that send the taught tap
		/// to the tutorial (their target set by the tutorial), the indicators pointing at them and the background that
		/// keeps other taps off.
		/// </summary>
		public static GameObject TutorialPlayUI(int number)
		{
			return Asset(() =>
			{
				GameObject root = new GameObject("TutorialPlayUI" + number.ToString("00"));
				root.AddComponent<UIPanel>();
				UILabel label = Label(root, "Label_Description", "");
				switch (number)
				{
				case 1: { TutorialPlayUI01Control c = root.AddComponent<TutorialPlayUI01Control>(); c.m_labelDescription = label; c.m_buttonMessage = TutorialButton(root, "Button"); c.m_indicator = Child(root, "Indicator"); break; }
				case 2: { TutorialPlayUI02Control c = root.AddComponent<TutorialPlayUI02Control>(); c.m_labelDescription = label; c.m_buttonMessage = TutorialButton(root, "Button"); c.m_indicator = Child(root, "Indicator"); break; }
				case 3: { TutorialPlayUI03Control c = root.AddComponent<TutorialPlayUI03Control>(); c.m_labelDescription = label; c.m_buttonMessage = TutorialButton(root, "Button"); c.m_indicator = Child(root, "Indicator"); break; }
				case 4: root.AddComponent<TutorialPlayUI04Control>().m_labelDescription = label; break;
				case 5: { TutorialPlayUI05Control c = root.AddComponent<TutorialPlayUI05Control>(); c.m_labelDescription = label; c.m_buttonMessage = TutorialButton(root, "Button"); c.m_indicator = Child(root, "Indicator"); c.m_indicator2 = Child(root, "Indicator2"); break; }
				case 6: { TutorialPlayUI06Control c = root.AddComponent<TutorialPlayUI06Control>(); c.m_labelDescription = label; c.m_buttonMessage = TutorialButton(root, "Button"); c.m_indicator = Child(root, "Indicator"); break; }
				case 7:
					{
						// The gear is both pads held: a button each, the right one with its own message.
						TutorialPlayUI07Control c = root.AddComponent<TutorialPlayUI07Control>();
						c.m_labelDescription = label;
						c.m_backgroundCollider = TutorialBackground(root);
						c.m_buttonMessage = TutorialButton(root, "Button");
						c.m_buttonMessageRight = TutorialButton(root, "Button_Right");
						c.m_buttonMessageRight.functionName = "ButtonMessageOn_Right";
						c.m_indicators = Child(root, "Indicators");
						c.m_indicatorJump = Child(c.m_indicators, "Indicator_Jump");
						c.m_indicatorGear = Child(c.m_indicators, "Indicator_Gear");
						break;
					}
				case 8: { TutorialPlayUI08Control c = root.AddComponent<TutorialPlayUI08Control>(); c.m_labelDescription = label; c.m_backgroundCollider = TutorialBackground(root); c.m_buttonMessage = TutorialButton(root, "Button"); c.m_indicatorDeliveryButton = Child(root, "Indicator_DeliveryButton"); break; }
				case 9: { TutorialPlayUI09Control c = root.AddComponent<TutorialPlayUI09Control>(); c.m_labelDescription = label; c.m_buttonMessage = TutorialButton(root, "Button"); c.m_indicators = Child(root, "Indicators"); break; }
				case 10: root.AddComponent<TutorialPlayUI10Control>().m_labelDescription = label; break;
				case 11: { TutorialPlayUI11Control c = root.AddComponent<TutorialPlayUI11Control>(); c.m_labelDescription = label; c.m_indicator = Child(root, "Indicator"); break; }
				case 12: { TutorialPlayUI12Control c = root.AddComponent<TutorialPlayUI12Control>(); c.m_labelDescription = label; c.m_buttonMessageLeft = TutorialButton(root, "Button_Left"); c.m_buttonMessageRight = TutorialButton(root, "Button_Right"); c.m_indicatorLeft = Child(root, "Indicator_Left"); c.m_indicatorRight = Child(root, "Indicator_Right"); break; }
				default: return null;
				}
				return root;
			});
		}

		// A tutorial's button: what it sends goes to the tutorial that shows it (ButtonMessageOn).
		static UIButtonMessage TutorialButton(GameObject root, string name)
		{
			return Button(root, name, null, "ButtonMessageOn").GetComponent<UIButtonMessage>();
		}

		static Collider TutorialBackground(GameObject root)
		{
			BoxCollider background = Child(root, "Background").AddComponent<BoxCollider>();
			background.size = new Vector3(2000.0f, 2000.0f, 1.0f);
			return background;
		}

		// ----- prefabs the scene refers to -----


		// A combo count that flies up: its label and its scale, position and alpha tweens.
		static GameObject ComboAddCountPrefab()
		{
			return Asset(() =>
			{
				GameObject go = new GameObject("ComboAddCount");
				UIPlay_Combo_AddCount count = go.AddComponent<UIPlay_Combo_AddCount>();
				count.m_labelComboAddCount = Label(go, "Label_ComboAdd", "");
				count.m_ts = go.AddComponent<TweenScale>();
				count.m_tp = go.AddComponent<TweenPosition>();
				count.m_ta = go.AddComponent<TweenAlpha>();
				return go;
			});
		}

		static GameObject FullChargeFxPrefab()
		{
			return Asset(() =>
			{
				GameObject go = new GameObject("FullChargeFx");
				go.AddComponent<UIPlay_Gear_FullChargeFx>().m_panel = go.AddComponent<UIPanel>();
				SceneFiller.Fill(go);
				return go;
			});
		}

		static GameObject MarkPrefab(string name)
		{
			return Asset(() =>
			{
				GameObject go = new GameObject(name);
				go.AddComponent<UISprite>();
				return go;
			});
		}
	}
}
