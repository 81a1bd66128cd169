using Shared;
using UnityEngine;
using UnityPlayer;
using Xunit;
using JumpType = CommonEnum.JUMP_TYPE;

namespace Tests
{
	/// <summary>The stage's event triggers, spawn points and own triggers, placed before the running player of stage 1 as
	/// the level design holds them, and the HUD's head-up and enchant-effect gauges they change.</summary>
	[Collection("Engine")]
	public class StageTriggerTests
	{
		const string Jump = "tap UIPlayManager/Panel_ControlLeft/TouchPad_Jump";
		static readonly Vector3 Box = new Vector3(1.0f, 3.0f, 3.0f);
		static readonly Transform[] None = new Transform[0];

		static Player_Controller Player { get { return StageRun.Player; } }
		static float X { get { return StageRun.Body.position.x; } }

		// A transform under the placed object, where the level designer put it.
		static Transform Point(Component owner, string name, Vector3 local)
		{
			Transform point = new GameObject(name).transform;
			point.parent = owner.transform;
			point.localPosition = local;
			return point;
		}

		// A spawn point stands in an object set of the stage.
		static void InSet(Component spawn)
		{
			Transform set = new GameObject("ObjectSet").transform;
			set.position = spawn.transform.position;
			spawn.transform.parent = set;
		}

		static bool Spawned(string pool, string prefab)
		{
			foreach (Transform t in PathologicalGames.PoolManager.Pools[pool])
				if (t.name.StartsWith(prefab))
					return true;
			return false;
		}

		[Fact]
		public void JumpEventsCarryTheRunnerOverObstaclesAcrossBarsAndUpWalls()
		{
			using (GameRun run = new GameRun("jumpevents"))
			{
				StageRun.Run(run);
				// Pass jumps: the runner is thrown over the obstacle out of control, then runs on.
				StageRun.Place<Trigger_PassJumpEvent>("PassJump", 6, Box, t => { t.triggerPriority = t.gameObject.AddComponent<TriggerPriority>(); t.warpPoint = Point(t, "Warp", new Vector3(4, 2, 0)); t.postDisableBoxCollider = t.postEnableListByCoroutine = None; });
				StageRun.Place<Trigger_PassJumpEvent2>("PassJump2", 16, Box, t => { t.triggerPriority = t.gameObject.AddComponent<TriggerPriority>(); t.warpPoint = Point(t, "Warp", new Vector3(4, 2, 0)); t.postDisableBoxCollider = t.postEnableListByCoroutine = None; });
				StageRun.Place<Trigger_DropJumpEvent>("DropJump", 24, Box, null);
				run.Until(() => Player.jump.Is_JumpType(JumpType.ePassJump));
				Assert.False(Player.canControl);
				run.Until(() => !Player.jump.jumping);
				Assert.True(Player.canControl && Player.isAutoRun);
				run.Until(() => Player.jump.Is_JumpType(JumpType.ePassJump2));
				run.Until(() => Player.jump.Is_JumpType(JumpType.eDropJump));

				// A jump event seen in the air sets the next animation; a dive into a bar's grip is caught and swung up.
				run.Do("wait 0.5", Jump, "wait 0.1");
				StageRun.Place<Trigger_JumpEvent>("JumpEvent", 1.5f, new Vector3(1, 6, 3), t => t.playerAnimId = AnimationManager.PlayerAnimationID.CASE_FALL);
				run.Do("wait 0.1", "hold UIPlayManager/Panel_ControlLeft/TouchPad_Jump 1", "wait 0.05");
				Assert.Equal(AnimationManager.PlayerAnimationID.CASE_FALL, Player.outerAnimID);
				Assert.True(Player.jump.Is_JumpType(JumpType.eDivingJump));
				StageRun.Place<Grip_BasicController>("Bar", 1.5f, new Vector3(4, 6, 3), g =>
				{
					g.transform.position += new Vector3(0, 4.5f, 0);
					((BoxCollider)g.collider).center = new Vector3(-1, 0, 0);
					g.gripTrigger = Point(g, "GripTrigger", Vector3.zero);
					BoxCollider grip = g.gripTrigger.gameObject.AddComponent<BoxCollider>();
					grip.isTrigger = true;
					grip.size = new Vector3(0.5f, 6, 3);
					g.gripTrigger.gameObject.AddComponent<Trigger_CatchJumpEvent>();
				});
				run.Until(() => Player.jump.Is_JumpType(JumpType.ePreCatchJump));
				run.Until(() => Player.jump.Is_JumpType(JumpType.eCatchJump));
				run.Until(() => !Player.jump.jumping);

				// A wall: the hop at its foot leaves the runner standing where only a stand jump reaches its top (no gear
				// there), and its top throws the runner over to the far side.
				TriggerPriority wall = null;
				Trigger_ClimbJumpEvent climb = null;
				Transform top = null;
				Trigger_ClimbEnd end = StageRun.Place<Trigger_ClimbEnd>("ClimbEnd", 8, new Vector3(1, 2, 3), t =>
				{
					t.transform.position += new Vector3(0, 3.5f, 0);
					t.triggerPriority = wall = t.gameObject.AddComponent<TriggerPriority>();
					t.climbJumpEvent = climb = t.gameObject.AddComponent<Trigger_ClimbJumpEvent>();
					climb.jumpPreClimbHeight = 1.2f;
					t.colliderSize = new Vector3(1, 2, 3);
					t.colliderCenter = new Vector3(0, 1, 0);
					t.warpEndPoint = top = Point(t, "WarpEnd", new Vector3(1.5f, 1, 0));
				});
				StageRun.Place<Trigger_ClimbStart>("ClimbStart", 8, Box, t => { t.triggerPriority = wall; t.climbJumpEvent = climb; t.climbEnd = end; t.activeOffList = t.postDisableBoxCollider = None; });
				Trigger_StandJumpArea standJump = StageRun.Place<Trigger_StandJumpArea>("StandJumpArea", 7, new Vector3(3, 2, 3), null);
				StageRun.Place<Trigger_StandArea>("StandArea", 7, new Vector3(3, 1, 3), t => { t.triggerPriority = wall; t.m_horizontalCol = t.m_endCol = standJump.collider; });
				StageRun.Place<Trigger_NoUsingGearArea>("NoUsingGearArea", 7, new Vector3(3, 1, 3), null);
				Player_GearControl gear = StageRun.Data.m_fieldCharDB.m_fieldChar.m_components.m_myGearControl;
				run.Until(() => Player.jump.Is_JumpType(JumpType.ePreClimbJump));
				run.Until(() => !Player.jump.jumping && gear.IsBlockGear);
				Assert.True(Player.jump.isStandJumpArea && Player.jump.isInStandArea && !Player.isAutoRun);
				float x = X;
				run.Do("wait 0.5");
				Assert.Equal(x, X);
				run.Do(Jump);
				run.Until(() => Player.jump.Is_JumpType(JumpType.eStandJump));
				run.Until(() => Player.jump.Is_JumpType(JumpType.eClimbJump));
				Assert.True(X > top.position.x - 0.5f && StageRun.Body.position.y > 3.5f);
				run.Until(() => !Player.jump.jumping);
				run.Do("wait 0.5");
				Assert.True(X > x + 5 && Player.isAutoRun && !gear.IsBlockGear && !Player.jump.isStandJumpArea);
			}
		}

		[Fact]
		public void RunEventsChangeTheSpeedHoldTheSlideThroughALowPassAndStopTheInput()
		{
			using (GameRun run = new GameRun("runevents"))
			{
				StageRun.Run(run);
				DB_SlidingCommonInfo sliding = DB_PlayScene.Instance.m_SlidingCommonDB;
				float speed = Player.movement.runSpeed;
				StageRun.Place<Trigger_SpeedAddEvent>("SpeedAdd", 6, Box, t => t.m_addRunSpeed = 1);
				StageRun.Place<Trigger_RailEvent>("Rail", 14, new Vector3(6, 3, 3), null);
				// The low pass (its box off the floor): entered sliding, the slide is held until its end.
				Trigger_SlidingBeginEvent pass = StageRun.Place<Trigger_SlidingBeginEvent>("SlidingBegin", 31, new Vector3(8, 1.5f, 3), t => ((BoxCollider)t.collider).center = new Vector3(0, 1, 0));
				StageRun.Place<Trigger_SlidingBeginEventPre>("SlidingBeginPre", 26, new Vector3(4, 3, 3), t => t.m_goEvent = pass.gameObject);
				StageRun.Place<Trigger_PreventInput>("PreventInput", 45, Box, null);
				Assert.False(pass.gameObject.activeSelf);

				run.Until(() => Player.movement.runSpeed == speed + 1);
				run.Until(() => Player.Is_MoveState(CommonEnum.MOVE_STATE.eRail));
				Assert.True(Player.movement.speedChangeRatio < 1);
				run.Until(() => Player.Is_MoveState(CommonEnum.MOVE_STATE.eRun));

				run.Until(() => X > 22);
				run.Do("hold UIPlayManager/Panel_ControlRight/TouchPad_Slide 1.2");
				run.Until(() => Player.m_goSlidingEvent == pass.gameObject);
				Assert.True(sliding.IsInAreaEvent && Player.m_preventInputAction);
				run.Until(() => X > 34);
				Assert.True(!DB_PlayScene.keyState.sliding && Player.Is_MoveState(CommonEnum.MOVE_STATE.eSliding));
				run.Until(() => !sliding.IsInAreaEvent);
				Assert.True(X > 35 && !Player.m_preventInputAction && Player.m_goSlidingEvent == null);

				// A tutorial stage's input stop (stage 1 is one).
				Assert.True(DB_PlayScene.Instance.m_TutorialDB.IsCheck);
				run.Until(() => Player.m_preventInputAction);
				run.Do("wait 1", Jump, "wait 0.3");
				Assert.False(Player.jump.jumping);
			}
		}

		[Fact]
		public void SpawnPointsTakeTheirSetsFromThePoolsAndTheSetsGoBackBehindTheRunner()
		{
			using (GameRun run = new GameRun("spawns"))
			{
				StageRun.Run(run);
				StageRun.Place<Trigger_Spawn>("Spawn", 25, Vector3.zero, t => { InSet(t); t.poolName = "Trigger"; t.spawnObjectPrefabName = TriggerPrefabs.JumpPad; });
				StageRun.Place<Trigger_Spawn_Random>("SpawnRandom", 45, Vector3.zero, t => { InSet(t); t.m_poolName = "Combine"; t.m_spawnPrefabNames = new[] { TriggerPrefabs.JumpPadSet }; });
				StageRun.Place<Trigger_SpawnObject>("SpawnObject", 70, Vector3.zero, t => { InSet(t); t.spanwedPrefabName = TriggerPrefabs.SignBoard; t.spawnPoints = new[] { Point(t, "Point", new Vector3(2, 0, 0)) }; });
				StageRun.Place<Trigger_Spawn>("SpawnFx", 80, Vector3.zero, t => { InSet(t); t.poolName = "FX"; t.spawnObjectPrefabName = TriggerPrefabs.FlagFx; });
				StageRun.Place<Trigger_Spawn>("SpawnAgain", 100, Vector3.zero, t => { InSet(t); t.poolName = "Trigger"; t.spawnObjectPrefabName = TriggerPrefabs.JumpPad; });
				PathologicalGames.SpawnPool triggers = PathologicalGames.PoolManager.Pools["Trigger"];

				// The jump pad, spawned as the runner comes near, throws it up and goes back to its pool once passed.
				run.Until(() => Spawned("Trigger", TriggerPrefabs.JumpPad));
				Assert.InRange(X, 25 - 18, 25 - 17);
				run.Until(() => Player.jump.Is_JumpType(JumpType.eUltraJump));
				Assert.InRange(X, 23, 26);
				run.Until(() => !Spawned("Trigger", TriggerPrefabs.JumpPad));
				Assert.True(X > 35);

				// The set: its speed strip, its sign board and its jump pad.
				float speed = Player.movement.speed;
				run.Until(() => Player.movement.addSpeedChangeValue > 0);
				Assert.InRange(X, 43, 46);
				Transform set = PathologicalGames.PoolManager.Pools["Combine"].transform.Find(TriggerPrefabs.JumpPadSet + "001");
				Renderer board = set.Find(TriggerPrefabs.SignBoard + "/Sprite").renderer;
				Assert.False(board.enabled);
				run.Until(() => board.enabled);
				run.Until(() => Player.jump.Is_JumpType(JumpType.eUltraJump));
				Assert.True(X > 51 && Player.movement.speed > speed);
				run.Until(() => !Spawned("Combine", TriggerPrefabs.JumpPadSet));

				// An object at its spawn point; an effect for its time.
				run.Until(() => Spawned("Object", TriggerPrefabs.SignBoard));
				Assert.Equal(72, PathologicalGames.PoolManager.Pools["Object"].transform.Find(TriggerPrefabs.SignBoard + "001").position.x, 1);
				run.Until(() => Spawned("FX", TriggerPrefabs.FlagFx));
				float shown = Time.time;
				run.Until(() => !Spawned("FX", TriggerPrefabs.FlagFx));
				Assert.InRange(Time.time - shown, 0.9f, 1.2f);

				// The pad again: the one in the pool, its trigger on again.
				run.Until(() => Spawned("Trigger", TriggerPrefabs.JumpPad));
				Assert.True(triggers.transform.Find(TriggerPrefabs.JumpPad + "001").gameObject.activeSelf && triggers.transform.Find(TriggerPrefabs.JumpPad + "002") == null);
				run.Until(() => Player.jump.Is_JumpType(JumpType.eUltraJump));
				Assert.InRange(X, 98, 101);
			}
		}

		// A hang-flag pole standing on the floor, its trigger along it.
		static void Pole(string name, float ahead)
		{
			StageRun.Place<Trigger_HangFlagControl>(name, ahead, Vector3.zero, t =>
			{
				Transform pole = new GameObject(name + "Pole").transform;
				pole.position = t.transform.position + new Vector3(0, 4, 0);
				t.transform.parent = pole;
				t.transform.localPosition = Vector3.zero;
				BoxCollider box = t.gameObject.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(1, 8, 3);
			});
		}

		static Renderer Shown(Component owner, string name, bool shown)
		{
			Renderer renderer = Point(owner, name, Vector3.zero).gameObject.AddComponent<MeshRenderer>();
			renderer.enabled = shown;
			return renderer;
		}

		[Fact]
		public void StageTriggersCountBlocksTurnTheCameraPlayEventsAndHangFlagsOnTheHeadUp()
		{
			using (GameRun run = new GameRun("stagetriggers", users => users.Create("stagetriggers", "char_tommy").Data.TeamList.Add(new CTeamData { Key = 802, Level = 1 })))
			{
				StageRun.Run(run);
				UIPlay_ItemGauge_Jetpack_Helper jetpack = UIPlayManager.Instance.GetComponentInChildren<UIPlay_ItemGauge_Jetpack_Helper>();
				Assert.True(jetpack.m_spriteOff.spriteName == "UI_gear_default" && jetpack.m_spriteOnFill.spriteName == "UI_gear_default");
				StageTable stages = AssetTable.Instance.m_StageTable;
				StageBackground backgrounds = stages.m_stageXml.m_stageHelper.m_stageBackgroundRandom;
				backgrounds.m_backgrounds = new[] { new GameObject("Background_A"), new GameObject("Background_B") };
				backgrounds.m_backgrounds[1].SetActive(false);
				Camera camera = Camera.main;
				Transform lookAt = StageRun.Data.m_fieldCharDB.m_fieldChar.m_components.m_myBasicControl.m_startSetupInner.m_mainCameraLookAt;
				float fov = camera.fieldOfView, look = lookAt.localPosition.y, speed = Player.movement.runSpeed;
				StageRun.Place<Trigger_CountStep>("CountStep", 5, Box, null);
				StageRun.Place<Trigger_ChangeBgSet>("ChangeBgSet", 6, Box, null);
				StageRun.Place<Trigger_CameraFOV_Start>("CameraFOV_Start", 8, Box, t => { t.m_eventDeltaFOV = 10; t.m_eventMoveTime = 0.5f; });
				StageRun.Place<Trigger_LookAtPosition>("LookAtPosition", 10, Box, t => { t.m_deltaOffsetY = 2; t.m_moveTime = 0.5f; });
				StageRun.Place<Trigger_CameraFOV_End>("CameraFOV_End", 18, Box, t => t.m_eventMoveTime = 0.5f);
				StageRun.Place<Trigger_CutCamera>("CutCamera", 20, Box, t => { t.m_AddSmoothTimeX = new CalculateLerp { m_value = 0.5f, m_time = 1 }; t.m_AddPlayerSpeed = new CalculateLerp { m_value = 0.2f, m_time = 1 }; });
				StageRun.Place<Trigger_Animation>("Animation", 30, Box, null);
				Trigger_EventAnimation animated = StageRun.Place<Trigger_EventAnimation>("EventAnimation", 32, Box, t => { t.m_animation = t.gameObject.AddComponent<Animation>(); t.m_packedSpriteList = new[] { Shown(t, "Sprite", false).gameObject.AddComponent<PackedSprite>() }; });
				Renderer[] acted = null;
				StageRun.Place<Trigger_EventAction>("EventAction", 34, Box, t =>
				{
					acted = new[] { Shown(t, "Off", true), Shown(t, "On", false), Shown(t, "Sm2", false) };
					acted[2].gameObject.AddComponent<PackedSprite>();
					t.postDisableRendererList = new[] { acted[0].transform };
					t.postEnableRendererList = new[] { acted[1].transform };
					t.postPlayAnimationSM2List = new[] { acted[2].transform };
				});
				Renderer sign = null;
				StageRun.Place<Trigger_EventSM2>("EventSM2", 36, Box, t => { sign = Shown(t, "Sprite", false); sign.gameObject.AddComponent<PackedSprite>(); t.spriteAnimationObject = sign.transform; });
				Pole("LowFlag", 40);

				run.Until(() => stages.m_stageBlockCount == 1);
				run.Until(() => backgrounds.m_backgrounds[1].activeSelf && !backgrounds.m_backgrounds[0].activeSelf);
				run.Until(() => Mathf.Abs(camera.fieldOfView - fov - 10) < 0.01f && Mathf.Abs(lookAt.localPosition.y - look - 2) < 0.01f);
				Assert.InRange(X, 10, 15);
				run.Until(() => Mathf.Abs(camera.fieldOfView - fov) < 0.01f);
				run.Until(() => Mathf.Abs(Player.movement.runSpeed - speed * 0.8f) < 0.01f);
				Assert.InRange(X, 24, 30);
				run.Until(() => Player.myHero.GetComponent<Animation>().IsPlaying("fall"));
				run.Until(() => animated.m_animation.IsPlaying("active") && animated.m_packedSpriteList[0].renderer.enabled);
				run.Until(() => !acted[0].enabled && acted[1].enabled && acted[2].enabled);
				run.Until(() => sign.enabled);

				// A flag hung at the pole's foot scores its sector, shown small over the pole.
				int score = ScoreManager.Instance.m_totalAddScore;
				run.Until(() => ScoreManager.Instance.m_totalAddScore > score);
				int low = ScoreManager.Instance.m_totalAddScore - score;
				run.Do("wait 0.5");
				Assert.Contains("Label_FlagScoreMini: + " + string.Format("{0:n0}", low), run.Screen());
				Assert.True(Spawned("Object", TriggerPrefabs.Flag) && Spawned("FX", TriggerPrefabs.FlagFx));
				run.Do("wait 1.5");
				Assert.DoesNotContain("Label_FlagScoreMini", run.Screen());

				// Its missions done, a runner thrown up by a pad (the air action's enchant shows) hangs a higher flag,
				// shown big with the score.
				foreach (FieldMission mission in StageRun.Data.m_fieldMissionDB.MissionList)
					StageRun.Data.m_fieldMissionDB.CheckMission(mission.m_mission.m_type, mission.m_mission.m_count, true);
				UIPanel enchant = UIPlayManager.Instance.transform.Find("Panel_HUD/EnchantEffect/Effect0/Effect").GetComponent<UIPanel>();
				Assert.Equal(0, enchant.alpha);
				StageRun.Place<Trigger_UltraJumpEvent>("JumpPad", 8, new Vector3(1, 1, 3), t => t.jumpHeight = 5);
				Pole("HighFlag", 13);
				score = ScoreManager.Instance.m_totalAddScore;
				run.Until(() => Player.jump.Is_JumpType(JumpType.eUltraJump));
				run.Do("wait 0.2");
				Assert.Equal(1, enchant.alpha);
				run.Until(() => ScoreManager.Instance.m_totalAddScore > score);
				Assert.True(ScoreManager.Instance.m_totalAddScore - score > low);
				run.Do("wait 1");
				Assert.Contains("Label_FlagScore: " + string.Format("{0:n0}", ScoreManager.Instance.m_totalAddScore), run.Screen());
				run.Until(() => !Player.jump.jumping);
				run.Do("wait 0.2");
				Assert.Equal(0, enchant.alpha);
			}
		}
	}
}
