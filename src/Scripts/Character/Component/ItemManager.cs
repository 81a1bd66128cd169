using UnityEngine;

/// <summary>
/// Builds per-group lookup tables of up to 100 shuffled prefab indices, so picking a random entry
/// picks an energy ball in proportion to its slot count.
/// </summary>
public class ItemManager : MonoBehaviour 
{
	// ------------------------------------
	// 상수

	// 확률(%) 최대값 100
	[System.NonSerialized]
	public const byte MAX_CHANCE = 100;

	// 최대 무게 사이즈
	[System.NonSerialized]
	public const byte MAX_WEIGHT_SIZE = 2;

	// 에너지 볼 그룹 최대 사이즈
	[System.NonSerialized]
	public const byte MAX_ENERGYBALL_GROUP_SIZE = 3;

	// ------------------------------------
	// 변수

	// 에너지 볼 15 종류
	// [0] 에너지 볼 - 레드		[1] 포지티브 - 레드
	// [2] 에너지 볼 - 블루		[3] 포지티브 - 블루
	// [4] 에너지 볼 - 골드		[5] 포지티브 - 골드
	// [6] 에너지 볼 - 블랙		[7] 포지티브 - 블랙
	// [8] 에너지 볼 - 보라		[9] 포지티브 - 보라
	// [10] 리듬 에너지
	// [11] 체력 에너지
	// [12] 쉴드
	// [13] 자석
	// [14] 스킬 게이지
	public string[] energyBallPrefabNames;

	// 에너지볼 그룹별 무게 정보
	// 각 그룹은 3가지 그룹으로 생성된다.
	public byte[] energyBallGroup00Weights;
	/// <summary>
	/// Each group's weights hold at most MAX_WEIGHT_SIZE percentages. An empty array spreads the
	/// slots evenly, and a longer one leaves the table empty.
	/// </summary>
	public byte[] energyBallGroup01Weights;
	public byte[] energyBallGroup02Weights;

	public SpawnFieldItemInfo spawnFieldItem;
	public ScoreGemItemManager m_scoreGemItems;

	// 그룹별, 섞인 100의 확률 정보
	[System.NonSerialized]
	public BetterList<byte> 	energyBallGroup00Chance = new BetterList<byte>();
	[System.NonSerialized]
	public BetterList<byte> 	energyBallGroup01Chance = new BetterList<byte>();
	[System.NonSerialized]
	public BetterList<byte> 	energyBallGroup02Chance = new BetterList<byte>();

	// 스마트 밸런스
	[System.NonSerialized]
	public BetterList<byte> 	redEnergyBallGroupForSmartBalance = new BetterList<byte>();
	[System.NonSerialized]
	public BetterList<byte> 	blueEnergyBallGroupForSmartBalance = new BetterList<byte>();

	// ------------------------------------
	// 인스턴스

	// ------------------------------------
	private static ItemManager instance = null;
	/// <summary>
	/// On first access this finds the scene instance, or creates a GameObject hosting one if none
	/// exists.
	/// </summary>
	public static ItemManager Instance 
	{
		get 
		{
			if( instance == null )
			{
				instance = FindObjectOfType( typeof( ItemManager )) as ItemManager;
				if( instance == null )
				{
					instance = new GameObject( "ItemManager", typeof( ItemManager )).GetComponent<ItemManager>();
				}
			}
			
			return instance;
		}
	}

	// ------------------------------------
	// 초기화

	void Start()
	{
		// Tables are built once here. If the weights or prefab names change later,
		// MakeChanceEnergyBallGroup must be called again.
		MakeChanceEnergyBallGroup();
	}

	// ------------------------------------
	// Object-Event

	void OnDestroy()
	{
		// Clearing the static lets the next access find or create a live instance instead of
		// returning a destroyed one.
		instance = null;
	}

	// ------------------------------------
	// 에너지볼

	// 에너지볼 그룹 확률 만들기
	public void MakeChanceEnergyBallGroup()
	{
		// Each call clears and refills only its own table, so calling this again rebuilds all
		// five.
		MakeChanceEnergyBallGroup( energyBallGroup00Weights, energyBallGroup00Chance );
		MakeChanceEnergyBallGroup( energyBallGroup01Weights, energyBallGroup01Chance );
		MakeChanceEnergyBallGroup( energyBallGroup02Weights, energyBallGroup02Chance );

		// 스마트 밸런스용 에너지볼 그룹의 확률
		MakeChanceEnergyBallGroupForSmartBalance( redEnergyBallGroupForSmartBalance, 0 );
		// The second argument is the prefab index that receives the W1Prefab share: 0 for the red
		// table, 1 for the blue one.
		MakeChanceEnergyBallGroupForSmartBalance( blueEnergyBallGroupForSmartBalance, 1 );
	}

	// 스마트 밸런스에 사용
	const byte W1Prefab = 80;

	// 에너지볼 그룹 확률 만들기
	private void MakeChanceEnergyBallGroup( byte[] weights, BetterList<byte> chanceEnerygBalls )
	{
		// [0] 에너지 볼 - 레드		[1] 포지티브 - 레드
		// [2] 에너지 볼 - 블루		[3] 포지티브 - 블루
		// [4] 에너지 볼 - 골드		[5] 포지티브 - 골드
		// [6] 에너지 볼 - 블랙		[7] 포지티브 - 블랙
		// [8] 에너지 볼 - 보라		[9] 포지티브 - 보라
		// [10] 리듬 에너지
		// [11] 체력 에너지
		// [12] 쉴드
		// [13] 자석
		// [14] 스킬 게이지
		int totalPrefabCount = energyBallPrefabNames.Length;
		// This returns before Clear, so with no prefab names the table keeps whatever it held
		// before.
		if( totalPrefabCount == 0 )
		{
			return;
		}

		// cache
		chanceEnerygBalls.Clear();

		// ------------------------------------
		// 게임 초기화때 생성, 확률이므로 이해하기 쉽게 초기화때 1회만 연산처리한다.

		// weight의 size에 따른 확률
		int weightSize = weights.Length;
		if( weightSize == 0 )
		{
			// 100 / ExerySize = 에너지볼 개수 만큼 확률 채택을 골고루 함 (100% / 20 = 5%)
			// 예) 10개면 1개당 10%, 20개면 1개당 5%, 33개면 1개당 약 3.03%, 50개면 1개당 2%
			float byteFloat = (1.0f / totalPrefabCount) * 100;
			// The share is truncated. For example, 15 prefabs give 6.67 -> 6 slots each, 90
			// entries in all, and the remaining iterations add nothing.
			byte divChance = (byte)byteFloat;
			byte components = (byte)divChance;
			byte prefabs = 0;

			for( int i = 0; i < MAX_CHANCE; ++i )
			{
				if( totalPrefabCount <= prefabs ) // 에너지볼 중복 방지
				{
					continue;
				}

				chanceEnerygBalls.Add( prefabs );

				// components is the running end position of the current index's slots; reaching it
				// moves on to the next index.
				if( (components - 1) <= i )
				{
					prefabs++;

					if( totalPrefabCount > prefabs )
					{
						components += divChance;
					}
				}
			}
		}
		else
		{
			byte key0 = 0;
			byte key1 = 0;
			byte leftOverWeight = 0;
			
			switch( weightSize )
			{
			
			case 1:
			{
				key0 = weights[0];

				float leftOverRatio = Mathf.Max( (MAX_CHANCE - key0), 0.0f );	// 0%는 0, 20은 80, 50%는 50
				
				// 나머지 무게 확률 연산은 배열 차수만큼 한다.
				// 예) weight가 1단위일 경우는 2가지 그룹 확률. 배열 나누기 2(차수)
				
				// 나머지 무게 확률 연산
				if( totalPrefabCount == 1 )	// 1개 남았으면 전체 확률을 사용
				{
					byte index = 0;
					for( int i = 0; i < MAX_CHANCE; ++i )
					{
						chanceEnerygBalls.Add( index );
					}
				}
				else
				{
					// 무작위 결정되는 에너지볼
					int randomValuePrefab = UnityEngine.Random.Range( 0, totalPrefabCount );
					
					// The one picked prefab gets key0 slots and the rest split the remainder. For
					// example, key0 20 with 15 prefabs gives 80 / 14 -> 5 each, so 20 + 14 * 5 =
					// 90 entries.
					float byteFloat = leftOverRatio / (totalPrefabCount - weightSize);
					leftOverWeight = (byte)byteFloat;
					
					// 에너지볼 1차 채택 확률 기준치 (첫번째 에너지볼 빼고 채택하는 시점의 size)
					byte components = (randomValuePrefab == 0) ? key0 : (byte)leftOverWeight;
					
					byte prefabs = 0;
					
					// 랜덤 확률
					for( int i = 0; i < MAX_CHANCE; ++i )
					{
						if( totalPrefabCount <= prefabs ) // 에너지볼 중복 방지
						{
							continue;
						}
						
						chanceEnerygBalls.Add( prefabs );
						
						if( (components - 1) <= i )
						{
							prefabs++;
							
							if( totalPrefabCount > prefabs )
							{
								// 한페이지에 출력하는 한 부류의 에너지볼 개수 기준치
								if( randomValuePrefab == 0 )	
								{
									components += leftOverWeight;
								}
								else if( randomValuePrefab == prefabs )	
								{
									components += (byte)key0;
								}
								else
								{
									components += leftOverWeight;
								}
							}
						}
					}
				}
			}
			break;
			
			case 2:
			{
				key0 = (byte)weights[0];
				key1 = (byte)weights[1];

				// -+-+-+- 배열 차수[연산배열 index 2] 만큼 나눔, 2가지 그룹 만큼 나누자.
				float leftOverRatio = Mathf.Max( (MAX_CHANCE - (key0 + key1)), 0.0f );
				
				// 나머지 무게 확률 연산은 배열 차수만큼 한다.
				// 예) weight가 1단위일 경우는 2가지 그룹 확률. 배열 나누기 2(차수)
				
				// 나머지 무게 확률 연산
				if( totalPrefabCount == 1 )
				{
					byte index = (byte)0;
					for( int i = 0; i < MAX_CHANCE; ++i )
					{
						chanceEnerygBalls.Add( index );
					}
				}
				else if( totalPrefabCount == 2 )
				{
					int randomValuePrefab = UnityEngine.Random.Range( 0, (int)totalPrefabCount );
					// With two prefabs the draw decides whether index 0 gets key0 or key1 slots;
					// index 1 gets the other.
					byte components = (randomValuePrefab == 0) ? key0 : key1;

					byte prefabs = 0;
					
					for( int i = 0; i < MAX_CHANCE; ++i )
					{
						if( totalPrefabCount < prefabs ) // 에너지볼 중복 방지
						{
							continue;
						}

						if( (components - 1) <= i )
						{
							prefabs++;
							
							if( 0 == randomValuePrefab )
							{
								components += key1;
							}
							else
							{
								components += key0;
							}
						}
						
						if( totalPrefabCount > prefabs )
						{
							chanceEnerygBalls.Add( prefabs );
						}
					}
				}
				else
				{
					// 무작위 결정되는 에너지볼 2가지 불규칙
					int firstRandomValuePrefab = UnityEngine.Random.Range( 0, (int)totalPrefabCount );
					int secondRandomValuePrefab = -1;

					do
					{
						// This redraws until the two picks differ, which can only end because this
						// branch has at least three prefabs.
						secondRandomValuePrefab = UnityEngine.Random.Range( 0, (int)totalPrefabCount );
					
					} while( firstRandomValuePrefab == secondRandomValuePrefab );
					
					// The prefabs that were not picked split what key0 and key1 leave. For
					// example, 20 and 30 with 12 prefabs give 50 / 10 = 5 each.
					float byteFloat = leftOverRatio / (totalPrefabCount - 2);
					leftOverWeight = (byte)byteFloat;
					
					// 에너지볼 1차, 2차 채택 확률 기준치 (첫번째 2개 에너지볼 빼고 채택하는 시점의 size)
					byte components = (firstRandomValuePrefab == 0) ? key0 : leftOverWeight;

					byte prefabs = 0;
					
					// 랜덤 확률
					for( int i = 0; i < MAX_CHANCE; ++i )
					{
						if( totalPrefabCount <= prefabs ) // 에너지볼 중복 방지
						{
							continue;
						}

						chanceEnerygBalls.Add( prefabs );
						
						if( (components - 1) <= i )
						{
							prefabs++;

							if( totalPrefabCount > prefabs )
							{
								// 한페이지에 출력하는 한부류 에너지볼 개수의 기준치
								if( firstRandomValuePrefab == 0 )
								{
									if( secondRandomValuePrefab == prefabs )
									{
										components += key1;
									}
									else
									{
										components += leftOverWeight;
									}
								}
								else if( firstRandomValuePrefab == prefabs )
								{
									components += key0;
								}
								else
								{
									if( secondRandomValuePrefab == prefabs )
									{
										components += key1;
									}
									else
									{
										components += leftOverWeight;
									}
								}
							}
						}
					}
				}
			}
			break;
			
			default:
			{
				// With more than two weights the table stays empty and is not shuffled.
				Debug.LogWarning( "[주의] 에너지볼의 무게 사이즈가 제한값 보다 크다 : 에너지개수 = " + weightSize + " : 제한값은 " + MAX_WEIGHT_SIZE );
				return;
			}
			}
		}

		// Slots are filled in index order above; the shuffle mixes their positions without
		// changing any index's count.
		ShuffleList( chanceEnerygBalls );
	}

	// 핀볼 랜덤 돌리기
	private void ShuffleList( BetterList<byte> list )
	{
		int listSize = list.size;

		// Random.Range with int arguments excludes the upper bound, so each slot swaps with itself
		// or a later one.
		for( int i = 0, j = listSize; i < j; ++i )
		{
			byte prefab = list[ i ];
			int randomValue = Random.Range( i, listSize );

			list[ i ] = list[ randomValue ];
			list[ randomValue ] = prefab;
		}
	}

	// 스마트 밸런스를 위한 에너지볼 그룹 확률 만들기
	private void MakeChanceEnergyBallGroupForSmartBalance( BetterList<byte> chanceEnerygBalls, int applyW1Prefab )
	{
		int totalPrefabCount = energyBallPrefabNames.Length;
		if( totalPrefabCount == 0 )
		{
			return;
		}

		// cache
		chanceEnerygBalls.Clear();

		// ------------------------------------
		// 게임 초기화때 생성, 확률이므로 이해하기 쉽게 초기화때 1회만 연산처리한다.
		// 스마트 밸런스 2가지 그룹
		{
			// The chosen index gets 80 of the 100 slots and the others split 20. For example, 15
			// prefabs get 20 / 14 -> 1 each, 94 entries in all.
			byte key0 = W1Prefab;
			byte leftOverWeight = 0;

			// 크기가 다르니 그에 맞는 계산법이 필요하다
			// -+-+-+- 배열 차수[연산배열 index 2] 만큼 나눔, 2가지 그룹 만큼 나누자.
			float leftOverRatio = Mathf.Max( (MAX_CHANCE - (W1Prefab)), 0.0f );
			
			// 나머지 무게 확률 연산은 배열 차수만큼 한다.
			// 예) weight가 1단위일 경우는 2가지 그룹 확률. 배열 나누기 2(차수)
			
			float byteFloat = leftOverRatio / (totalPrefabCount - 1);
			leftOverWeight = (byte)byteFloat;

			// 에너지볼 1차 채택 확률 기준치 (첫번째 에너지볼 빼고 채택하는 시점의 size)
			byte components = (applyW1Prefab == 0) ? key0 : (byte)leftOverWeight;

			byte prefabs = 0;

			// 랜덤 확률
			for( int i = 0; i < MAX_CHANCE; ++i )
			{
				if( totalPrefabCount <= prefabs ) // 에너지볼 중복 방지
				{
					continue;
				}

				chanceEnerygBalls.Add( prefabs );

				if( (components - 1) <= i )
				{
					prefabs++;

					if( totalPrefabCount > prefabs )
					{
						// 한페이지에 출력하는 한부류 에너지볼 개수의 기준치
						if( applyW1Prefab == 0 )
						{
							components += leftOverWeight;
						}
						else if( applyW1Prefab == prefabs )
						{
							components += (byte)key0;
						}
						else
						{
							components += leftOverWeight; ;
						}
					}
				}
			}
		}

		ShuffleList( chanceEnerygBalls );
	}

}// class ItemManager
