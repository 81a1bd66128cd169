using UnityEngine;
using System.Collections;

/// <summary>
/// スコア計算.
/// </summary>
public class ScoreManager : MonoBehaviour {

	/// <summary>
	/// The energy balls.
	/// </summary>
	public EnergyBall[] energyBalls;
	
	/// <summary>
	/// コンボ時の加点
	/// </summary>
	public int comboScore = 300;
	
	/// <summary>
	/// 黄金箱
	/// </summary>
	public int coinBoxScore = 1000;
	
	/// <summary>
	/// 敵（バリキ笛吹無しの勘定）
	/// </summary>
	public int zombieScore = 1000;
	
	/// <summary>
	/// おつかい
	/// </summary>
	public int deliveryScore = 5000;
	
	/// <summary>
	/// 1メートルあたりのスコア加算
	/// </summary>
	public int perMeter = 50;
	
	/// <summary>
	/// 盾のコンボ特化スキル用 追加コンボ数
	/// </summary>
	public int m_addShieldComboCount = 1;

	/// <summary>
	/// アイテム動作時のスコア倍率
	/// </summary>
	[System.NonSerialized]
	public int	m_act_scoreX = 1;

	/// <summary>
	/// The m_total item count.
	/// </summary>
	[System.NonSerialized]
	public int m_totalItemCount;

	/// <summary>
	/// The m_act_part count.
	/// </summary>
	[System.NonSerialized]
	public int m_act_partCount;

	/// <summary>
	/// The m_act_gift point count.
	/// </summary>
	[System.NonSerialized]
	public int m_act_giftPointCount;

	
	/// <summary>
	/// The m_color HUD combo count font.
	/// </summary>
	public Color32 m_colorHUDComboCountFont;
	
	/// <summary>
	/// The m_color HUD combo score font.
	/// </summary>
	public Color32 m_colorHUDComboScoreFont;
	
	/// <summary>
	/// The m_color HUD score font.
	/// </summary>
	public Color32 m_colorHUDScoreFont;


	/// <summary>
	/// プレイ時間計測
	/// </summary>
	public float m_dpPlayTime;
	private float m_timePlayStart;
	
	/// <summary>
	/// The m_total add score.
	/// </summary>
	public int m_totalAddScore
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _totalAddScore ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _totalAddScore, value ); }
	}
	private long		_totalAddScore;

	/// <summary>
	/// The m_total score.
	/// </summary>
	public int m_totalScore
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _totalScore ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _totalScore, value ); }
	}
	private long		_totalScore;
	
	/// <summary>
	/// The m_distance score.
	/// </summary>
	public int m_totalDistanceScore
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _totalDistanceScore ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _totalDistanceScore, value ); }
	}
	private long		_totalDistanceScore;
	
	/// <summary>
	/// The m_total_earning score.
	/// </summary>
	public int m_totalEarningScore
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _totalEarningScore ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _totalEarningScore, value ); }
	}
	private long		_totalEarningScore;
	
	/// <summary>
	/// The m_total_combo score.
	/// </summary>
	public int m_totalComboScore
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _totalComboScore ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _totalComboScore, value ); }
	}
	private long		_totalComboScore;
	
	/// <summary>
	/// The m_total_delivery score.
	/// </summary>
	public int m_totalDeliveryScore
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _totalDeliveryScore ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _totalDeliveryScore, value ); }
	}
	private long		_totalDeliveryScore;
	
	/// <summary>
	/// The m_total_gold_count.
	/// </summary>
	public int m_uiTotalGoldCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _uiTotalGoldCount ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _uiTotalGoldCount, value ); }
	}
	private long		_uiTotalGoldCount;
	
	/// <summary>
	/// The m_get_field_coin.
	/// </summary>
	public int m_getFieldGoldCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _getFieldGoldCount ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _getFieldGoldCount, value ); }
	}
	private long		_getFieldGoldCount;
	
	/// <summary>
	/// The m_get_reward_gold.
	/// </summary>
	public int m_getRewardGoldCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _getRewardGoldCount ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _getRewardGoldCount, value ); }
	}
	private long		_getRewardGoldCount;
	
	/// <summary>
	/// The m_combo cannon count.
	/// </summary>
	public int m_comboCannonCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _comboCannonCount ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _comboCannonCount, value ); }
	}
	private long		_comboCannonCount;
	
	
	/// <summary>
	/// The m_combo count.
	/// </summary>
	public int m_comboCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _comboCount ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _comboCount, value ); }
	}
	private long		_comboCount;


	/// <summary>
	/// コンボ合計数
	/// </summary>
	public int m_totalComboCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _totalComboCount ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _totalComboCount, value ); }
	}
	private long		_totalComboCount;
	
	
	/// <summary>
	/// The m_total delivery count.
	/// </summary>
	public int m_totalDeliveryCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _totalDeliveryCount ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _totalDeliveryCount, value ); }
	}
	private long		_totalDeliveryCount;


	// 得点報酬
	/// <summary>
	/// The m_get_score_reward_gold_count.
	/// </summary>
	public int m_getScoreRewardGoldCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl( _getScoreRewardGoldCount ); }
		set { NMSSSV.CNmssSvWrapper.setnvl( _getScoreRewardGoldCount, value ); }
	}
	private long _getScoreRewardGoldCount;



	public static ScoreManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
				if(instance == null)
				{
					instance = new GameObject("ScoreManager", typeof(ScoreManager)).GetComponent<ScoreManager>();
				}
			}
			return instance;
		}
	}
	private static ScoreManager instance = null;
	
		
	/// <summary>
	/// The m_buff data.
	/// </summary>
	private	GameData_Buff m_buffData;



	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() 
	{
		m_buffData = GameDataBase.Instance.m_buffData;
	}
	
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		// フィールド外は処理しない
		if ( PlayerDataBase.Instance.m_fieldCharDB       == null ){ return; }
		
		AssignSecureValue();
		
		Resetup();
	}
	
	
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		ReleaseSecureValue();
		
		m_buffData = null;
		
		instance = null;	// 回収
	}
	
	
	/// <summary>
	/// Resetup this instance.
	/// </summary>
	public	void	Resetup()
	{
		// カウンタクリア
		ClearAllCounting();
	}

	/// <summary>
	/// セキュアデータの代入.
	/// </summary>
	private void AssignSecureValue()
	{
        _totalAddScore = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _totalScore = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _totalDistanceScore = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _totalEarningScore = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _totalComboScore = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _totalDeliveryScore = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _uiTotalGoldCount = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _getFieldGoldCount = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _getRewardGoldCount = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _comboCannonCount = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _comboCount = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
        _totalComboCount = NMSSSV.CNmssSvWrapper.ctsvar(3);
        _totalDeliveryCount = NMSSSV.CNmssSvWrapper.ctsvar(3);
        _getScoreRewardGoldCount = NMSSSV.CNmssSvWrapper.ctsvar(	3 );
	}
	
	
	/// <summary>
	/// セキュアデータの解放.
	/// </summary>
	private void ReleaseSecureValue()
	{
		NMSSSV.CNmssSvWrapper.rlsvar( _totalAddScore );
		NMSSSV.CNmssSvWrapper.rlsvar( _totalScore );
		NMSSSV.CNmssSvWrapper.rlsvar( _totalDistanceScore );
		NMSSSV.CNmssSvWrapper.rlsvar( _totalEarningScore );
		NMSSSV.CNmssSvWrapper.rlsvar( _totalComboScore );
		NMSSSV.CNmssSvWrapper.rlsvar( _totalDeliveryScore );
		NMSSSV.CNmssSvWrapper.rlsvar( _uiTotalGoldCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _getFieldGoldCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _getRewardGoldCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _comboCannonCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _comboCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _totalComboCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _totalDeliveryCount );
		NMSSSV.CNmssSvWrapper.rlsvar( _getScoreRewardGoldCount );
	}
	
	
	/// <summary>
	/// Clears all.
	/// </summary>
	public	void   ClearAll()
	{
		// アクション初期化
		ClearActions();

		// コルーチン停止
		StopAllCoroutines();
	}
	
	
	#region energyball
	/// <summary>
	/// Adds the energy gauge.
	/// </summary>
	/// <param name='eb'>
	/// Eb.
	/// </param>
	public void AddEnergyGauge(EnergyBall eb)
	{
		// ゲージの増加 2012/07/06変更
		eb.gauge = m_buffData.AddEnergy(eb.gauge);

		// ゲージの増加を数える（全体のカウント処理で管理）
		CountingEnergyTankGauge(eb);
	}
	#endregion energyball
	
	
	#region score
	/// <summary>
	/// コンボスコア
	/// </summary>
	/// <remarks>
	/// コンボの数が2以上になるとコンボボーナスが付く。
	/// </remarks>
	/// <param name='score'>
	/// Score.
	/// </param>
	private	int		GetComboScore(int score)
	{
		if( m_comboCount > 0 )
		{
			return score * GetActionScoreX() * (m_comboCount - 1);
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// 合計スコアに加算.
	/// </summary>
	/// <param name="addScore">Add score.</param>
	public void AddTotalScore( int addScore )
	{
		// バフ補正
		addScore = m_buffData.AddScore( addScore );

	    SkillManager skillManager = SkillManager.GetInstance();
		float percent = 0f;
	    percent = skillManager.GetValue(804);		// スコア稼ぎ（無敵判定。どの状態でも発動）
		m_inchantAddScorePercentList.Add( percent );

		// マジック
		if( LifeManager.Instance.HasTimeShield ){
	    	percent = skillManager.GetValue(303);
			m_inchantAddScorePercentList.Add( percent );
		}


		
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if(fieldCharDB != null){
			FieldCharInstance	charInstance = fieldCharDB.m_fieldChar.m_components;
		

			// 空中
			bool	isAir = charInstance.m_myGearControl.m_isAir;
			// ジャンプ状態
			bool	isJump = charInstance.m_myController.IsJumping();

			// 空中時、ジャンプ時
			if( isAir || isJump ){
				percent = skillManager.GetValue(802);
				m_inchantAddScorePercentList.Add( percent );
			}
			
			// ギアが走り状態
			if( charInstance.m_myGearControl.IsGearHoldTime && charInstance.m_myGearControl.IsStraightLineGear() ){
		    	percent = skillManager.GetValue(803);	
				m_inchantAddScorePercentList.Add( percent );
			}
			
		}
		
		// ファイアブーツ
		PlayerDataBase_FieldBots fieldBotDB = PlayerDataBase.Instance.m_fieldBotDB;
		if(fieldBotDB != null){
			bool	isEquip = fieldBotDB.IsExistBot( FieldBotsData.KIND.FIRE );
			if( isEquip ){
		    	percent = skillManager.GetValue(502);
				m_inchantAddScorePercentList.Add( percent );
			}
		}

		// エンチャント共通情報制御を取得
	    DB_EnchantCommonInfo EnchantState = DB_PlayScene.Instance.m_EnchantCommonDB;
		// 2013/07/19追加 新エンチャント：ブースト
		if(	EnchantState.EnchantState.IsOn(Asset_Common.EnchantState_InjuryFightingSpirit) ){
			percent = skillManager.GetValue(1002);
			m_inchantAddScorePercentList.Add( percent );
		}		
		
		// 2013/07/19追加 新エンチャント：力の解放
		if(	EnchantState.EnchantState.IsOn(Asset_Common.EnchantState_RunningOfFury) ){
			float	strength = skillManager.GetValue(1003);
			if( strength > 0 ){
				int lostLifeCount = LifeManager.Instance.GetLostLifeCount();
			    lostLifeCount = lostLifeCount / 2;
				float addPercent = lostLifeCount * strength;
				m_inchantAddScorePercentList.Add( addPercent );
			}
		}		
		
		
		float sumPercent = 0;
		for ( int i = 0,	end = m_inchantAddScorePercentList.size; i < end; i++ ) {
			sumPercent += m_inchantAddScorePercentList[ i ];
		}
		
		int addValue = Mathf.CeilToInt( addScore * (sumPercent * 0.01f ) );

	    addScore += addValue;
		
		// スコア
		m_totalAddScore = addScore;
		m_totalScore += addScore;
		
		// 画面へスコア表示
		DisplayUI_Score();

		// ミッション評価（単発でのスコア総量）
		CheckMissionScore(addScore);


	    // リストの中身を削除
	    m_inchantAddScorePercentList.Clear();
	}
	private BetterList<float>	m_inchantAddScorePercentList = new BetterList<float>();

	/// <summary>
	/// アイテム：スコア加算
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	public void AddScoreItem(int score, bool isItemCount)
	{
		// アクションTable.bytes#アイテム数のみカウント
		if( isItemCount ){
			CountingItem();
		}
		
		// スコア符合, スコア加算
		int addScore = (score * GetActionScoreX());

		// 収集力
		addScore += Mathf.CeilToInt( addScore * m_buffData.AddAbilityEarning() );  // スコアアップ「収集」
		AddTotalScore( addScore );
		m_totalEarningScore += m_totalAddScore;
	}
	
	
	/// <summary>
	/// 黄金箱：スコア加算
	/// </summary>
	public void AddScoreCoinBox()
	{
		// 黄金箱の得点
		int score = coinBoxScore;
		// 2013/07/19追加 新エンチャント：黄金箱スコアアップ
		float	specialScore = SkillManager.GetInstance().GetValue(401);
		if( specialScore > 0 ){
			score += (int) specialScore;
		}
		
		// コンボボーナスを付ける
		// スコア符合を付ける
	    int addScore = score * GetActionScoreX() + GetComboScore(comboScore);
		// ブースト「コンボ」
		addScore += Mathf.CeilToInt( addScore * m_buffData.AddAbilityCombo() );
		AddTotalScore( addScore );
		m_totalComboScore += addScore;
	}
	
	
	/// <summary>
	/// ゾンビ：スコア加算
	/// </summary>
	/// <param name='inchantID'>
	/// Inchant identifier.
	/// </param>
	/// <param name='atkType'>
	/// Atk type.
	/// </param>
	public void AddScoreZombie(int inchantID, Asset_Common.AttackType atkType)
	{
		// ゾンビの得点
		int score = zombieScore;
		float percent = 0f;
		
		// 2013/04/25追加 新エンチャント考慮
		// エンチャント：天の雷
		percent = SkillManager.GetInstance().GetValue(402);
		if( percent > 0 ){
			score += (int) percent;
		}

		// 各エンチャント
		if( inchantID > 0 ){
		    percent = SkillManager.GetInstance().GetValue( inchantID );
		    if( percent > 0 ){
		        score += (int)percent;
		    }
		}
		
		// エンチャント「貪食」
	    percent = SkillManager.GetInstance().GetValue(904);
		if( percent > 0 ){
			score *= (int) percent;
		}
		
		// キック
		if( atkType == Asset_Common.AttackType.eKick ){
	    	percent = SkillManager.GetInstance().GetValue(1001);
		    if( percent > 0 ){
		        score += (int)percent;
		    }

		}
		

		// コンボボーナスを付ける
		int comboScore = GetComboScore(this.comboScore);
		
		// スコア符合を付ける
		// コンボスコアを足す
	    int addScore = score * GetActionScoreX() + comboScore;
		
		// ブースト「コンボ」
		addScore += Mathf.CeilToInt( addScore * m_buffData.AddAbilityCombo() );
		AddTotalScore( addScore );
		m_totalComboScore += addScore;
	}
	
	
	/// <summary>
	/// 配達、最終的にFlagのスコアを加算
	/// </summary>
	public void AddScoreDelivery()
	{
		// おつかい回数加算
		CountingDelivery();

		// おつかいの得点（完全終了時）
		int score = deliveryScore;
		// 2013/07/19追加 新エンチャント：おつかいスコアアップ
		float	specialScore = SkillManager.GetInstance().GetValue(701);
		if( specialScore > 0 ){
			score += (int) specialScore;
		}

		// スコア符合
	    int addScore = score * GetActionScoreX();
		// ブースト「配達」
		addScore += Mathf.CeilToInt( addScore * m_buffData.AddAbilityDelivery() );
		AddTotalScore( addScore );
		m_totalDeliveryScore += m_totalAddScore;
	}

	
	/// <summary>
	/// Adds the score saving friend.
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	public void AddScoreSavingFriend(int score)
	{
		// スコア符合
		int score_x = GetActionScoreX();
		int addScore = score * score_x;
		AddTotalScore( addScore );
	}
	
	
	/// <summary>
	/// Adds the score delivery bonus.
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	public void AddScoreDeliveryBonus(int score)
	{
		// スコア符合
		int score_x = GetActionScoreX();
		int addScore = score * score_x;
		AddTotalScore( addScore );
		m_totalDeliveryScore += m_totalAddScore;
	}

	
	/// <summary>
	/// Adds the score flag.
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	public void AddScoreFlag(int score)
	{
		// スコア符合
		int score_x = GetActionScoreX();
		int addScore = score * score_x;
		AddTotalScore( addScore );
	}
	
	/// <summary>
	/// Adds the score sliding.
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	public void AddScoreSliding(int score)
	{
		// スコア符合
		int score_x = GetActionScoreX();
		int addScore = score * score_x;
		AddTotalScore( addScore );
	}

	/// <summary>
	/// ランキングゲームの完走成功時
	/// </summary>
	/// <param name='label'>
	/// Label.
	/// </param>
	public void AddScoreRewardGoldInRankingMode(UILabel label){
		// 報酬ゴールド
		int rewardValue = 20;

		// 2013/09/04 報酬の最大値として1000ゴールドを設定する
		m_getScoreRewardGoldCount += rewardValue;
		if(m_getScoreRewardGoldCount > 1000){
			m_getScoreRewardGoldCount = 1000;
		}
		
		// 画面へ表示
		if(label){
			label.text = string.Format("{0:n0}", m_getScoreRewardGoldCount);
		}

		// ログ保存
		DB_PlayScene.Instance.m_PlayLogDB.PlayLog((int)DB_PlayLog.Type.eLog_GetScoreRewardCoinInWeekRankMode, rewardValue);
	}
	#endregion score

	#region combo
	/// <summary>
	/// コンボ数のリセット
	/// </summary>
	public void ResetComboCount()
	{
		// 制限
		if( m_comboCount == 0 ){
			return;
		}
		
		// コンボ
		m_comboCount = 0;

		// 画面にコンボ数表示
		DisplayUI_ResetCombo();
	}


	/// <summary>
	/// コンボのカウンティング
	/// </summary>
	/// <returns>
	/// The combo.
	/// </returns>
	public void CountingCombo(bool inAir, Asset_Common.AttackType atkType)
	{
		bool	isShield = ( atkType == Asset_Common.AttackType.eShield ) ? true : false;

		// コンボカウント
		if( inAir == false ){
			// 空中で無い、1段目のコンボ
			m_comboCount = 1;		// 2013/05/24 コンボは１回で倍々２倍が付く（それを４倍に変更する実装、2回では倍々２倍にならない）
			if( isShield == true ){
				m_comboCount += m_addShieldComboCount;
			}
		}else{
			// 空中
			m_comboCount++;
			if( isShield == true ){
				m_comboCount += m_addShieldComboCount;
			}
		}
		

		// エンチャント考慮
		int percent = 0;
		SkillManager skillManager = SkillManager.GetInstance();
		// 星の力
		float	starPower = skillManager.GetValue(403);
		if( starPower > 0 ){
			percent = (int)starPower;
		}


		int comboCount = m_comboCount + percent;


		// 上限設定
		int comboCountMax = 8 + percent;
		if(comboCount > comboCountMax){
			comboCount = comboCountMax;
		}
		
		m_comboCannonCount ++;
		m_totalComboCount += comboCount;

		DisplayUI_Combo(comboCount);

		// ミッション評価（コンボ）
		CheckMissionCombo(comboCount);

		// コンボ時のスペシャルサウンド
		int index = m_comboCount;
		// 8以上で鳴る音は同じ
		if( m_comboCount >= 8 ){
			index = 0;
		}
		DB_PlayScene.Instance.m_comboSpecialSoundDB.PlayOneShot(index);
	}
	#endregion combo
	
	
	#region gold
	/// <summary>
	/// ゴールドのカウンティング
	/// </summary>
	/// <returns>
	/// The gold.
	/// </returns>
	public void CountingGold(int addVal, bool isbuff = true, float delayUI = 0f)
	{
		// 変動値取得（2012/07/06変更）
		if ( isbuff ){
			addVal = m_buffData.AddGold(addVal);

			// ゴールド数
			m_getFieldGoldCount += addVal;
		}
		else{
			// ゴールド数
			m_getRewardGoldCount += addVal;
		}

		if ( delayUI == 0f ){
			// 表示ゴールド
			m_uiTotalGoldCount += addVal;
			
			// 画面にゴールド表示
			DisplayUI_Gold();
		}
		else{
			StartCoroutine( yDisplayUI_Gold(delayUI, addVal) );
		}
	}
	/// <summary>
	/// UI表示のゴールド遅延表示
	/// </summary>
	private	IEnumerator yDisplayUI_Gold(float delay, int addVal){
		yield return new WaitForSeconds( delay );

		// 表示ゴールド
		m_uiTotalGoldCount += addVal;
		
		// 画面にゴールド表示
		DisplayUI_Gold();
	}
	#endregion gold

	
	
	
	/// <summary>
	/// アイテムのカウンティング
	/// </summary>
	private void CountingItem()
	{
		m_totalItemCount ++;
	}
	
	
	/// <summary>
	/// おつかい配達のカウンティング
	/// </summary>
	private void CountingDelivery()
	{
		m_totalDeliveryCount ++;
	}
	
	
	/// <summary>
	/// エネルギータンクのカウンティング
	/// </summary>
	private void CountingEnergyTankGauge(EnergyBall eb)
	{
		eb.count++;
		eb.totalCount ++;

		// 2012/07/06 STEP2　ゲージ表示を変更
		UIPlayManager.Instance.ShowGearEnergyTankBar(eb.availableGauge, eb.gauge);
	}
	
	
	/// <summary>
	/// 総合的なカウンティング・リセット
	/// </summary>
	private void ClearAllCounting()
	{
		// 点
		m_totalScore = 0;
		m_totalDistanceScore = 0;
		m_totalEarningScore = 0;
		m_totalComboScore = 0;
		m_totalDeliveryScore = 0;

		m_uiTotalGoldCount = 0;
		m_getFieldGoldCount = 0;
		m_getRewardGoldCount = 0;
		
		m_comboCount = 0;
		m_totalComboCount = 0;
		m_totalDeliveryCount = 0;


		// 得点報酬
		m_getScoreRewardGoldCount = 0;


		// ギアボール
		if( energyBalls != null ){
			for( int i = 0, end = energyBalls.Length; i < end; ++i ){
				energyBalls[i].ClearAll();
			}
		}
		
		
		// エンチャント：マジック
        m_inchantAddScorePercentList.Clear();

		
		// アイテム動作時のアクションリセット
		ResetItemAction();
		
		// プレイ時間の計測初期化
		InitPlayTime();
	}
	
	
	/// <summary>
	/// 画面にスコア表示
	/// </summary>
	public void DisplayUI_Score()
	{
		UIPlayManager ui = UIPlayManager.Instance;
		ui.m_uiScores.SetScoreValue(m_totalScore);
		
		if ( GameState.IsGameMode_Story() ) {
			ui.m_uiStarScoreGauge.AdjustStarGauge( m_totalScore );
		}else{
            ui.ScoreStepGaugeControl.SetStarGaugeValue(m_totalScore);
		}
	}
	
	/// <summary>
	/// 画面にゴールドを表示
	/// </summary>
	public void DisplayUI_Gold()
	{
		UIPlayManager ui = UIPlayManager.Instance;
		ui.m_uiScores.SetGoldCount(m_uiTotalGoldCount);
	}
	
	
	/// <summary>
	/// 画面にコンボ数表示
	/// </summary>
	public void DisplayUI_Combo(int comboCount)
	{
		UIPlayManager ui = UIPlayManager.Instance;
		ui.m_uiScores.SetComboCount(m_comboCannonCount, m_totalComboCount);
		ui.m_uiScores.SetComboAddCount(comboCount);
	}
	
	/// <summary>
	/// 画面にコンボ数表示.リセット
	/// </summary>
	public void DisplayUI_ResetCombo()
	{
		UIPlayManager ui = UIPlayManager.Instance;
		ui.m_uiScores.SetComboAddCount(0);
	}

	/// <summary>
	/// ギアのゲージ表示（STEP2画面仕様）
	/// </summary>
	public void DisplayUI_GearGauge(EnergyBall eb)
	{
		eb.justFull = false;
	}
	
	
	/// <summary>
	/// ギアゲージを１００％にセット
	/// </summary>
	public void SetupGearGaugeFull(Asset_Common.EnergyType id)
	{
		// 制限
		if( id == Asset_Common.EnergyType.eMax ){
			return;
		}

		
		EnergyBall eb = energyBalls[(int)id];
		
		// 定数1000はリミット（万が一ここで撒きで入っている）
		eb.gauge = 1000;
		eb.justFull = true;

		// gauge加算時に生じるUI処理
		AddEnergyGauge(eb);
	}
	
	
	/// <summary>
	/// プレイ時間の初期化
	/// </summary>
	private void InitPlayTime()
	{
		m_timePlayStart = Time.time;
		m_dpPlayTime = 0f;
	}


	/// <summary>
	/// プレイ時間取得（秒単位）
	/// </summary>
	/// <returns>
	/// The play time.
	/// </returns>
	public float GetPlayTime()
	{
		return (Time.time - m_timePlayStart);
	}
	
	
	/// <summary>
	/// プレイ時間取得（ミリ秒単位）
	/// </summary>
	/// <returns>
	/// The play tick time.
	/// </returns>
	public int GetPlayTickTime()
	{
		return (int)(GetPlayTime() * 1000f);
	}
	
	
	#region mission
	/// <summary>
	/// スコア評価
	/// </summary>
	/// <param name='count'>
	/// Count.
	/// </param>
	private void CheckMissionScore(int count)
	{
		PlayerDataBase_FieldMission missionDB = PlayerDataBase.Instance.m_fieldMissionDB;
		// フィールド外は処理しない
		if ( missionDB == null ){ return; }
		
	    missionDB.CheckMission( Asset_Common.MissionType.eAchieveScore, count, true );
			
		// ミッションクリア時の処理はCheckMission()に任せる
	}
	
	
	/// <summary>
	/// コンボ評価
	/// </summary>
	/// <param name='count'>
	/// Count.
	/// </param>
	private void CheckMissionCombo(int count)
	{
		PlayerDataBase_FieldMission missionDB = PlayerDataBase.Instance.m_fieldMissionDB;
		// フィールド外は処理しない
		if ( missionDB == null ){ return; }
		
	    missionDB.CheckMission( Asset_Common.MissionType.eAchieveCombo, count, true );
			
		// ミッションクリア時の処理はCheckMission()に任せる
	}
	#endregion mission
	
	

	
	#region 動作中のアイテム効果
	/// <summary>
	/// Resets the item action.
	/// </summary>
	private	void	ResetItemAction()
	{
		m_act_scoreX = 1;
		m_act_partCount = 0;
		m_act_giftPointCount = 0;
	}
	
	
	/// <summary>
	/// Clears the actions.
	/// </summary>
	private	void	ClearActions()
	{
		// コルーチン停止
		StopActionActionScoreX();
	}
	
	
	/// <summary>
	/// Dos the action gold.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void DoActionGold(int value)
	{
		CountingGold( value );
	}
	
	/// <summary>
	/// Dos the action score x.
	/// </summary>
	/// <param name='itemAction'>
	/// Item action.
	/// </param>
	public void DoActionScoreX(ItemAction itemAction)
	{
		float percent = itemAction.m_percent;
		float time    = itemAction.m_time;
		
		// 拡張時間加算（すること楽しむ）
		time = m_buffData.AddScoreXTime(time);
		
		// 古いコルーチン停止
		StopCoroutine("ApplyActionScoreX");
		
		m_act_scoreX = (int) (percent/100);
		if( m_act_scoreX == 0 || m_act_scoreX == 1 ){
			m_act_scoreX = 1;		// 負荷防止の為、切る
			return;
		}
		
		// UI2DSpriteの制御
		UIPlayManager.Instance.StartDoubleScoreTime(time);
		ActionController.Instance.StartActionFX_DoubleScore( itemAction );
		
		// 新しいコルーチン開始
		StartCoroutine("ApplyActionScoreX", time);
	}
	
	/// <summary>
	/// Applies the action score x.
	/// </summary>
	/// <returns>
	/// The action score x.
	/// </returns>
	/// <param name='time'>
	/// Time.
	/// </param>
	private	IEnumerator ApplyActionScoreX(float time)
	{
		yield return new WaitForSeconds( time );
		
		
		m_act_scoreX = 1;

		// UI2DSpriteの制御
		UIPlayManager.Instance.EndDoubleScoreTime();
		ActionController.Instance.EndActionFX_DoubleScore();
	}
	
	/// <summary>
	/// Gets the action score x.
	/// </summary>
	/// <returns>
	/// The action score x.
	/// </returns>
	public	int		GetActionScoreX()
	{
		return m_act_scoreX;
	}

	
	/// <summary>
	/// Gets the action score x_ percent.
	/// </summary>
	/// <returns>
	/// The action score x_ percent.
	/// </returns>
	public	float		GetActionScoreX_Percent()
	{
		return m_act_scoreX <= 0 ? 0 : (m_act_scoreX - 1);
	}
	
	/// <summary>
	/// Stops the action action score x.
	/// </summary>
	private	void	StopActionActionScoreX()
	{
		StopCoroutine("ApplyActionScoreX");
		ActionController.Instance.ForcedStopActionFX_DoubleScore();
	}

	
	/// <summary>
	/// Dos the action part.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void DoActionPart(int value)
	{
		m_act_partCount += value;
	}

	/// <summary>
	/// Dos the action gift.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void DoActionGift(int value)
	{
		m_act_giftPointCount += value;
	}



	#endregion 動作中のアイテム効果
}
