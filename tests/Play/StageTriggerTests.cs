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
	}
}
