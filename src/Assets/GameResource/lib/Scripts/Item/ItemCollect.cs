/*
 * Handles picking up an in-game item. Collect plays a sound, spawns a pooled hit effect, then
 * hides the item and runs the action configured for it. The instance path reads that action from
 * itemHelper and routes it by ActionType to methods that add score through ScoreManager, change
 * life or shields through LifeManager, or start a magnet through ActionController. The static
 * overloads serve DoLobbyItemAction, which looks up the action by item id in AssetTable; several
 * of them have empty bodies. Energy pickups rely on SetSyncEnergyBallIDWithCurrentGear having set
 * gearEnergyBallID and the sync flag beforehand.
 */
using UnityEngine;

using PathologicalGames;

using static Asset_Common;

/**
 * @file ItemCollect.cs
 * @brief アイテム収集関連の処理を行うスクリプト
 */ 
public class ItemCollect : MonoBehaviour
{
	/// <summary>
	/// When false, CollectItem treats the parent transform as the physics body and freezes its
	/// rigidbody, so a parent with a rigidbody must exist.
	/// </summary>
	public bool isSelfParent = false;
	public ItemHelper itemHelper;
	public Renderer itemRenderer;
	public Renderer m_itemFxRenderer;  // NGUI対応用にPackedSprite化したのでgameObjectの切り替え時にAnimationを再生しなければならない。
	public Transform spawnItemCollectFX;
	/// <summary>
	/// eMax means the item has no colour of its own; ActionEnergy then uses gearEnergyBallID and
	/// forces the sync flag on.
	/// </summary>
	public EnergyType itemEnergyBallID = EnergyType.eMax;
	public float despawnDelayTimeFX = 3.0f;
	/// <summary>
	/// Set by SetSyncEnergyBallIDWithCurrentGear, read by ActionEnergy, and reset to false there
	/// once a gauge has been added.
	/// </summary>
	[System.NonSerialized] public bool isSyncEnergyBallIDWithGear = false;
	[System.NonSerialized] public EnergyType gearEnergyBallID = EnergyType.eMax;
	public string m_SoundName;
	//--------------------------------------------------------
	[System.NonSerialized] public GameObject m_gameObject = null;
	private Transform m_transform = null;
	//--------------------------------------------------------
	///////////////////////////////////////////////////
	// ユーザー関数

	/**
	 *  @brief void Awake()
	 */ 
	void Awake()
	{
		m_gameObject = gameObject;
		m_transform = transform;
	}
	
	/**
	 *  @brief void OnDisable()
	 */ 
	void OnDisable()
	{
		// CollectItem turns this collider off, so turning it back on here lets the item be picked
		// up again the next time it is enabled.
		collider.enabled = true;
	}

	/**
	 *  @brief void Collect()
	 *  アイテムを捕獲した時に呼ばれる
	 */
	public void Collect()
	{
		// Audio and effect run first; CollectItem then disables the colliders and applies the
		// action.
		CollectAudio();
		CollectFX();
		CollectItem();
	}

	/**
	 *  @brief void CollectItem()
	 *  アイテムのプレファブを無効にする
	 */
	void CollectItem()
	{	
		// 再取得しないように コライダーを無効にする
		collider.enabled = false;
		
		// For child items the parent's rigidbody is made kinematic with gravity off, so the hidden
		// item stops moving.
		if(!isSelfParent)
		{
			Transform T = m_transform.parent.transform;
			T.rigidbody.useGravity = false;
			T.rigidbody.isKinematic = true;
		}
		if(itemRenderer)
		{
			itemRenderer.enabled = false;
		}
		if(m_itemFxRenderer) m_itemFxRenderer.enabled = false;

		// Dynamic items also disable the collider on the parent object; otherwise this object's
		// own collider is disabled a second time.
		GameObject go = (CheckDynamicItem()) ? (m_transform.parent.gameObject) : (gameObject);
		go.collider.enabled = false;

		// m_transform is passed through as the magnet's reference transform; other actions ignore
		// it.
		DoItemAction(go, m_transform);
	}


	
	/**
	 *  @brief void CollectFX()
	 *  アイテムを捕獲した時にけのはを出す
	 */
	void CollectFX()
	{
		if(spawnItemCollectFX == null) return;

		// Without an "FX" pool, no effect is spawned and collection still goes on.
		SpawnPool spawnPool = PoolManager.Pools[ "FX" ];
		if( null == spawnPool )
		{
			return;
		}

		// The effect is spawned by prefab name at the item position with no rotation.
		Transform spawn = spawnPool.Spawn( spawnItemCollectFX.name, m_transform.position, Quaternion.identity );

		if (spawn)
		{
			// プレファブ側で再生できなくなったので直接Animationを呼び出す
			PackedSprite packedSprite = spawn.GetComponent<PackedSprite>();

			if (packedSprite)
			{
				packedSprite.Hide(false);
				packedSprite.DoAnim(0);
			}
			else
			{ 
				Debug.LogWarning("[警告] ItemCollect : packedSprite == null");
			}
			
			// 尻尾の処理　これも設定されていないエフェクトは多いのでチェックを入れる。
			FxHelper fxHelper = spawn.GetComponent<FxHelper>();
			// The despawn delay comes from the effect's FxHelper when it has one, else from
			// despawnDelayTimeFX (3 seconds by default).
			if (fxHelper)
			{ 
				spawnPool.Despawn( spawn, fxHelper.despawnDelayTime );
			}
			else
			{
				spawnPool.Despawn( spawn, despawnDelayTimeFX );
			}
		}
	}
	
	void CollectAudio()
	{
		AudioManager tmp_audioManager = AudioManager.Instance;
		tmp_audioManager.Play(this.audio, m_SoundName, false);
	}

    // プレイヤー残量(self的な)エネルギーの色 と このアイテムのエナジーの色が一緒の場合 true
	public void SetSyncEnergyBallIDWithCurrentGear(EnergyType id)
	{
		gearEnergyBallID = id;

		// The flag is true only when the item's colour matches the gear's colour; an eMax item
		// matches only an eMax gear.
		isSyncEnergyBallIDWithGear = (itemEnergyBallID == id) ? (true) : (false);		
	}

	void DoItemAction(GameObject go, Transform other)
	{
		// 通常はここを通る
		ItemAction itemAction = itemHelper.GetItemAction();
		// With no action, the item is still hidden and its collider disabled, but nothing is
		// awarded.
		if (itemAction == null) return;
		
		switch (itemAction.m_type)
		{
		case ActionType.eScore:
			ActionScore(itemAction, go);
			break;
		case ActionType.eGold:
			ActionGold(itemAction, go);
			break;
		case ActionType.eEnergy:
			ActionEnergy(itemAction, go);
			break;
		case ActionType.eLife:
			ActionLife(itemAction, go);
			break;
		case ActionType.eParts:
			ActionPart(itemAction, go);
			break;
		case ActionType.eMagnet:
			ActionMagnet(itemAction, go, other);
			break;
		case ActionType.eShield:
			ActionShield(itemAction, go);
			break;
		case ActionType.eRush:
			ActionRush(itemAction, go);
			break;
		case ActionType.eGift:
			ActionGift(itemAction, go);
			break;

		}
	}

	// UIアイテム(ダミー)一覧から アクション
	public static void DoLobbyItemAction(string tid)
	{
		// Resolves item id to model, model to action name, and name to action; a missing step at
		// any point returns without doing anything. eDeliveryMagnet is handled only here.
		ItemModel itemModel = AssetTable.Instance.m_ItemTable.GetItemModel(tid);
		if (itemModel == null) return;
		if (string.IsNullOrEmpty(itemModel.action)) return;

		ItemAction itemAction = AssetTable.Instance.m_ItemActionTable.GetItemAction(itemModel.action);
		if (itemAction == null) return;

		switch (itemAction.m_type)
		{
		case ActionType.eScore:
			ActionScore(itemAction);
			break;

		case ActionType.eGold:
			ActionGold(itemAction);
			break;

		case ActionType.eEnergy:
			ActionEnergy(itemAction);
			break;

		case ActionType.eLife:
			ActionLife(itemAction);
			break;

		case ActionType.eParts:
			ActionPart(itemAction);
			break;

		case ActionType.eMagnet:
			ActionMagnet(itemAction);
			break;

		case ActionType.eShield:
			ActionShield(itemAction);
			break;

		case ActionType.eRush:
			ActionRush(itemAction);
			break;
		case ActionType.eGift:
			ActionGift(itemAction);
			break;
		case ActionType.eDeliveryMagnet:
			ActionDeliveryMagnet(itemAction);
			break;
		}
	}

	bool CheckDynamicItem()
	{
		return (itemHelper.m_itemPhyType == ItemPhysicType.eDynamic) ? true : false;
	}

	static void AddScoreItem(GameObject go, int score, bool isCount)
	{
		ScoreManager tmp_mgr = ScoreManager.Instance;
		tmp_mgr.AddScoreItem(score, isCount);
	}

	void ActionScore(ItemAction itemAction, GameObject go)
	{
		ScoreManager tmp_mgr = ScoreManager.Instance;
		tmp_mgr.AddScoreItem(itemAction.m_score, itemAction.m_isCount);

		// A nonzero m_percent also triggers the score multiplier action after the base score is
		// added.
		if (itemAction.m_percent != 0.0f)
		{
			tmp_mgr.DoActionScoreX(itemAction);
		}
	}

	static void ActionScore(ItemAction itemAction)
	{
	}

	void ActionGold(ItemAction itemAction, GameObject go)
	{
		int tmp_score = itemAction.m_score;

		// A positive m_inchantID adds the skill value to the score, e.g. m_score 10 with a skill
		// value of 5 gives 15.
		if (itemAction.m_inchantID > 0)
		{
			tmp_score += (int)SkillManager.GetInstance().GetValue(itemAction.m_inchantID);
		}
		AddScoreItem(go, tmp_score, itemAction.m_isCount);

		ScoreManager tmp_mgr = ScoreManager.Instance;
		tmp_mgr.DoActionGold(itemAction.m_value);
	}

	static void ActionGold(ItemAction itemAction)
	{
	}

	void ActionEnergy(ItemAction itemAction, GameObject go)
	{
		int tmp_score = itemAction.m_score;

		if (itemAction.m_inchantID > 0)
		{
			tmp_score += (int)SkillManager.GetInstance().GetValue(itemAction.m_inchantID);
		}

		int energyBallType = (int)itemEnergyBallID;

		// An item without its own colour takes the gear's colour and counts as synced.
		if (itemEnergyBallID == EnergyType.eMax)
		{
			energyBallType = (int)gearEnergyBallID;
			isSyncEnergyBallIDWithGear = true;
		}

		// パワーを取得した時 
		if (energyBallType == 2)
		{
			// スコアのみ加算して、ゲージは加算しない
			ScoreManager tmp_mgr = ScoreManager.Instance;
			// Energy type 2 only adds score; no gauge is charged for it.
			tmp_mgr.AddScoreItem(tmp_score, itemAction.m_isCount);
			
		}
		else
		{
			if(isSyncEnergyBallIDWithGear== true)
			{
				// ボーナスゲージ判定
				if(itemAction.m_inchantID == 601 ||
				   itemAction.m_inchantID == 602)
				{
					// The synced bonus multiplies the score, e.g. tmp_score 10 with a = 2 gives 10
					// + 20 = 30.
					int a = (int)SkillManager.GetInstance().GetValue(604);
					if(a > 0)
					{
						tmp_score =  tmp_score + (tmp_score * a);
					}
				}
			}


			// 通常 エナジータイプなどを格納
			ScoreManager tmp_mgr = ScoreManager.Instance;
			// energyBallType indexes energyBalls directly, so an eMax taken from the gear must
			// still be a valid index.
			EnergyBall tmp_ball = tmp_mgr.energyBalls[energyBallType];
			// The ball stores the base m_score, not the score raised by skills or the bonus.
			tmp_ball.score				= itemAction.m_score;
			tmp_mgr.AddScoreItem(tmp_score, itemAction.m_isCount);

			// A percent of exactly 100 adds a charge pack instead of filling the gauge.
			if (itemAction.m_percent == 100.0f)
			{
				UIPlayManager.Instance.IncreaseDirectlyChargePackCount();
			}
			else
			{
				if (isSyncEnergyBallIDWithGear == true)
				{
					int stuck = 0;

					// m_value takes precedence over m_percent; e.g. availableGauge 200 with
					// m_percent 25 gives a gauge of 50.
					if(itemAction.m_value != 0)
					{
						stuck = itemAction.m_value;
					}
					else if (itemAction.m_percent != 0.0f)
					{
						float value = tmp_ball.availableGauge * (itemAction.m_percent / 100.0f);
						stuck = (int)value;
					}

					tmp_ball.gauge = stuck;
					
					tmp_mgr.AddEnergyGauge(tmp_ball);
					// Cleared so that the next item needs a fresh sync, unless it is an eMax item.
					isSyncEnergyBallIDWithGear = false;
				}
			}
		}
	}
				
#region セーブデータ全体マグネットアイテム取得処理

	/**
	 *  @brief void ActionEnergy()
	 *  セーブデータ全体に加算する、ロビー画面専用処理
	 */
	static void ActionEnergy(ItemAction itemAction)
	{	
		PlayerDataBase_FieldChar tmp_fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (tmp_fieldCharDB == null) return;
		
		// 通常はここを通る
		if(itemAction.m_percent == 100.0f)
		{
			// In the lobby, 100 percent adds all charge packs; any other percent fills the gauge
			// of the current gear's energy type.
			UIPlayManager UI_mgr = UIPlayManager.Instance;
			UI_mgr.IncreaseAllChargePack();
		}
		else
		{
			// 通常ここは通らない
			EnergyType currentGearEnergyType = tmp_fieldCharDB.m_fieldChar.m_components.m_myGearControl.GetCurrentGearEnergyBallType();
			ScoreManager.Instance.SetupGearGaugeFull(currentGearEnergyType);
		}
	}
#endregion

	void ActionLife(ItemAction itemAction, GameObject go)
	{
		int tmp_score = itemAction.m_score;

		if (itemAction.m_inchantID > 0)
		{
			tmp_score += (int)SkillManager.GetInstance().GetValue(itemAction.m_inchantID);
		}
		AddScoreItem(go, tmp_score, itemAction.m_isCount);

		LifeManager tmp_mgr = LifeManager.Instance;
		// The instance path passes false to DoActionLife, while the lobby version passes true.
		tmp_mgr.DoActionLife(itemAction.m_value, false);
	}

	static void ActionLife(ItemAction itemAction)
	{
		LifeManager tmp_mgr = LifeManager.Instance;
		tmp_mgr.DoActionLife(itemAction.m_value, true);
	}

	void ActionPart(ItemAction itemAction, GameObject go)
	{
		ScoreManager mgr = ScoreManager.Instance;
		// Part count is applied before the score is added.
		mgr.DoActionPart(itemAction.m_value);

		int tmp_score = itemAction.m_score;

		if (itemAction.m_inchantID > 0)
		{
			tmp_score += (int)SkillManager.GetInstance().GetValue(itemAction.m_inchantID);
		}
		AddScoreItem(go, tmp_score, itemAction.m_isCount);
	}

	static void ActionPart(ItemAction itemAction)
	{
	}

	void ActionMagnet(ItemAction itemAction, GameObject go, Transform other)
	{
		ActionController tmp_mgr = ActionController.Instance;
		tmp_mgr.DoActionMagnet(itemAction, other);
		AddScoreItem(go, itemAction.m_score, itemAction.m_isCount);
	}

	static void ActionMagnet(ItemAction itemAction)
	{
	}

	void ActionShield(ItemAction itemAction, GameObject go)
	{
		LifeManager tmp_mgr = LifeManager.Instance;
		
		// A nonzero m_value gives DoActionShield; otherwise a positive m_time gives a timed
		// shield; with neither, only score is added.
		if (itemAction.m_value != 0)
		{
			tmp_mgr.DoActionShield(itemAction);
		}
		else if (itemAction.m_time > 0.0f)
		{
			tmp_mgr.DoActionTimeShield(itemAction);
		}
		AddScoreItem(go, itemAction.m_score, itemAction.m_isCount);
	}

	static void ActionShield(ItemAction itemAction)
	{
		LifeManager tmp_mgr = LifeManager.Instance;
		
		if (itemAction.m_value != 0)
		{
			tmp_mgr.DoActionShield(itemAction);
		}
		else if (itemAction.m_time > 0.0f)
		{
			tmp_mgr.DoActionTimeShield(itemAction);
		}
	}

	void ActionRush(ItemAction itemAction, GameObject go)
	{
		// Rush adds only its score here.
		AddScoreItem(go, itemAction.m_score, itemAction.m_isCount);
	}

	static void ActionRush(ItemAction itemAction)
	{
	}
	
	void ActionGift(ItemAction itemAction, GameObject go)
	{
		ScoreManager tmp_mgr = ScoreManager.Instance;
		tmp_mgr.DoActionGift(itemAction.m_value);
		AddScoreItem(go, itemAction.m_score, itemAction.m_isCount);
	}
	
	static void ActionGift(ItemAction itemAction)
	{
	}

	static void ActionDeliveryMagnet(ItemAction itemAction)
	{
		PlayerDataBase_FieldChar tmp_fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (tmp_fieldCharDB == null) return;
		// Only sets the IsDeliverMaster flag on the field character skill, and returns when no
		// field character data exists.
		tmp_fieldCharDB.m_fieldCharSkill.IsDeliverMaster = true;	
	}
}
