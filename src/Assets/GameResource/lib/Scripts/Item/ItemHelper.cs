/*
 * Runs one pooled field item from reuse to pickup or despawn. Reused resets it when it is taken
 * from the pool: it sets the physics mode from isUseGravity, spawns an effect from the "FX" pool,
 * starts the short magnet delay and starts a repeating distance check. Update drives the magnet
 * state machine from the flags on ActionController. The distance check returns the item to the
 * "Item" pool when its despawn deadline passes or when the player gets too far ahead. CollisionHit
 * records the pickup, and OnDisable puts physics and timers back so the instance can be reused.
 */
using UnityEngine;

using System;
using System.Collections;

using static Asset_Common;
using PathologicalGames;
/**
 * @file ItemHelper.cs
 * @brief アイテム関連の処理を行うスクリプト
 */
 
 /**
 * @class ItemHelper
 * アイテム関連の処理を行う
 */
public class ItemHelper : MonoBehaviour
{
	/// <summary>
	/// The magnet steps switch the layer of this object's gameObject on Enter and put it back on
	/// Exit.
	/// </summary>
	public ItemCollect m_itemCollect;
	public MissionType m_missionType = MissionType.eCollectItem;
	public Transform m_itemRenderer;
	public Transform[] enableColliderList;
	public bool isUseGravity;
	public ItemPhysicType m_itemPhyType;
	/// <summary>
	/// This is an absolute Time.time deadline, and 0 means no deadline. SetDespawnTime sets it, and
	/// it is cleared when it fires and in OnDisable.
	/// </summary>
	public float m_despawnTime;
	public Transform itemHelperFxPrefab;
	internal Transform m_itemHelperFx;
	/// <summary>
	/// For this many seconds after Reused, UpdateActionMagnet ignores the magnet flags.
	/// </summary>
	private float m_delayActionMagnetTime = 0.4f;
	
	[System.NonSerialized] public bool m_isCollision = false;
	/// <summary>
	/// This stays true while DelayActionMagnetTime is waiting, and UpdateActionMagnet returns early
	/// while it is set.
	/// </summary>
	[System.NonSerialized] public bool m_delayActoinMagnet = true;
	[System.NonSerialized] public string m_tid;
	[System.NonSerialized] public	int m_pid;
	/// <summary>
	/// Holds the current magnet step: eNone, then eEnter, then eDo, then eExit, then back to eNone.
	/// </summary>
	[System.NonSerialized] public CommonEnum.ACTION_STEP m_itemActionStep;
	[System.NonSerialized] public Action_Magnet m_itemActionMagnet = new Action_Magnet();
	[System.NonSerialized] public Transform m_transform = null;
	[System.NonSerialized] public GameObject m_gameObject = null;

	private float m_repeatTime = 0.1f;
	/// <summary>
	/// The player must be more than this many units ahead on x before the distance check despawns
	/// the item.
	/// </summary>
	private float m_outDistance = 10f;


	/// <summary>
	/// Reused stores the creator, CollisionHit uses it to pick the log type, and OnDisable resets
	/// it to eNone.
	/// </summary>
	private ObjectType m_typeCreator;

	/**
	 *  @brief void OnDestroy()
	 */
	void OnDestroy()
	{
		itemHelperFxPrefab = null;
		m_itemHelperFx = null;
		m_itemActionMagnet = null;
		EndDistanceChecking();
	}

	/**
	 *  @brief void OnDisable()
	 */
	void OnDisable()
	{
		// Outside the play scene nothing is restored.
		if (!GameState.IsPlayScene()) return;

		DespawnItemHelperFX();
		StopCoroutine("DelayActionMagnetTime");
		
		// Restores the same gravity and kinematic pair that Reused set, which undoes any
		// ActiveGravity call, so the pooled instance comes back in its configured mode.
		Rigidbody tmp_rigidbody = rigidbody;
		if (isUseGravity == true)
		{
			tmp_rigidbody.useGravity	= true;
			tmp_rigidbody.isKinematic	= false;
		}
		else
		{
			tmp_rigidbody.useGravity	= false;
			tmp_rigidbody.isKinematic	= true;
		}
		collider.enabled		= true;
		// Clears any old deadline so a reused instance is not despawned by a previous timer.
		m_despawnTime = 0f;
		EndDistanceChecking();
		m_typeCreator = ObjectType.eNone;
	}

	/**
	 *  @brief void Update()
	 */
	void Update()
	{
		UpdateActionMagnet();
	}

	/**
	 *  @brief void CollisionHit()
	 */
	public void CollisionHit()
	{
		// Once this is set, the magnet steps stop calling Enter, Do and Exit for this item.
		m_isCollision = true;

		// FieldItem エフェクトけす
		EnablePackedSpriteRenderer(false, m_itemHelperFx);

		PlayerDataBase dataBase = PlayerDataBase.Instance;
		
		dataBase.m_fieldMissionDB.CheckMission(m_missionType, m_pid);
		dataBase.m_fieldItemDB.AddItem(m_pid);
		
		if (m_pid == 4) {
			ItemAction tmp_itemAction = GetItemAction();
			DB_PlayScene.Instance.PlayLog(43, tmp_itemAction.m_value);
		}
		// The log type depends on both the pid and the creator recorded by Reused.
		DB_PlayScene.Instance.PlayLog(DB_PlayLog.GetTypeForGetItem(m_pid, m_typeCreator), 1);
	}

	// オブジェクト再利用時 呼び出す
	/**
	 *  @brief void Reused()
	 */
	public void Reused(string tid, ObjectType creator, int pid = -1)
	{
		// Reused has to cache these first, because Despawn sets m_transform to null and
		// SpawnItemHelperFX and the distance check read it.
		m_transform = transform;
		m_gameObject = gameObject;

		m_tid = tid;
		// The default of -1 means the pid is looked up from the tid.
		m_pid = (pid == -1) ? AssetTable.Instance.m_ItemTable.GetItemPID(tid) : pid;
		
		Rigidbody tmp_rigidbody = rigidbody;
		tmp_rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		if (isUseGravity == true)
		{
			tmp_rigidbody.useGravity   = true;
			tmp_rigidbody.isKinematic	 = false;
		}
		else
		{
			tmp_rigidbody.useGravity	= false;
			tmp_rigidbody.isKinematic	= true;
		}
	
		m_isCollision = false;
		
		SpawnItemHelperFX();
		m_itemActionStep = CommonEnum.ACTION_STEP.eNone;
		m_itemActionMagnet.Init();
		// Passes the physics settings that were just chosen above to the magnet action.
		m_itemActionMagnet.SetBackupRigidbody(tmp_rigidbody.useGravity, tmp_rigidbody.isKinematic, tmp_rigidbody.interpolation);
		// Stopping before starting restarts the full delay on every reuse instead of running two
		// coroutines.
		StopCoroutine("DelayActionMagnetTime");
		StartCoroutine("DelayActionMagnetTime");
		
		ItemRendererTurnOn(true);

		ItemColliderTurnOn(true);
		
		StartDistanceChecking();

		if (m_pid == 4) {
			ItemAction tmp_itemAction = GetItemAction();
			DB_PlayScene.Instance.PlayLog(42, tmp_itemAction.m_value);
		}
		DB_PlayScene.Instance.PlayLog(DB_PlayLog.GetTypeForSpawnItem(m_pid, creator), 1);
		m_typeCreator = creator;
	}

	public void ActiveGravityForMoment()
	{
		// Items that already use gravity are left alone. Otherwise the item stays dynamic until
		// OnDisable or the next Reused sets the mode again.
		if (isUseGravity) return;
		
		ActiveGravity();
	}

	private void ActiveGravity()
	{
		rigidbody.useGravity	= true;
		rigidbody.isKinematic	= false;
	}

	/**
	 *  @brief void EnablePackedSpriteRenderer()
	 */
	void EnablePackedSpriteRenderer(bool on, Transform rend)
	{
		// Does nothing when the transform is null or has no PackedSprite.
		if (rend == null) return;
		
		PackedSprite tmp_spr = rend.GetComponent<PackedSprite>();
		if (tmp_spr == null) return;

		// Renderer非表示（実際は表示されてないがAnimeは再生される）
		tmp_spr.renderer.enabled = on;
		
		if (on)
		{
			// Animation!
			tmp_spr.DoAnim(0);
		}
	}

	/**
	 *  @brief void ItemRendererTurnOn()
	 */
	public void ItemRendererTurnOn(bool on)
	{
		EnablePackedSpriteRenderer( on, m_itemRenderer );
		EnablePackedSpriteRenderer( on, m_itemHelperFx );
	}
	
	/**
	 *  @brief void ItemColliderTurnOn()
	 */
	public void ItemColliderTurnOn(bool on)
	{
		// Every entry must have a collider component.
		for (int i = 0; i < enableColliderList.Length; ++ i) {
			enableColliderList[i].collider.enabled = on;
		}
	}
	
	/**
	 *  @brief void GetItemAction()
	 */
	public ItemAction GetItemAction()
	{
		ItemModel tmp_itemModel = AssetTable.Instance.m_ItemTable.GetItemModelForPID(m_pid);
		// Returns null when no item model matches the current pid.
		if (tmp_itemModel == null) return (null);
		
		return (AssetTable.Instance.m_ItemActionTable.GetItemAction(tmp_itemModel.action));
	}
	
	/**
	 *  @brief void SpawnItemHelperFX()
	 */
	void SpawnItemHelperFX()
	{
		if (itemHelperFxPrefab == null) {
			return;
		};
		
		SpawnPool pool = PoolManager.Pools[ "FX" ];

		if( null == pool )
		{
			return;
		}
		
		// 誤動作対応
		if (m_itemHelperFx) {
			AttachToOriginalPoolPos(pool);
		}
		
		m_itemHelperFx = pool.Spawn( itemHelperFxPrefab.name, m_transform.position, Quaternion.identity );

		if (m_itemHelperFx)
		{
			// プレファブ側で再生できなくなったので直接Animationを呼び出す
			PackedSprite packedSprite = m_itemHelperFx.GetComponent<PackedSprite>();
			
			if (packedSprite)
			{
				packedSprite.Hide(false);
				packedSprite.DoAnim(0);
				
				// The effect is parented to the item only when its PackedSprite is found, so it
				// follows the item.
				m_itemHelperFx.parent = m_transform;
				m_itemHelperFx.localPosition = Vector3.zero;
				m_itemHelperFx.localRotation = Quaternion.identity;
			}
			else
			{
				Debug.LogWarning("[警告] ItemCollect : packedSprite == null");
			}
		}
	}


	/**
	 *  @brief void DespawnItemHelperFX()
	 */
	void DespawnItemHelperFX()
	{
		// Returns when there is no effect or it is already inactive.
		if ((m_itemHelperFx == null) || (m_itemHelperFx.gameObject.activeSelf == false)) {
			return;
		}
		
		SpawnPool pool = PoolManager.Pools[ "FX" ];
		
		if(pool == null)
		{ 	
			return;
		}

		// The effect is moved back under the pool before it is despawned, so it is not left under
		// the item.
		AttachToOriginalPoolPos(pool);
		
		if(pool.IsSpawned(m_itemHelperFx))
		{ 	
			pool.Despawn(m_itemHelperFx);
		} 

		m_itemHelperFx = null;
	}

	/**
	/// <summary>
	/// Attaches to original pool pos.
	/// </summary>
	 */
	void AttachToOriginalPoolPos(SpawnPool pool)
	{
		// An effect that has a parent but is inactive in the hierarchy is left where it is. An
		// effect without a parent is always moved under the pool.
		if (m_itemHelperFx.parent != null) {
			GameObject go = m_itemHelperFx.gameObject;
			if (!go.activeInHierarchy) return;
		}
		m_itemHelperFx.parent		= pool.transform;
		m_itemHelperFx.localPosition	= Vector3.zero;
		m_itemHelperFx.localRotation	= Quaternion.identity;
	}
	
	/**
	/// <summary>
	/// Delays the item magnet effect.
	/// 磁石によるマグネットアイテムを無効にする期間
	/// </summary>
	 */
	private IEnumerator DelayActionMagnetTime()
	{
		m_delayActoinMagnet = true;
		yield return new WaitForSeconds (m_delayActionMagnetTime);
		m_delayActoinMagnet = false;
	}
	
	/**
	/// <summary>
	/// Updates the action magnet.
	/// </summary>
	 */
	void UpdateActionMagnet()
	{
		// Example: the magnet flag turns on. In frame 1 the step goes from eNone to eEnter, the
		// eEnter case moves it to eDo and calls Enter. In frame 2 it calls Do. When both flags
		// turn off, the step becomes eExit, Exit runs and the step goes back to eNone. The next
		// frame then returns at the check below.
		if (m_delayActoinMagnet) return;

		ActionController tmpActionCont = ActionController.Instance;
		bool tmp_isMagnet = tmpActionCont.m_isActionMagnetTime;
		bool tmp_isMagnetGear =  tmpActionCont.m_isActionMagnetGearTime;
		
		if (tmp_isMagnet == false && tmp_isMagnetGear == false && m_itemActionStep == CommonEnum.ACTION_STEP.eNone) return;
		
		if (tmp_isMagnet == true || tmp_isMagnetGear == true) {
			if (m_itemActionStep == CommonEnum.ACTION_STEP.eNone) {
				m_itemActionStep = CommonEnum.ACTION_STEP.eEnter;
			}
		}
		
		// When both flags are off, an eNone step has already returned above, so eExit is reached
		// only from eEnter or eDo.
		if (tmp_isMagnet == false && tmp_isMagnetGear == false) {
			m_itemActionStep = CommonEnum.ACTION_STEP.eExit;
		}

		switch (m_itemActionStep)
		{
		case CommonEnum.ACTION_STEP.eEnter:
			m_itemActionStep = CommonEnum.ACTION_STEP.eDo;
			m_itemCollect.m_gameObject.layer = 29;

			// プレイヤーのセンターの取得
			if (m_isCollision == false)
			{
				PlayerDataBase_FieldChar tmpPlayerFieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;

				if (tmpPlayerFieldCharDB != null)
				{
					float tmp_center = 0.0f;
					
					// The y of the controller's center is passed as an offset, and it stays 0 when
					// there is no controller.
					CharacterController characterController = tmpPlayerFieldCharDB.m_fieldChar.m_components.m_myController.controller;
					
					if (characterController)
					{
						tmp_center = characterController.center.y;
					}
					// マグネットのEnter()
					m_itemActionMagnet.Enter(tmpPlayerFieldCharDB.m_fieldChar.m_dpInstTransform, m_transform, tmp_center);
				}
			}
			break;

		case CommonEnum.ACTION_STEP.eDo:	// マグネットによる　アイテム吸い寄せ処理を行う
			if (m_isCollision == false)
			{
				m_itemActionMagnet.Do();
			}
			break;

		case CommonEnum.ACTION_STEP.eExit: // マグネット終了処理をおこなう
			m_itemActionStep = CommonEnum.ACTION_STEP.eNone;
			m_itemCollect.m_gameObject.layer = 9;
			if (m_isCollision == false)
			{
				m_itemActionMagnet.Exit();
			}
			break;
		}
	}
	
	/**
	 *  @brief StartDistanceChecking()
	 */
	private void StartDistanceChecking()
	{
		// The guard stops a second InvokeRepeating from being started by repeated Reused calls.
		if (IsInvoking("UpdateDistanceChecking")) return;
		// The first check runs after 1 second, then every m_repeatTime, which is 0.1 s.
		InvokeRepeating("UpdateDistanceChecking", 1.0f, m_repeatTime);

	}
	
	/**
	 *  @brief UpdateDistanceChecking()
	 */
	private void UpdateDistanceChecking()
	{
		// A despawn deadline that has passed takes priority over the distance test.
		if (CheckDespawnTime() == true) return;

		// 一定距離離れたらDespawnする
		PlayerDataBase_FieldChar tmp_playerDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (tmp_playerDB == null) return;
		
		if (tmp_playerDB.m_fieldChar.m_dpInstTransform == null) return;
		
		float tmp_posX = tmp_playerDB.m_fieldChar.m_dpInstTransform.position.x;
		float tmpItemX = m_transform.position.x;
		
		// The item despawns only when the player is past it on +x. For example, with the player at
		// x 25 and the item at x 14, the delta is 11, which is more than 10, so it despawns. With
		// the item at x 16 the delta is 9 and it stays.
		if (tmp_posX <= tmpItemX) {
			return;
		}
		
		float tmp_delta = tmp_posX - tmpItemX;
		
		if (tmp_delta <= m_outDistance) {
			return ;
		}
		
		Despawn();
	}
	
	/**
	 *  @brief void EndDistanceChecking()
	 */
	private void EndDistanceChecking()
	{
		if( IsInvoking( "UpdateDistanceChecking" ) )
		{
			CancelInvoke( "UpdateDistanceChecking" );
		}
	}
	
	/**
	 *  @brief void Despawn()
	 */
	private void Despawn()
	{
		// エフェクトのDespawn
		DespawnItemHelperFX();
		
		// A null m_transform means the item was already returned, so repeated calls only touch the
		// effect.
		if (m_transform == null) return;
		
		// アイテムのDespawn
		SpawnPool pool = PoolManager.Pools["Item"];
		if(pool)
		{
			// The local position is zeroed before the item goes back to the pool.
			m_transform.localPosition = Vector3.zero;
			
			pool.Despawn(m_transform);
		}
		m_transform = null;
	}
	
	/**
	 *  @brief bool CheckDespawnTime()
	 */
	private bool CheckDespawnTime()
	{
		if (m_transform == null) return (false);
		// A deadline of 0 means no timed despawn is pending.
		if (m_despawnTime == 0f) return (false);
		if (m_despawnTime < Time.time)
		{
			Despawn();
			m_despawnTime = 0f;
			return true;
		}
		return false;
	}

	/**
	 *  @brief void SetDespawnTime()
	 *  @param[in] float delayTime
	 */
	public void SetDespawnTime(float delayTime)
	{
		// delayTime is relative. For example, at Time.time 30 with a delay of 5 the deadline is
		// 35. It is checked only by the distance timer, so it fires on the first 0.1 s tick after
		// 35 once checking has started.
		m_despawnTime = Time.time + delayTime;
	}
}
