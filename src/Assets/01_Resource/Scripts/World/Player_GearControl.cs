/*
 * Runs the player's gear (rocket, glider, propeller, booster2): it spawns the gear model and, on
 * input, starts a timed hold period during which the gear can be switched on and off, sending run
 * speed and gravity to Player_Controller through SetGearInfo. DoGear checks CanUseGear and then
 * calls the per-type DoGear method. If no hold period is running, that method spends a charge pack
 * and starts the yGearHoldTime coroutine. The coroutine drives the head gauge, magnet and enchant
 * state, and at its end either chains a new period or calls the per-type Release. Landing and
 * forced release go through SetLandingGear and ForcedReleaseGear, which share the isCrash, m_isAir
 * and m_gearActiveState flags with Release. Start must have run before any of this, because it
 * sets the controller references.
 */
using System.Collections;
using UnityEngine;

public class Player_GearControl : MonoBehaviour
{
	/// <summary>
	/// Parent for the gear instance; SpawnGear reads its position and reparents the clone under it.
	/// </summary>
	public Transform gearSpawnPoint;
	/// <summary>
	/// Parent for the pooled magnet effect spawned while a hold period runs.
	/// </summary>
	public Transform m_spawnPointMagnetFX;

	/// <summary>
	/// Last type ID passed to SetupCurrentGear, stored before the type is matched.
	/// </summary>
	public string m_dpGearTID;
	/// <summary>
	/// Base hold duration in seconds. InitGear may overwrite it from the field gear data, and
	/// yGearHoldTime may extend it through the buff data.
	/// </summary>
	public float m_dpGearTime = 3;
	/// <summary>
	/// Selects the branch in every per-type switch. eDefault matches no case, so DoGear, Release
	/// and Landing do nothing for it, and GetCurrentGearEnergyBallType returns eMax.
	/// </summary>
	public CommonEnum.GEAR_TYPE m_dpCurrentGearType;
	/// <summary>
	/// Loaded from the field gear data in InitGear.
	/// </summary>
	public bool m_dpCanDiveInGearTime;

	/// <summary>
	/// True from the start of yGearHoldTime until a period ends without chaining into another one.
	/// </summary>
	public bool IsGearHoldTime
	{
		get { return m_gearHoldTime; }
	}

	/// <summary>
	/// True while the gear is pushing, set by the Active methods. Inactive, Release and
	/// ForcedCommonRelease clear it, and DoGear only switches on a change of this flag.
	/// </summary>
	public bool IsGearActiveState
	{
		get { return m_gearActiveState; }
	}

	/// <summary>
	/// While true, CanUseGear refuses every external DoGear call.
	/// </summary>
	public bool IsBlockGear
	{
		get;
		set;
	}

	/// <summary>
	/// Total and remaining seconds of the current hold period; the head gauge shows remaining over
	/// total.
	/// </summary>
	float m_gaugeTotalValue;
	float m_gaugeDeltaValue;

	bool m_gearHoldTime;
	bool m_gearActiveState;
	/// <summary>
	/// Set by Init and Active, cleared by Landing and ForcedCommonRelease. Release uses it to
	/// decide whether to play the in-air ending animation.
	/// </summary>
	[System.NonSerialized]
	public bool m_isAir;
	/// <summary>
	/// Last input passed to DoGear. At the end of a period, yGearHoldTime reads it to decide
	/// whether to chain another period; Landing clears it so no chain follows a touchdown.
	/// </summary>
	[System.NonSerialized]
	public bool m_inputHoldGear;

	// GearRocket __________________________
	public float gearRocketRunSpeed = 12.0f;
	/// <summary>
	/// Gravity passed with the rocket's fixed run speed while the rocket is active.
	/// </summary>
	public float gearRocketGravity = 1.0f;
	public Asset_Common.EnergyType gearRocketEnergyBallID;

	// GearGlider __________________________
	public float gearGliderGravity = -1.0f;
	/// <summary>
	/// Value returned by GetCurrentGearEnergyBallType for the glider.
	/// </summary>
	public Asset_Common.EnergyType gearGliderEnergyBallID = Asset_Common.EnergyType.eBlue;

	// GearPropeller _______________________
	float gearPropellerGravity = 0.0f;
	public float gearPropellerGravityMin = -5.0f;
	public float gearPropellerGravityMax = 5.0f;
	/// <summary>
	/// Added to the propeller gravity at each heartbeat tick and capped at gearPropellerGravityMax.
	/// With 1.2 and 5, successive ticks give 1.2, 2.4, 3.6, 4.8 and then 5.0.
	/// </summary>
	public float gearPropellerDeltaGravity = 1.2f;
	/// <summary>
	/// Seconds between propeller heartbeat ticks.
	/// </summary>
	public float gearPropellerIntervalTimeG = 0.1f;
	public Asset_Common.EnergyType gearPropellerEnergyBallID = Asset_Common.EnergyType.eBlue;

	// GearBooster ________________________
	public float gearBooster2Gravity = 22.0f;
	/// <summary>
	/// Passed to SetGearInfo together with the booster gravity and a true flag when booster2
	/// activates.
	/// </summary>
	public float gearBooster2Height = 2.5f;
	/// <summary>
	/// Added to the base run speed from Player_BasicControl when booster2 activates.
	/// </summary>
	public float gearBooster2AddSpeed = 2;
	public Asset_Common.EnergyType gearBoosterEnergyBallID;

	//----------------------------------------------------
	static int spawnedGearType = -1;

	/// <summary>
	/// Filled in Start from the parent object; they stay null until then, and CanUseGear returns
	/// false while m_myController is null.
	/// </summary>
	Player_BasicControl m_myBasicControl;
	Player_Controller m_myController;
	Player_AnimationControl m_myAnimControl;

	/// <summary>
	/// Instance created by SpawnGear and destroyed by DespawnGear; the animation and effect helpers
	/// return early when it is null.
	/// </summary>
	Transform currentGear;
	/// <summary>
	/// Pooled transform from the "FX" pool, or null when no magnet effect is out.
	/// </summary>
	Transform m_magnetFX;

	/// <summary>
	/// Set by ForcedCommonRelease. While set, Landing skips the Inactive step and Release skips the
	/// in-air ending animation. Each per-type Release clears it at its end.
	/// </summary>
	bool isCrash;

	// External Event
	[System.NonSerialized]
	public Callback_Tutorial_CheckInputGearActive CallbackTutorial_InputGearActive;
	/// <summary>
	/// These tutorial hooks are invoked by DoTutorialEvent_DoGear and
	/// DoTutorialEvent_ReleaseHoldTime; the release hook is cleared after one call.
	/// </summary>
	[System.NonSerialized]
	public Callback_Tutorial_CheckInputGearInactive CallbackTutorial_InputGearInactive;
	[System.NonSerialized]
	public Callback_Tutorial_CheckReleasHoldTime CallbackTutorial_ReleaseHoldTime;


	/// <summary>
	/// Each PlayAnim method maps these values to its own clip names. Only the propeller uses
	/// eActiveUp and eActiveDown; the others use eActive.
	/// </summary>
	public enum GearAnim
	{
		eActive,

		eActiveUp,
		eActiveDown,

		eReady,
		eEmpty,
	}

	/// <summary>
	/// The effect enum values are cast to int and passed to GearEffectControl.PlayGearEffect.
	/// </summary>
	public enum GearEffectRocket
	{
		eZet,
	}

	public enum GearEffectGlider
	{
		eTailLeft,
		eTailRight,
	}

	public enum GearEffectPropeller
	{
		eUpLoop,
		eUpOnce,
	}

	public enum GearEffectBooster2
	{
		eZet,
		eZetSmoke,
	}

	//
	void OnDestroy()
	{
		// Stops the hold timer and the propeller heartbeat before the references they use are
		// cleared below.
		StopAllCoroutines();

		gearSpawnPoint = null;
		m_spawnPointMagnetFX = null;

		m_magnetFX = null;

		m_myBasicControl = null;
		m_myController = null;
		m_myAnimControl = null;

		CallbackTutorial_InputGearActive = null;
		CallbackTutorial_InputGearInactive = null;
		CallbackTutorial_ReleaseHoldTime = null;
	}

	void Awake()
	{
		// Awake resets the gear state and reads the field gear data before any Start runs.
		currentGear = null;

		isCrash = false;

		// This field is static, so the reset affects every instance.
		spawnedGearType = -1;

		InitGear();
	}

	void Start()
	{
		// The player components live on the parent object, so this component must sit on a child
		// of the player.
		GameObject player = transform.parent.gameObject;
		m_myBasicControl = player.GetComponent<Player_BasicControl>();
		m_myController = player.GetComponent<Player_Controller>();
		m_myAnimControl = player.GetComponent<Player_AnimationControl>();
	}

	void Update()
	{
		// The countdown runs only during a hold period, which yGearHoldTime sets up.
		if (m_gearHoldTime)
		{
			UpdateGearHoldTime ();
		}
	}

	void UpdateGearHoldTime()
	{
		// Clamped at zero so the gauge never goes negative. With a total of 3, after 1.5 s the
		// gauge shows 1.5 of 3.
		m_gaugeDeltaValue -= Time.deltaTime;
		if (m_gaugeDeltaValue <= 0)
		{
			m_gaugeDeltaValue = 0;
		}
		UIPlayManager.Instance.m_uiGearEnergy.m_gearEnergyGaugeControl.SetGearGaugeValue(m_gaugeTotalValue, m_gaugeDeltaValue);
	}

	/// <summary>
	/// One hold period. It sets the flag, initialises the gear, works out the duration, starts the
	/// gauge, magnet and jetpack UI, waits, tears them down, and then chains or releases.
	/// </summary>
	IEnumerator yGearHoldTime()
	{
		m_gearHoldTime = true;
		// The flag is set before the first yield. StartCoroutine runs a coroutine up to its first
		// yield at once, so callers see m_gearHoldTime as true as soon as StartCoroutine returns.
		InitHoldTime();
					
		float time = m_dpGearTime;
		GameData_Buff buffData = GameDataBase.Instance.m_buffData;
		if (buffData != null){
			// The buff data may change the base time; the result is used for the gauge, magnet, UI
			// and wait alike.
			time = buffData.AddGearTime(m_dpGearTime);
		}
		
		m_gaugeTotalValue = time;
		m_gaugeDeltaValue = time;
		UIPlay_Gear_GaugeOnHead_Controller gearHeadGaugeControl = UIPlayManager.Instance.m_uiGearEnergy.m_gearEnergyGaugeControl;
		gearHeadGaugeControl.ShowHeadUpGearGauge(true);
		gearHeadGaugeControl.SetGearGaugeValue(m_gaugeTotalValue, m_gaugeDeltaValue);
		
		ActiveMagnet(time);

		UIPlayManager.Instance.StartJetpackTime(time);

		SetupEnchantStateForStraightLineGear(true, time);

		// The period always lasts the full duration. Toggling the gear on and off, landing, or a
		// forced release does not shorten it.
		yield return new WaitForSeconds(time);
				
		SetupEnchantStateForStraightLineGear(false);

		UIPlayManager.Instance.EndJetpackTime();

		DeactivateMagnet();

		// Forces the gauge to empty, whatever value the per-frame countdown last reached.
		gearHeadGaugeControl.SetGearGaugeValue(m_gaugeTotalValue, 0);
		gearHeadGaugeControl.ShowHeadUpGearGauge(false);

		DoTutorialEvent_ReleaseHoldTime();

		// 펙 보유중, 입력 중이면.. 다시 실행
		bool isRelease = true;
		// Short-circuit order matters: IsCheckGearPack spends a pack, so it runs only when the
		// input is still held and the gear is usable.
		if (m_inputHoldGear == true && CanUseGear() == true && IsCheckGearPack() == true)
		{
			// Internal call: it skips CanUseGear and the tutorial hook, and the per-type method
			// starts a new period directly. m_gearHoldTime stays true, so the gauge and Update
			// continue without a gap.
			DoGear(true, false);
			isRelease = false;
		}

		if (isRelease)
		{
			ReleaseHoldTime();
			// Cleared only after Release, so the gauge keeps counting until the gear has been
			// released.
			m_gearHoldTime = false;			//gear gauge 동기화
		}
	}

	void InitHoldTime()
	{
		switch (m_dpCurrentGearType)
		{
		case CommonEnum.GEAR_TYPE.eRocket:		{ InitRocket(); }		break;
		case CommonEnum.GEAR_TYPE.eGlider:		{ InitGlider(); }		break;		
		case CommonEnum.GEAR_TYPE.ePropeller:	{ InitPropeller(); }	break;
		case CommonEnum.GEAR_TYPE.eBooster2:	{ InitBooster2(); }		break;
		}
	}

	void ReleaseHoldTime()
	{
		switch (m_dpCurrentGearType)
		{
		case CommonEnum.GEAR_TYPE.eRocket: { ReleaseRocket(); } break;
		case CommonEnum.GEAR_TYPE.eGlider: { ReleaseGlider(); } break;
		case CommonEnum.GEAR_TYPE.ePropeller: { ReleasePropeller(); } break;
		case CommonEnum.GEAR_TYPE.eBooster2: { ReleaseBooster2(); } break;
		}
	}

	public void SetupCurrentGear(string tid)
	{
		m_dpGearTID = tid;

		// Case-insensitive matches; two IDs both select the rocket. Any other ID, including null,
		// falls through to eDefault.
		if (string.Compare(tid, "gear_rocket", true) == 0 || string.Compare(tid, "gear_rocket00", true) == 0)
		{
			m_dpCurrentGearType = CommonEnum.GEAR_TYPE.eRocket;
			// The old instance is destroyed before spawning, so at most one gear model exists at a
			// time.
			DespawnGear();
			SpawnGear(CommonEnum.GEAR_TYPE.eRocket);
		}
		else if (string.Compare(tid, "gear_glider", true) == 0)
		{
			m_dpCurrentGearType = CommonEnum.GEAR_TYPE.eGlider;
			DespawnGear();
			SpawnGear(CommonEnum.GEAR_TYPE.eGlider);
		}
		else if (string.Compare(tid, "gear_propeller", true) == 0)
		{
			m_dpCurrentGearType = CommonEnum.GEAR_TYPE.ePropeller;
			DespawnGear();
			SpawnGear(CommonEnum.GEAR_TYPE.ePropeller);
		}
		else if (string.Compare(tid, "gear_booster2", true) == 0 )
		{
			m_dpCurrentGearType = CommonEnum.GEAR_TYPE.eBooster2;
			DespawnGear();
			SpawnGear(CommonEnum.GEAR_TYPE.eBooster2);
		}
		else
		{
			m_dpCurrentGearType = CommonEnum.GEAR_TYPE.eDefault;
			DespawnGear();
			SpawnGear(CommonEnum.GEAR_TYPE.eDefault);
		}
	}

	void SpawnGear(CommonEnum.GEAR_TYPE gearType)
	{
		// The prefab comes from the field gear data when it has one, otherwise from the
		// "Gear_Default" bundle object. gearType does not choose the prefab; it is only stored
		// once the clone exists.
		Transform gear = null;

		// [추가} 에디터 용 스폰
		PlayerDatabase_FieldGear fieldGearDB = PlayerDataBase.Instance.m_fieldGearDB;
		if(fieldGearDB != null)
		{
			GameObject gearObject = fieldGearDB.GetGearPrefab();
			if(gearObject != null)
			{
				gear = gearObject.transform;
			}
		}

		if(gear == null)
		{
			// 오리지널
			gear = Singleton<PatchManager>.GetInstance().GetObject<GameObject>(PatchManager.BundleType.Gears, "Gear_Default").transform;
		}

		if(gear == null)
		{
			// error
			return;
		}
		
		// The clone is placed at the spawn point, then parented to it with zeroed local position
		// and rotation.
		currentGear = Instantiate(gear, gearSpawnPoint.position, Quaternion.identity) as Transform;
		if (currentGear)
		{
			m_dpCurrentGearType	= gearType;
			
			Transform trans		= currentGear.transform;
			trans.parent		= gearSpawnPoint.transform;
			trans.localPosition	= Vector3.zero;
			trans.localRotation	= Quaternion.identity;

			// 기어 오리지널 머티리얼 설정
			GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
			if(gearEffect)
			{
				gearEffect.SetGearOriginalShader();
				DB_PlayScene.Instance.m_GearCommonDB.SetupMaterial (gearEffect);
			}
		}
	}

	void DespawnGear()
	{
		if (currentGear != null) { Destroy(currentGear.gameObject); }
		currentGear = null;
	}

	public void ClearAll()
	{
		// Destroys the gear and returns the magnet effect to its pool, then clears the field gear
		// data when present.
		JoinOnSpawnPool ();

		// [추가] 에디터 모드 Clear
		PlayerDatabase_FieldGear fieldGearDB = PlayerDataBase.Instance.m_fieldGearDB;
		if(fieldGearDB != null)
		{
			fieldGearDB.ClearAll();
		}
	}

	// PathologicalGames.SpawnPool 함수를 쓸 수 없는 경우 사용.
	void JoinOnSpawnPool()
	{
		JoinGearOnPool (); 
		JoinFxOnPool ();
	}

	void JoinGearOnPool()
	{
		DespawnGear ();
	}

	void JoinFxOnPool()
	{
		DespawnMagnetFX();
	}

	void InitGear()
	{
		// Clears the input and active flags. Values from the field gear data, when present,
		// replace the inspector gear time and dive flag.
		m_inputHoldGear = false;
		m_gearActiveState = false;

		// 툴 작업을 위해서.. [추가]
		PlayerDatabase_FieldGear fieldGearDB = PlayerDataBase.Instance.m_fieldGearDB;
		if (fieldGearDB != null)  {
			if(fieldGearDB.m_fieldGear.m_dpGearData != null){
				m_dpGearTime = fieldGearDB.m_fieldGear.m_dpGearData.m_gearTime;
				m_dpCanDiveInGearTime = fieldGearDB.m_fieldGear.m_dpGearData.m_canDiveFalling;
			}
		}
	}

	public Asset_Common.EnergyType GetCurrentGearEnergyBallType()
	{
		switch (m_dpCurrentGearType)
		{
		case CommonEnum.GEAR_TYPE.eRocket:	{ return gearRocketEnergyBallID; }
		case CommonEnum.GEAR_TYPE.eGlider:	{ return gearGliderEnergyBallID; }
		case CommonEnum.GEAR_TYPE.ePropeller:	{ return gearPropellerEnergyBallID; }
		case CommonEnum.GEAR_TYPE.eBooster2:	{ return gearBoosterEnergyBallID; }
		}

		// Reached for eDefault, or for any type without a case above.
		return Asset_Common.EnergyType.eMax;
	}

	public void SetLandingGear()
	{
		// Landing matters only during a hold period; otherwise the gear is not in use.
		if (m_gearHoldTime == false)
		{
			return;
		}

		switch (m_dpCurrentGearType)
		{
		case CommonEnum.GEAR_TYPE.eRocket:		{ LandingRocket(); }	break;
		case CommonEnum.GEAR_TYPE.eGlider:		{ LandingGlider(); }	break;
		case CommonEnum.GEAR_TYPE.ePropeller:	{ LandingPropeller(); }	break;
		case CommonEnum.GEAR_TYPE.eBooster2:	{ LandingBooster2(); }	break;
		}
	}

	public void EndRun()
	{
		// Hides the head gauge and ends the magnet before the forced release, which needs an
		// active hold period.
		UIPlayManager.Instance.m_uiGearEnergy.m_gearEnergyGaugeControl.ShowHeadUpGearGauge(false);
		DeactivateMagnet();

		ForcedReleaseGear();
	}

	/// <summary>
	/// Ends an active gear at once: it marks a crash, clears the flags, and plays the empty
	/// animation and effect stop. The hold coroutine keeps running, and isCrash stays set until a
	/// per-type Release clears it.
	/// </summary>
	public void ForcedReleaseGear()
	{
		if (m_gearHoldTime == false)
		{
			return;
		}

		switch (m_dpCurrentGearType)
		{
		case CommonEnum.GEAR_TYPE.eRocket:
		{
			ForcedCommonRelease();
			CrashedRocket();
		}
		break;
		case CommonEnum.GEAR_TYPE.eGlider:
		{
			ForcedCommonRelease();
			CrashedGlider();
		}
		break;
		case CommonEnum.GEAR_TYPE.ePropeller:
		{
			ForcedCommonRelease();
			CrashedPropeller();
		}
		break;
		case CommonEnum.GEAR_TYPE.eBooster2:
		{
			ForcedCommonRelease();
			CrashedBooster2();
		}
		break;
		}
	}

	public void ForcedCommonRelease()
	{
		// isCrash must be set here so the later Landing and Release calls skip their normal
		// animations.
		isCrash = true;
		m_gearActiveState = false;
		m_isAir	 = false;
		// Hands the controller back to normal movement right away, without waiting for the period
		// to end.
		m_myController.ReleaseGearInfo();
	}

	//----------------------------------------------------
	void DoTutorialEvent_DoGear(bool active)
	{
		// Notifies the tutorial of the external input direction; internal chain calls never reach
		// this.
		if (active)
		{
			if (null != CallbackTutorial_InputGearActive)
			{
				CallbackTutorial_InputGearActive();
			}
		}
		else
		{
			if (null != CallbackTutorial_InputGearInactive)
			{
				CallbackTutorial_InputGearInactive();
			}
		}
	}

	void DoTutorialEvent_ReleaseHoldTime()
	{
		if (null != CallbackTutorial_ReleaseHoldTime)
		{
			// 바로 부르고 null로 재설정한다
			CallbackTutorial_ReleaseHoldTime();
			CallbackTutorial_ReleaseHoldTime = null;
		}
	}

	bool CanUseGear()
	{
		// The controller is null before Start, so input that arrives earlier is ignored.
		if( null == m_myController )
			return false;

		// The gear works only while a jump is in progress and the jump is not either catch jump
		// type; on the ground it never activates.
		if (m_myController.jump.jumping == false)
		{
			return false;
		}
		//	cat catch
		else if (m_myController.jump.Is_JumpType(CommonEnum.JUMP_TYPE.ePreCatchJump) == true)
		{
			return false;
		}
		else if (m_myController.jump.Is_JumpType(CommonEnum.JUMP_TYPE.eCatchJump) == true)
		{
			return false;
		}
		//----------------
		else if (IsBlockGear == true)
		{
			return false;
		}
		// movement 영향을 받는 Player_MovementControl / Player_VisualControl
		else if (m_myController.canControl == false)
		{
			return false;
		}

		return true;
	}

	public void DoGear(bool active, bool external = true)
	{
		// External input is gated by CanUseGear and reported to the tutorial; an internal call
		// from yGearHoldTime bypasses both.
		if (external)
		{
			if (CanUseGear () == false)
			{
				return;
			}

			DoTutorialEvent_DoGear(active);
		}

		// Recorded even when the type has no branch, so the end-of-period chain check sees the
		// latest input.
		m_inputHoldGear = active;		//	 for gauge retry!!
		switch (m_dpCurrentGearType)
		{
		case CommonEnum.GEAR_TYPE.eRocket:	{ DoGearRocket(active, external); }		break;
		case CommonEnum.GEAR_TYPE.eGlider:	{ DoGearGlider(active, external); }		break;
		case CommonEnum.GEAR_TYPE.ePropeller:	{ DoGearPropeller(active, external); }	break;
		case CommonEnum.GEAR_TYPE.eBooster2:	{ DoGearBooster2(active, external); }	break;
		}
	}
	//-------------------------------------------------------------------------
	bool IsCheckGearPack()
	{
		// This is both a check and a spend: when a pack is available it is used up before true is
		// returned.
		UIPlay_Gear_EnergyTank_Controller tank = UIPlayManager.Instance.m_uiGearEnergy.m_gearEnergyTankControl;
		bool use = tank.Check_UseChargePack();
		if (use == true)
		{
			tank.UseChargePack();
			return true;
		}

		return false;
	}

	//-------------------------------------------------------------------------

	void DoGearRocket(bool active, bool external = true)
	{
		// External input with no period running spends a pack to start one. If no pack was
		// available the flag stays false and the input is dropped. During a period, input only
		// toggles the gear at no cost.
		if (external)
		{
			if (m_gearHoldTime == false)
			{
				if (IsCheckGearPack() == true)
				{						
					RocketTime();
				}		
				if (m_gearHoldTime == false) { return; }
			}
			
			PlayManager.Instance.CameraFOV_Gear(active);
		}
		else
		{
			// Internal chain: starts the next period without spending here, since the chain check
			// has already spent the pack.
			RocketTime();			
		}
		
		// Switching happens only on a state change, so repeated presses or releases do nothing.
		if (active)
		{
			if (m_gearActiveState == false)
			{
				ActiveRocket(external);
			}
		}
		else
		{
			if (m_gearActiveState)
			{
				InactiveRocket();
			}
		}
	}

	void DoGearGlider(bool active, bool external = true)
	{
		if (external)
		{
			if (m_gearHoldTime == false)
			{				
				if (IsCheckGearPack() == true)
				{					
					GliderTime();
				}
				// Glider gets the same pack and period gate as the rocket, but changes the camera
				// field of view only when the active state actually changes.
				if (m_gearHoldTime == false) { return; }
			}

		}
		else
		{
			GliderTime();		
		}

		if (active)
		{
			if (m_gearActiveState == false)
			{
				ActiveGlider(external);
				PlayManager.Instance.CameraFOV_Gear(active);
			}
		}
		else
		{
			if (m_gearActiveState)
			{
				InactiveGlider();
				PlayManager.Instance.CameraFOV_Gear(active);
			}
		}
	}

	void DoGearPropeller(bool active, bool external = true)
	{
		if (external)
		{
			if (m_gearHoldTime == false)
			{
				if (IsCheckGearPack() == true)
				{
					PropellerTime();
				}
				if (m_gearHoldTime == false) { return; }
			}
		}
		else
		{
			PropellerTime();
		}		

		if (active)
		{
			if (m_gearActiveState == false)
			{
				ActivePropeller(external);
			}
		}
		else
		{
			if (m_gearActiveState)
			{
				InactivePropeller();
			}
		}
	}

	void DoGearBooster2(bool active, bool external = true)
	{
		if (external)
		{
			if (m_gearHoldTime == false)
			{
				if (IsCheckGearPack() == true)
				{
					Booster2Time();
				}
				if (m_gearHoldTime == false) { return; }
			}

			// Booster2 changes the camera field of view on every external input that passes the
			// gate, like the rocket.
			PlayManager.Instance.CameraFOV_Gear(active);
		}
		else
		{
			Booster2Time();			
		}

		if (active)
		{
			if (m_gearActiveState == false)
			{
				ActiveBooster2(external);
			}
		}
		else
		{
			if (m_gearActiveState)
			{
				InactiveBooster2();
			}
		}
	}

	void ChangeCameraFOV(bool active)
	{
		PlayManager.Instance.CameraFOV_Gear(active);
	}

	//-------------------------------------------------------------------------
	void PlayAnimRocket(GearAnim animId)
	{
		if (currentGear == null)
		{
			return;
		}

		Animation anim = currentGear.GetComponentInChildren<Animation>();
		if (anim == null)
		{
			return;
		}

		// Only the rocket's helper also requires the Animation component to be enabled.
		if (anim.enabled == false)
		{
			return;
		}

		switch (animId)
		{
		case GearAnim.eActive:	{ anim.CrossFade("BagR_Active"); }	break;
		case GearAnim.eReady:	{ anim.Play("BagR_Ready");		 }	break;
		case GearAnim.eEmpty:	{ anim.Play("BagR_Empty");		 }	break;
		}
	}

	void PlayEffectRocket(GearEffectRocket effectId)
	{
		if (currentGear == null)
		{
			return;
		}

		GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
		if (gearEffect == null)
		{
			return;
		}

		gearEffect.PlayGearEffect((int)effectId);
	}

	void StopEffectRocket()
	{
		if (currentGear == null)
		{
			return;
		}

		GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
		if (gearEffect == null)
		{
			return;
		}

		gearEffect.StopGearEffect();
	}

	//-------------------------------------------------------------------------
	void CrashedRocket()
	{
		PlayAnimRocket(GearAnim.eEmpty);

		// Effect
		StopEffectRocket();

		ChangeCameraFOV(false);
	}

	void InitRocket()
	{
		m_isAir = true;		
	}

	void ReleaseRocket()
	{
		m_gearActiveState = false;

		// The in-air ending animation plays only when the player is still airborne, not crashed
		// and not in a diving jump.
		if (m_isAir && !isCrash && !m_myController.jump.Is_JumpType(CommonEnum.JUMP_TYPE.eDivingJump))
		{
			m_myAnimControl.DidRocketLoop(false);
		}

		m_myController.ReleaseGearInfo();
		PlayAnimRocket(GearAnim.eEmpty);

		// Effect
		StopEffectRocket();

		ChangeCameraFOV(false);

		isCrash = false;
	}

	void ActiveRocket(bool external = true) 
	{
		// The gear state is set before the jump type is reset and the controller is told, so
		// SetGearInfo receives true.
		m_gearActiveState = true;
		m_isAir	 = true;

		m_myController.jump.Init_JumpType();
		
		m_myController.SetGearInfo(m_gearActiveState, (int)m_dpCurrentGearType, gearRocketRunSpeed, gearRocketGravity);
		// Animation, loop and effects start only on external input; a chained internal activation
		// leaves the visuals as they are.
		if (external)
		{
			m_myAnimControl.DidRocketLoop(true);

			PlayAnimRocket(GearAnim.eActive);

			// Effect
			StopEffectRocket();
			PlayEffectRocket(GearEffectRocket.eZet);
		}
	}

	void InactiveRocket(bool isLanding = false)
	{
		m_gearActiveState = false;

		// Keeps the controller's current run speed with zero gear gravity while the rocket is idle
		// but its period continues.
		float runSpeed = m_myController.movement.runSpeed;// slide...
		m_myController.SetGearInfo(m_gearActiveState, (int)m_dpCurrentGearType, runSpeed, 0);

		// Effect
		StopEffectRocket();

		// On landing the empty pose and queued run play; in the air the ready pose plays and the
		// rocket loop animation stops.
		if (isLanding)
		{
			PlayAnimRocket(GearAnim.eEmpty);
			m_myAnimControl.PlayQueuedRun();
		}
		else
		{
			PlayAnimRocket(GearAnim.eReady);
			m_myAnimControl.DidRocketLoop(false);	// 먼저..제거..
		}
	}

	void RocketTime()
	{
		StartCoroutine(yGearHoldTime());
	}

	void LandingRocket()
	{
		// After a crash the Inactive step is skipped, since ForcedCommonRelease has already
		// released the controller.
		if (!isCrash)
		{
			InactiveRocket(true);
		}

		m_isAir = false;
		m_inputHoldGear = false;		// air zeti hold
	}


	//-------------------------------------------------------------------------
	void PlayAnimGlider(GearAnim animId)
	{
		if (currentGear == null)
		{
			return;
		}

		Animation anim = currentGear.GetComponentInChildren<Animation>();
		if (anim == null)
		{
			return;
		}

		switch (animId)
		{
		case GearAnim.eActive:	{ anim.CrossFade("BagG_Active");}		break;
		case GearAnim.eReady:	{ anim.Play("BagG_Ready");}				break;
		case GearAnim.eEmpty:	{ anim.Play("BagG_Empty"); }			break;
		}
	}

	void PlayEffectGlider(GearEffectGlider effectId)
	{
		if (currentGear == null)
		{
			return;
		}

		GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
		if (gearEffect == null)
		{
			return;
		}

		gearEffect.PlayGearEffect((int)effectId);
	}

	void StopEffectGlider()
	{
		if (currentGear == null)
		{
			return;
		}

		GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
		if (gearEffect == null)
		{
			return;
		}

		gearEffect.StopGearEffect();
	}

	//-------------------------------------------------------------------------
	void CrashedGlider()
	{
		PlayAnimGlider(GearAnim.eEmpty);

		// Effect
		StopEffectGlider();

		ChangeCameraFOV(false);
	}

	void InitGlider()
	{
		m_isAir = true;	
	}

	void ReleaseGlider()
	{
		m_gearActiveState = false;

		// Glider ends with a drop-jump animation instead of a loop stop, under the same airborne,
		// not crashed and not diving conditions.
		if (m_isAir && !isCrash && !m_myController.jump.Is_JumpType(CommonEnum.JUMP_TYPE.eDivingJump))
		{
			m_myAnimControl.DidDropJump();
		}

		m_myController.ReleaseGearInfo();
		PlayAnimGlider(GearAnim.eEmpty);

		// Effect
		StopEffectGlider();

		ChangeCameraFOV(false);

		isCrash = false;
	}

	void ActiveGlider(bool external = true) 
	{
		m_gearActiveState = true;
		m_isAir	 = true;

		m_myController.jump.Init_JumpType();

		// Keeps the controller's current run speed and applies the glider gravity.
		float runSpeed = m_myController.movement.runSpeed;// slide...
		m_myController.SetGearInfo(m_gearActiveState, (int)m_dpCurrentGearType, runSpeed, gearGliderGravity);
		if (external)
		{		
			m_myAnimControl.DidGliderLoop();

			PlayAnimGlider(GearAnim.eActive);

			// Effect
			StopEffectGlider();
			PlayEffectGlider(GearEffectGlider.eTailLeft);
			PlayEffectGlider(GearEffectGlider.eTailRight);
		}
	}

	void InactiveGlider(bool isLanding = false)
	{
		m_gearActiveState = false;
		
		// Passes -1 as the speed and zero gravity.
		m_myController.SetGearInfo(m_gearActiveState, (int)m_dpCurrentGearType, -1, 0);
		PlayAnimGlider(GearAnim.eReady);

		// Effect
		StopEffectGlider();
		
		if (isLanding)
		{
			m_myAnimControl.PlayQueuedRun();
		}
		else
		{
			m_myAnimControl.DidDropJump();		// 먼저..제거..
		}
	}

	void GliderTime()
	{
		StartCoroutine(yGearHoldTime());
	}

	void LandingGlider()
	{
		if (!isCrash)
		{
			InactiveGlider(true);
		}

		m_isAir = false;
		m_inputHoldGear = false;		// air zeti hold
	}

	//-------------------------------------------------------------------------
	void PlayAnimPropeller(GearAnim animId)
	{
		// Propeller clips cross-fade, including the ready pose.
		if (currentGear == null)
		{
			return;
		}

		Animation anim = currentGear.GetComponentInChildren<Animation>();
		if (anim == null)
		{
			return;
		}


		switch (animId)
		{
		case GearAnim.eActiveUp:	{ anim.CrossFade("BagP_ActiveUp"); }		break;
		case GearAnim.eActiveDown:	{ anim.CrossFade("BagP_ActiveDown"); }	break;
		case GearAnim.eReady:		{ anim.CrossFade("BagP_Ready"); }		break;
		case GearAnim.eEmpty:
		{
			// forced..
			anim.Stop();
			anim.Play("BagP_Empty");
			break;
		}
		}
	}

	void PlayEffectPropeller(GearEffectPropeller effectId)
	{
		if (currentGear == null)
		{
			return;
		}

		GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
		if (gearEffect == null)
		{
			return;
		}

		gearEffect.PlayGearEffect((int)effectId);
	}

	void StopEffectPropeller()
	{
		if (currentGear == null)
		{
			return;
		}

		GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
		if (gearEffect == null)
		{
			return;
		}

		gearEffect.StopGearEffect();
	}

	//-------------------------------------------------------------------------
	void CrashedPropeller()
	{
		// Resets the accumulated gravity and stops the heartbeat by name, which works because it
		// was started by name.
		gearPropellerGravity = 0;

		StopCoroutine("HeartbeatInactivePropeller");
		StopCoroutine("HeartbeatActivePropeller");

		PlayAnimPropeller(GearAnim.eEmpty);

		// Effect
		StopEffectPropeller();

		ChangeCameraFOV(false);
	}

	void InitPropeller()
	{
		m_isAir	= true;
	}

	void ReleasePropeller()
	{
		m_gearActiveState = false;

		// Gravity returns to 0 so the next activation builds up again from 0.
		gearPropellerGravity = 0;

		StopCoroutine("HeartbeatInactivePropeller");
		StopCoroutine("HeartbeatActivePropeller");

		if ((m_isAir == true) && (isCrash == false) && (m_myController.jump.Is_JumpType(CommonEnum.JUMP_TYPE.eDivingJump) == false))
		{
			m_myAnimControl.DidPropellerLoop(false);
		}

		m_myController.ReleaseGearInfo();
		PlayAnimPropeller(GearAnim.eEmpty);

		// Effect
		StopEffectPropeller();

		ChangeCameraFOV(false);

		isCrash = false;
	}

	void ActivePropeller(bool external = true) 
	{
		m_gearActiveState = true;
		m_isAir	 = true;

		m_myController.jump.Init_JumpType();

		// Stopped first so that only one heartbeat runs, even if activation repeats.
		StopCoroutine("HeartbeatActivePropeller");
		StartCoroutine("HeartbeatActivePropeller");

		if (external)
		{
			m_myAnimControl.DidPropellerLoop(true);

			PlayAnimPropeller(GearAnim.eActiveUp);

			// Effect
			StopEffectPropeller();
			PlayEffectPropeller(GearEffectPropeller.eUpLoop);
			PlayEffectPropeller(GearEffectPropeller.eUpOnce);
		}
	}

	void InactivePropeller(bool isLanding = false)
	{
		m_gearActiveState = false;

		StopCoroutine("HeartbeatActivePropeller");

		// Effect
		StopEffectPropeller();
		
		if (isLanding)
		{
			// On landing the controller is released fully. In the air the propeller keeps its gear
			// info with zero gravity and plays the down animation.
			m_myController.ReleaseGearInfo();	// isGearCheck..
			gearPropellerGravity = 0;

			PlayAnimPropeller(GearAnim.eReady);
			m_myAnimControl.PlayQueuedRun();
		}
		else
		{
			gearPropellerGravity = 0;
			float runSpeed = m_myController.movement.runSpeed;// slide...
			m_myController.SetGearInfo(m_gearActiveState, (int)m_dpCurrentGearType, runSpeed, 0);
			m_myAnimControl.DidPropellerLoop(false);
			PlayAnimPropeller(GearAnim.eActiveDown);
		}
	}

	void PropellerTime()
	{
		StartCoroutine(yGearHoldTime());
	}

	/// <summary>
	/// Applies one gravity step at once, then one per interval. It exits when the jump ends or
	/// control is lost, and leaves the last gravity with the controller.
	/// </summary>
	IEnumerator HeartbeatActivePropeller()
	{
		RealActivePropeller();

		while(true)
		{
			yield return new WaitForSeconds(gearPropellerIntervalTimeG);

			if (m_myController.jump.jumping == false)
			{
				StopCoroutine("HeartbeatActivePropeller");
				yield break;
			}
			
			if (m_myController.canControl == false)
			{
				StopCoroutine("HeartbeatActivePropeller");
				yield break;
			}

			RealActivePropeller();
		}
	}


	void RealActivePropeller()
	{
		gearPropellerGravity += gearPropellerDeltaGravity;
		// Gravity only increases here and is capped at gearPropellerGravityMax; the Inactive,
		// Release and Crashed methods reset it to 0.
		gearPropellerGravity = Mathf.Min(gearPropellerGravity, gearPropellerGravityMax);
		// Passes -1 as the speed with the accumulated gravity.
		m_myController.SetGearInfo(m_gearActiveState, (int)m_dpCurrentGearType, -1, gearPropellerGravity);

	}

	void LandingPropeller()
	{
		if (!isCrash)
		{
			InactivePropeller(true);
		}

		m_isAir = false;
		m_inputHoldGear = false;		// air zeti hold
	}

	//-------------------------------------------------------------------------
	void PlayAnimBooster2(GearAnim animId)
	{
		if (currentGear == null)
		{
			return;
		}

		Animation anim = currentGear.GetComponentInChildren<Animation>();
		if (anim == null)
		{
			return;
		}

		switch (animId)
		{
		case GearAnim.eActive:	{ anim.CrossFade("BagB_Active");}	break;
		case GearAnim.eReady:	{ anim.Play("BagB_Ready");}			break;
		case GearAnim.eEmpty:	{ anim.Play("BagB_Empty"); }		break;
		}
	}

	void PlayEffectBooster2(GearEffectBooster2 effectId)
	{
		if (currentGear == null)
		{
			return;
		}

		GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
		if (gearEffect == null)
		{
			return;
		}

		gearEffect.PlayGearEffect((int)effectId);
	}

	void StopEffectBooster2()
	{
		if (currentGear == null)
		{
			return;
		}

		GearEffectControl gearEffect = currentGear.GetComponent<GearEffectControl>();
		if (gearEffect == null)
		{
			return;
		}

		gearEffect.StopGearEffect();
	}

	//-------------------------------------------------------------------------
	void CrashedBooster2()
	{
		PlayAnimBooster2(GearAnim.eEmpty);

		// Effect
		StopEffectBooster2();

		ChangeCameraFOV(false);
	}

	void InitBooster2()
	{
		m_isAir	= true;
	}

	void ReleaseBooster2()
	{
		m_gearActiveState = false;

		m_myController.ReleaseGearInfo();
		PlayAnimBooster2(GearAnim.eEmpty);

		// Effect
		StopEffectBooster2();

		ChangeCameraFOV(false);

		isCrash = false;
	}

	void ActiveBooster2(bool external = true) 
	{
		m_gearActiveState = true;
		m_isAir	= true;

		m_myController.jump.Init_JumpType();

		// Speed is the base run speed plus the bonus; a base of 10 with the default bonus of 2
		// gives 12.
		float runSpeed	= m_myBasicControl.RunSpeed + gearBooster2AddSpeed;
		m_myController.SetGearInfo(m_gearActiveState, (int)m_dpCurrentGearType, runSpeed, gearBooster2Gravity, true, gearBooster2Height);
		if (external)
		{
			m_myAnimControl.DidBooster2();

			PlayAnimBooster2(GearAnim.eActive);

			// Effect
			StopEffectBooster2();
			PlayEffectBooster2(GearEffectBooster2.eZet);
			PlayEffectBooster2(GearEffectBooster2.eZetSmoke);
		}
	}

	void InactiveBooster2(bool isLanding = false)
	{
		// SetGearInfo is not called here, so the controller keeps the booster values until
		// ReleaseBooster2 or a forced release.
		m_gearActiveState = false;

		// Effect
		StopEffectBooster2();

		PlayAnimBooster2(GearAnim.eReady);

		if (isLanding)
		{
			m_myAnimControl.PlayQueuedRun();
		}
	}

	void Booster2Time()
	{
		StartCoroutine(yGearHoldTime());
	}

	void LandingBooster2()
	{
		if (!isCrash)
		{
			InactiveBooster2(true);
		}

		m_isAir = false;
		m_inputHoldGear = false;		// air zeti hold
	}


	//---------------------------------------------------------------------------------------
	void ActiveMagnet(float time)
	{
		// 오브젝트 액션 //
		ActionController.Instance.DoActionMagnetGear(time);


		// 기어 마그넷 FX //
		SpawnMagnetFX();
	}

	void DeactivateMagnet()
	{
		// A duration of 0 is passed to DoActionMagnetGear when the period ends.
		ActionController.Instance.DoActionMagnetGear(0);
		DespawnMagnetFX();
	}

	void SpawnMagnetFX()
	{
		// The effect is spawned from the "FX" pool by prefab name and pinned to the magnet spawn
		// point.
		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["FX"];
		if (spawnPool == null)
		{
			return;
		}
		m_magnetFX = spawnPool.Spawn(DB_PlayScene.Instance.m_GearCommonDB.m_prefabMagnetFX.name, m_spawnPointMagnetFX.position, Quaternion.identity);
		if (m_magnetFX)
		{
			m_magnetFX.parent			= m_spawnPointMagnetFX;
			m_magnetFX.localPosition	= Vector3.zero;
			m_magnetFX.localRotation	= Quaternion.identity;
		}
	}

	void DespawnMagnetFX()
	{
		if (m_magnetFX == null)
		{
			return;
		}

		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["FX"];
		if (spawnPool == null)
		{
			return;
		}

		// If the pool has already reclaimed the instance, only the stale reference is dropped.
		if (spawnPool.IsSpawned(m_magnetFX) == false)
		{
			m_magnetFX = null;
			return;
		}

		// The instance is reparented under the pool before Despawn, so it does not stay attached
		// to the player.
		m_magnetFX.parent = spawnPool.transform;
		m_magnetFX.localPosition = Vector3.zero;
		m_magnetFX.localRotation = Quaternion.identity;
		m_magnetFX.localPosition = Vector3.zero;
		spawnPool.Despawn(m_magnetFX);
		m_magnetFX = null;
	}

	//---------------------------------------------------------------------
	// 스킬 활성화 처리
	public bool IsStraightLineGear()
	{
		// Only rocket and glider count as straight-line gear for the enchant handling below.
		return (m_dpCurrentGearType == CommonEnum.GEAR_TYPE.eRocket ||
				m_dpCurrentGearType == CommonEnum.GEAR_TYPE.eGlider) ? true : false;
	}

	/// <summary>
	/// Works only for straight-line gear and only when the ALWAYS_FEVER skill is valid. KeepTime is
	/// set to the period length at the start and to 0 at the end, and the enchant flag is set or
	/// cleared to match.
	/// </summary>
	void SetupEnchantStateForStraightLineGear(bool start, float time = 0.0f)
	{
		if( IsStraightLineGear() == false ) {
			return;
		}

		Skill foundSkill = SkillManager.GetInstance().GetValidSkill( Skill.IDS.ALWAYS_FEVER);

		if (foundSkill == null) {
			return;
		}
		foundSkill.KeepTime = time;
		if (start)
		{
			DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Set(Asset_Common.EnchantState_TechniqueOfStatorLineFlight );
		}
		else
		{
			DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Clear(Asset_Common.EnchantState_TechniqueOfStatorLineFlight);
		}
	}
}
