/*
 * Chooses the loading-screen tip shown on a scene change and returns it as a LoadingData, or null
 * when no tip qualifies. GetLoadingData reads the game mode and scene from GameState, picks a tip
 * list from the loading table and calls a picker delegate registered per game type and kind in the
 * constructor. Each picker draws a tip from the given list or the common tip dictionary, filtered
 * by tip type, distance run and mission fail cause, then picks one text id and either a texture or
 * a detail entry. When nothing is produced, GetCommonLoadingData draws from the common dictionary
 * alone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/*
このクラスは内部でシングルトンクラスを使用します。
シングルトンクラスに登録されていないクラスからは使用できないので注意してください。
*/
//ローディングマネージャ
public class LoadingManager
{
	//処理回して取得する
	public enum eKind
	{
		None,
		StageFail,			//ステージクリア失敗
		WorldChallenge,		//ワールドチャレンジ
	}
	//判断方法が違うだけ
	public enum eGameType
	{
		Stage,				//ステージ処理
		WorldChallenge,		//ワールドチャレンジ処理
	}

	/// <summary>
	/// Every picker takes the chance of using the common dictionary and the mode's tip list, and
	/// returns null when no tip qualifies.
	/// </summary>
	private delegate LoadingData delegateGetLoadingData(float commonRatio, List<TipData> listTip);
	/// <summary>
	/// Maps game type to kind to picker; only the pairs added in the constructor exist, and a
	/// lookup for any other pair leaves the result null so GetLoadingData falls back to the common
	/// tip.
	/// </summary>
	private Dictionary<eGameType, Dictionary<eKind, delegateGetLoadingData>> m_dicGameType = new Dictionary<eGameType, Dictionary<eKind, delegateGetLoadingData>>();

	/// <summary>
	/// Registers Stage with None and StageFail, and WorldChallenge with WorldChallenge and None;
	/// Dictionary.Add throws on a duplicate key, so each pair may be added once.
	/// </summary>
	public LoadingManager()//コンストラクタは使わないこと
	{
		Dictionary<eKind, delegateGetLoadingData> dicStage = new Dictionary<eKind, delegateGetLoadingData>();
		dicStage.Add(eKind.None, GetNone);
		dicStage.Add(eKind.StageFail, GetStageGotoLobbyFail);
		m_dicGameType.Add(eGameType.Stage, dicStage);

		Dictionary<eKind, delegateGetLoadingData> dicWorldChallenge = new Dictionary<eKind, delegateGetLoadingData>();
		dicWorldChallenge.Add(eKind.WorldChallenge, GetWorldChallengeGotoLobby);
		dicWorldChallenge.Add(eKind.None, GetNone);
		m_dicGameType.Add(eGameType.WorldChallenge, dicWorldChallenge);
	}
	
	//----------------------------------------------------------------------
	//単体でシングルトンクラスを使用できます。
	//使用する場合は他に登録されていないかを確認してください。
	//----------------------------------------------------------------------
	#region singleton
	private static LoadingManager m_Instance = null;
	/// <summary>
	/// Creates the instance lazily on the first call and returns the same one afterwards.
	/// </summary>
	public static LoadingManager GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new LoadingManager();
		}
		return m_Instance;
	}
	#endregion

	/// <summary>
	/// Clears each inner dictionary and then the outer map when the instance is finalized; the loop
	/// runs once per entry, as counted before enumeration.
	/// </summary>
	~LoadingManager()
	{
		int count = m_dicGameType.Count;
		var etr = m_dicGameType.GetEnumerator();
		for (int i = 0; i < count; ++i)
		{
			etr.MoveNext();
			etr.Current.Value.Clear();
		}
		m_dicGameType.Clear();
	}

	/// <summary>
	/// ローディングデータを取得する
	/// </summary>
	/// <returns>ローディングのデータ</returns>
	public LoadingData GetLoadingData()
	{
		// Without a loading table there is nothing to choose from, so null is returned before any
		// fallback.
		AssetTable_Loading table = AssetTable.Instance.m_loadingTable;
		if (table == null)
		{
			return null;
		}
		Dictionary<eKind, delegateGetLoadingData> subDic = null;
		delegateGetLoadingData dele = null;
		LoadingData data = null;
		// Week-ranking mode uses the world challenge data: in the lobby it draws from
		// m_listGotoGame through GetNone, in play it draws from m_listGotoLobby through
		// GetWorldChallengeGotoLobby.
		if (GameState.IsGameMode_WeekRanking())
		{//ワールドチャンネルゲーム
			if (m_dicGameType.TryGetValue(eGameType.WorldChallenge, out subDic))
			{
				if (GameState.IsLobbyScene())
				{//ロビー
					if (subDic.TryGetValue(eKind.None, out dele))
					{
						data = dele(table.m_worldChallengeData.m_commonGameRatio, table.m_worldChallengeData.m_listGotoGame);
					}
				}
				else if(GameState.IsPlayScene())
				{//ゲーム
					if (subDic.TryGetValue(eKind.WorldChallenge, out dele))
					{
						data = dele(table.m_worldChallengeData.m_commonGameRatio, table.m_worldChallengeData.m_listGotoLobby);
					}
				}
			}
		}
		else if (GameState.IsGameMode_Story())
		{
			// Story mode looks up per-stage loading data by the current stage key; when that
			// lookup gives null, data stays null and the common tip is used.
			int storyKey = PlayerDataBase.Instance.m_fieldStageDB.m_fieldStage.DpStageDBKey;
			Asset_LoadingData storyLoadingData = (Asset_LoadingData)table.GetStoryLoadingData((short)storyKey);
			if (storyLoadingData != null && m_dicGameType.TryGetValue(eGameType.Stage, out subDic))
			{
				if (GameState.IsLobbyScene())
				{
					if (subDic.TryGetValue(eKind.None, out dele))
					{
						data = dele(storyLoadingData.m_commonGameRatio, storyLoadingData.m_listGotoGame);
					}
				}
				else if (GameState.IsPlayScene())
				{
					// In play, a completed mission set draws with GetNone, otherwise
					// GetStageGotoLobbyFail picks tips matching the fail cause.
					if (PlayerDataBase.Instance.m_fieldMissionDB.IsTotalMissionComplete)
					{
						if (subDic.TryGetValue(eKind.None, out dele))
						{
							data = dele(storyLoadingData.m_commonGameRatio, storyLoadingData.m_listGotoLobby);
						}
					}
					else
					{
						if (subDic.TryGetValue(eKind.StageFail, out dele))
						{
							data = dele(storyLoadingData.m_commonGameRatio, storyLoadingData.m_listGotoLobby);
						}
					}
				}
			}
		}
		// Any branch that yields no data, including other game modes and scenes, ends with the
		// common tip.
		if(data == null)
		{
			data = GetCommonLoadingData();
		}
		return data;
	}

	/// <summary>
	/// Ignores commonRatio: tries the given list first and only falls to the common dictionary when
	/// the list yields nothing, logging the distance and the chosen tip's range in that case.
	/// </summary>
	LoadingData GetStageGotoLobbyFail(float commonRatio, List<TipData> listTip)
	{
		AssetTable_Tip table = AssetTable.Instance.m_tipTable;
		if (table == null)
		{
			return null;
		}
		Asset_TipData tipData = null;
		tipData = GetTipDataStageFail(listTip);
		if (tipData == null)
		{
			tipData = GetTipDataStageFail(table.m_tipCommonDic);
			if (tipData != null)
			{
				Debug.LogWarning(string.Format("LoadingDistance : {0}, Min : {1}, Max : {2}",GameDataBase.Instance.m_resultGameData.m_myTotalDistance,tipData.m_distanceMin, tipData.m_distanceMax));
			}
		}
		if (tipData == null)
		{
			return null;
		}
		LoadingData data = new LoadingData();
		if (data == null)
		{
			return null;
		}
		data.m_tipTid = tipData.m_tid;
		data.m_tipTextTid = GetTextTid(tipData.m_listTextTid);

		// With both textures and details, m_textureRatio splits a 0-99 roll; for 0.7, rolls 0-69
		// take a texture and 70-99 a detail, so only one of the two is set.
		bool isTexture = tipData.m_listTextureData.Count > 0;
		bool isDetail = tipData.m_listDetailData.Count > 0;
		if (isTexture && isDetail)
		{
			int ratio = UnityEngine.Random.Range(0, 100);
			if (ratio < (int)(tipData.m_textureRatio * 100))
			{
				data.m_textureData = GetTextureName(tipData.m_listTextureData);
			}
			else
			{
				data.m_detailData = GetDetailData(tipData.m_listDetailData);
			}
		}
		else if (isTexture)
		{
			data.m_textureData = GetTextureName(tipData.m_listTextureData);
		}
		else if (isDetail)
		{
			data.m_detailData = GetDetailData(tipData.m_listDetailData);
		}
		return data;
	}
	/// <summary>
	/// Same flow as GetNone but draws through the world challenge filters, which drop mission tips
	/// and keep distance-gated tips only when the run distance falls in their range.
	/// </summary>
	LoadingData GetWorldChallengeGotoLobby(float commonRatio, List<TipData> listTip)
	{
		AssetTable_Tip table = AssetTable.Instance.m_tipTable;
		if (table == null)
		{
			return null;
		}
		Asset_TipData tipData = null;
		//入れられてきたリストが残り0件でない場合
		if (table.m_tipCommonDic.Count > 0 && listTip.Count > 0)
		{//分ける
			//使用する共通枠かどうか
			int ratio = UnityEngine.Random.Range(0, 100);
			// commonRatio is the chance of using the common dictionary; for 0.25, rolls 0-24 take
			// the common pool and 25-99 the given list, which falls back to the common pool when
			// it yields nothing.
			if (ratio < (int)(commonRatio * 100))
			{//共通枠
				tipData = GetTipDataWorldChallengeGotoLobby(table.m_tipCommonDic);
			}
			else
			{//入れられたきたリストの中からとって使えなかったから、共通枠から抽選する
				if (listTip.Count > 0)
				{
					tipData = GetTipDataWorldChallengeGotoLobby(listTip);
					if (tipData == null)
					{
						tipData = GetTipDataWorldChallengeGotoLobby(table.m_tipCommonDic);
					}
				}
				else
				{
					tipData = GetTipDataWorldChallengeGotoLobby(table.m_tipCommonDic);
				}
			}
		}
		else if (table.m_tipCommonDic.Count > 0)
		{
			// With an empty given list only the common dictionary is drawn from.
			tipData = GetTipDataWorldChallengeGotoLobby(table.m_tipCommonDic);
		}
		else if (listTip.Count > 0)
		{//抽選出来なかったら共通枠から抽選
			tipData = GetTipDataWorldChallengeGotoLobby(listTip);
			if (tipData == null)
			{
				tipData = GetTipDataWorldChallengeGotoLobby(table.m_tipCommonDic);
			}
		}
		//共通枠にも0件の場合がある
		if (tipData == null)
		{
			return null;
		}
		LoadingData data = new LoadingData();
		if (data == null)
		{
			return null;
		}
		data.m_tipTid = tipData.m_tid;
		data.m_tipTextTid = GetTextTid(tipData.m_listTextTid);
		// Logs the run distance against the chosen tip's range on every call.
		Debug.LogWarning(string.Format("LoadingDistance : {0}, Min : {1}, Max : {2}", GameDataBase.Instance.m_resultGameData.m_myTotalDistance, tipData.m_distanceMin, tipData.m_distanceMax));

		bool isTexture = tipData.m_listTextureData.Count > 0;
		bool isDetail = tipData.m_listDetailData.Count > 0;
		if(isTexture && isDetail)
		{
			int ratio = UnityEngine.Random.Range(0, 100);
			if (ratio < (int)(tipData.m_textureRatio * 100))
			{
				data.m_textureData = GetTextureName(tipData.m_listTextureData);
			}
			else
			{
				data.m_detailData = GetDetailData(tipData.m_listDetailData);
			}
		}
		else if(isTexture)
		{
			data.m_textureData = GetTextureName(tipData.m_listTextureData);
		}
		else if(isDetail)
		{
			data.m_detailData = GetDetailData(tipData.m_listDetailData);
		}
		return data;
	}
	/// <summary>
	/// Splits between the given list and the common dictionary by commonRatio when both have
	/// entries, else uses whichever has entries; the tip is then turned into LoadingData with a
	/// random text id and a texture or detail.
	/// </summary>
	LoadingData GetNone(float commonRatio, List<TipData> listTip)
	{
		AssetTable_Tip table = AssetTable.Instance.m_tipTable;
		if (table == null)
		{
			return null;
		}
		Asset_TipData tipData = null;
		//入れられてきたリストが残り0件でない場合
		if (table.m_tipCommonDic.Count > 0 && listTip.Count > 0)
		{//分ける
			//使用する共通枠かどうか
			int ratio = UnityEngine.Random.Range(0, 100);
			if (ratio < (int)(commonRatio * 100))
			{//共通枠
				tipData = GetTipDataNone(table.m_tipCommonDic);
			}
			else 
			{//入れられたきたリストの中からとって使えなかったから、共通枠から抽選する
				if (listTip.Count > 0)
				{
					tipData = GetTipDataNone(listTip);
					if (tipData == null)
					{
						tipData = GetTipDataNone(table.m_tipCommonDic);
					}
				}
				else
				{
					tipData = GetTipDataNone(table.m_tipCommonDic);
				}
			}
		}
		else if (table.m_tipCommonDic.Count > 0)
		{
			tipData = GetTipDataNone(table.m_tipCommonDic);
		}
		else if (listTip.Count > 0)
		{//抽選出来なかったら共通枠から抽選
			tipData = GetTipDataNone(listTip);
			if (tipData == null)
			{
				tipData = GetTipDataNone(table.m_tipCommonDic);
			}
		}
		//共通枠にも0件の場合がある
		if (tipData == null)
		{
			return null;
		}
		LoadingData data = new LoadingData();
		if (data == null)
		{
			return null;
		}
		data.m_tipTid = tipData.m_tid;
		data.m_tipTextTid = GetTextTid(tipData.m_listTextTid);

		bool isTexture = tipData.m_listTextureData.Count > 0;
		bool isDetail = tipData.m_listDetailData.Count > 0;
		if(isTexture && isDetail)
		{
			int ratio = UnityEngine.Random.Range(0, 100);
			if (ratio < (int)(tipData.m_textureRatio * 100))
			{
				data.m_textureData = GetTextureName(tipData.m_listTextureData);
			}
			else
			{
				data.m_detailData = GetDetailData(tipData.m_listDetailData);
			}
		}
		else if(isTexture)
		{
			data.m_textureData = GetTextureName(tipData.m_listTextureData);
		}
		else if(isDetail)
		{
			data.m_detailData = GetDetailData(tipData.m_listDetailData);
		}

		return data;
	}

	/// <summary>
	/// Keeps only tips found in the tip table that are not mission tips, not distance-gated
	/// (m_distanceMax above 0) and pass IsTypeCheckSucess, then draws one by weight.
	/// </summary>
	Asset_TipData GetTipDataNone(List<TipData> list)
	{
		AssetTable_Tip table = AssetTable.Instance.m_tipTable;
		if(list.Count == 0 || table == null)
		{
			return null;
		}
		List<TipData> listLocal = new List<TipData>();
		int max = list.Count;
		for (int i = 0; i < max; ++i)
		{
			// Entries whose tid is not in the tip table are skipped.
			Asset_TipData data = table.GetTipData(list[i].m_tipTid);
			if (data == null)
			{
				continue;
			}
			if(data.m_type == eTipType.Mission)
			{//ミッションは3種類以外はnullになる
				continue;
			}
			if(data.m_distanceMax > 0)
			{//距離で統制されているTipは抽選対象から外す
				continue;
			}
			//条件を満たしているか
			//満たしていなかったら抽選しない
			if (!IsTypeCheckSucess(data))
			{
				continue;
			}
			listLocal.Add(list[i]);
		}
		if(listLocal.Count <= 0)
		{
			return null;
		}
		//抽選
		int lot = UnityEngine.Random.Range(0, 100);
		int count = listLocal.Count;
		int listNum = 0;
		int minRatio = 0;
		int maxRatio = 0;
		for (int i = 0; i < count; ++i)
		{
			TipData tipData = listLocal[i];
			if (tipData == null)
			{
				continue;
			}
			maxRatio = minRatio + (int)(tipData.m_ratio * 100);
			if (lot >= minRatio && lot < maxRatio) 
			{
				listNum = i;
				break;
			}
			minRatio = maxRatio;
		}

		return table.GetTipData(listLocal[listNum].m_tipTid);
	}
	/// <summary>
	/// Dictionary version of the same filter, but picks uniformly among the candidates instead of
	/// by weight.
	/// </summary>
	Asset_TipData GetTipDataNone(Dictionary<int,Asset_TipData> dic)
	{
		if(dic.Count == 0)
		{
			return null;
		}
		List<KeyValuePair<int,Asset_TipData>> list = dic.ToList();
		// Left null until a candidate is found, so null after the loop means none qualified.
		List<Asset_TipData> listAssetData = null;
		int max = list.Count;
		for (int i = 0; i < max; ++i)
		{
			Asset_TipData data = list[i].Value;
			if (data == null)
			{
				continue;
			}
			if (data.m_type == eTipType.Mission)
			{//ミッションは3種類以外はnullになる
				continue;
			}
			if (data.m_distanceMax > 0)
			{//距離で統制されているTipは抽選対象から外す
				continue;
			}
			//条件を満たしているか
			//満たしていなかったら抽選しない
			if (!IsTypeCheckSucess(data))
			{
				continue;
			}
			if(listAssetData == null)
			{
				listAssetData = new List<Asset_TipData>();
			}
			listAssetData.Add(data);
		}
		if(listAssetData == null)
		{
			return null;
		}
		// Random.Range with int bounds excludes the upper bound, so index stays within the list.
		int index = UnityEngine.Random.Range(0, listAssetData.Count);
		return listAssetData[index];
	}

	/// <summary>
	/// Filters by the mission fail cause: with no cause only mission tips stay, and on death or out
	/// only tips whose range [m_distanceMin, m_distanceMax) holds the run distance stay; for 100 to
	/// 500, a distance of 500 is dropped.
	/// </summary>
	Asset_TipData GetTipDataStageFail(List<TipData> list)
	{
		AssetTable_Tip table = AssetTable.Instance.m_tipTable;
		if(list.Count == 0 || table == null)
		{
			return null;
		}
		// The run distance and fail cause are read once and applied to every tip.
		int distance = GameDataBase.Instance.m_resultGameData.m_myTotalDistance;
		Shared.CGameDefine.MissionFailCause cause = PlayerDataBase.Instance.m_fieldMissionDB.CauseMissionFail;
		List<TipData> listLocal = new List<TipData>();
		int max = list.Count;
		for (int i = 0; i < max; ++i)
		{
			Asset_TipData data = table.GetTipData(list[i].m_tipTid);
			if (data == null)
			{
				continue;
			}
			//条件を満たしているか
			//満たしていなかったら抽選しない
			if (!IsTypeCheckSucess(data))
			{
				continue;
			}
			//ミッション以外の場合は
			if (cause == Shared.CGameDefine.MissionFailCause.eNone && data.m_type != eTipType.Mission)
			{
				continue;
			}

			//死んでる or previousのポジションがゴールを超えていたら距離関連の小言は省く
			if((cause == Shared.CGameDefine.MissionFailCause.eDeath || cause == Shared.CGameDefine.MissionFailCause.eOut) &&
				(distance < data.m_distanceMin || 
				distance >= data.m_distanceMax))
			{
				continue;
			}

			listLocal.Add(list[i]);
		}
		// When no tip fits the fail cause, the general draw over the same list is used instead.
		if (listLocal.Count <= 0)
		{
			return GetTipDataNone(list);
		}
		//抽選
		int lot = UnityEngine.Random.Range(0, 100);
		int count = listLocal.Count;
		int listNum = 0;
		int minRatio = 0;
		int maxRatio = 0;
		for (int i = 0; i < count; ++i)
		{
			TipData tipData = listLocal[i];
			if (tipData == null)
			{
				continue;
			}
			maxRatio = minRatio + (int)(tipData.m_ratio * 100);
			if (lot >= minRatio && lot < maxRatio)
			{
				listNum = i;
				break;
			}
			minRatio = maxRatio;
		}

		return table.GetTipData(listLocal[listNum].m_tipTid);
	}
	/// <summary>
	/// Only mission tips are candidates here, filtered by type check and fail cause as in the list
	/// version, then one is picked uniformly.
	/// </summary>
	Asset_TipData GetTipDataStageFail(Dictionary<int, Asset_TipData> dic)
	{
		if(dic.Count == 0)
		{
			return null;
		}
		int distance = GameDataBase.Instance.m_resultGameData.m_myTotalDistance;
		Shared.CGameDefine.MissionFailCause cause = PlayerDataBase.Instance.m_fieldMissionDB.CauseMissionFail;
		List<KeyValuePair<int, Asset_TipData>> list = dic.ToList();
		List<Asset_TipData> listAssetData = null;
		int max = list.Count;
		for (int i = 0; i < max; ++i)
		{
			Asset_TipData data = list[i].Value;
			if (data == null)
			{
				continue;
			}
			//ミッションタイプではない場合
			if(data.m_type != eTipType.Mission)
			{
				continue;
			}
			//条件を満たしているか
			//満たしていなかったら抽選しない
			if (!IsTypeCheckSucess(data))
			{
				continue;
			}
			//ミッション以外の場合は
			if (cause == Shared.CGameDefine.MissionFailCause.eNone && data.m_type != eTipType.Mission)
			{
				continue;
			}

			//死んでる or previousのポジションがゴールを超えていたら距離関連の小言は省く
			if ((cause == Shared.CGameDefine.MissionFailCause.eDeath || cause == Shared.CGameDefine.MissionFailCause.eOut) &&
				(distance < data.m_distanceMin ||
				distance >= data.m_distanceMax))
			{
				continue;
			}
			if(listAssetData == null)
			{
				listAssetData = new List<Asset_TipData>();
			}
			listAssetData.Add(data);
		}
		if(listAssetData == null)
		{//もう一度検索
			// The fallback excludes mission tips, so it returns a general tip instead.
			return GetTipDataNone(dic);
		}
		int index = UnityEngine.Random.Range(0, listAssetData.Count);
		return listAssetData[index];
	}
	
	/// <summary>
	/// Drops mission tips and failed type checks; tips with m_distanceMax of 0 are not
	/// distance-gated, others stay only when the run distance lies in [m_distanceMin,
	/// m_distanceMax). Weighted draw as in GetTipDataNone.
	/// </summary>
	Asset_TipData GetTipDataWorldChallengeGotoLobby(List<TipData> list)
	{
		AssetTable_Tip table = AssetTable.Instance.m_tipTable;
		if (list.Count == 0 || table == null)
		{
			return null;
		}
		int distance = GameDataBase.Instance.m_resultGameData.m_myTotalDistance;
		List<TipData> listLocal = new List<TipData>();
		int max = list.Count;
		for (int i = 0; i < max; ++i)
		{
			Asset_TipData data = table.GetTipData(list[i].m_tipTid);
			if (data == null)
			{
				continue;
			}
			//この場合はミッションタイプは入ってこない
			if(data.m_type == eTipType.Mission)
			{
				continue;
			}

			//条件を満たしているか
			//満たしていなかったら抽選しない
			if (!IsTypeCheckSucess(data))
			{
				continue;
			}

			if (data.m_distanceMax != 0 && (distance < data.m_distanceMin || 
				distance >= data.m_distanceMax))
			{
				continue;
			}

			listLocal.Add(list[i]);
		}
		if (listLocal.Count <= 0)
		{
			// With no candidate left, retries the same list under the general filters, which drop
			// every distance-gated tip.
			return GetTipDataNone(list);
		}
		//抽選
		int lot = UnityEngine.Random.Range(0, 100);
		int count = listLocal.Count;
		int listNum = 0;
		int minRatio = 0;
		int maxRatio = 0;
		for (int i = 0; i < count; ++i)
		{
			TipData tipData = listLocal[i];
			if (tipData == null)
			{
				continue;
			}
			maxRatio = minRatio + (int)(tipData.m_ratio * 100);
			if (lot >= minRatio && lot < maxRatio)
			{
				listNum = i;
				break;
			}
			minRatio = maxRatio;
		}

		return table.GetTipData(listLocal[listNum].m_tipTid);
	}
	/// <summary>
	/// Same filters as the list version with a uniform pick; falls back to the general dictionary
	/// draw.
	/// </summary>
	Asset_TipData GetTipDataWorldChallengeGotoLobby(Dictionary<int, Asset_TipData> dic)
	{
		if(dic.Count == 0)
		{
			return null;
		}
		int distance = GameDataBase.Instance.m_resultGameData.m_myTotalDistance;
		List<KeyValuePair<int, Asset_TipData>> list = dic.ToList();
		List<Asset_TipData> listAssetData = null;
		int max = list.Count;
		for (int i = 0; i < max; ++i)
		{
			Asset_TipData data = list[i].Value;
			if (data == null)
			{
				continue;
			}
			//ミッションタイプ入らないです
			if(data.m_type == eTipType.Mission)
			{
				continue;
			}

			//条件を満たしているか
			//満たしていなかったら抽選しない
			if (!IsTypeCheckSucess(data))
			{
				continue;
			}

			if (data.m_distanceMax != 0 && (distance < data.m_distanceMin ||
				distance >= data.m_distanceMax))
			{
				continue;
			}
			if(listAssetData == null)
			{
				listAssetData = new List<Asset_TipData>();
			}
			listAssetData.Add(data);
		}
		if(listAssetData == null)
		{//もう一度検索
			return GetTipDataNone(dic);
		}
		int index = UnityEngine.Random.Range(0, listAssetData.Count);
		return listAssetData[index];
	}

	/// <summary>
	/// Draws a general tip from the common dictionary and fills the text and a texture or detail
	/// the same way the pickers do.
	/// </summary>
	LoadingData GetCommonLoadingData()
	{
		AssetTable_Tip table = AssetTable.Instance.m_tipTable;
		if (table == null)
		{
			return null;
		}
		Asset_TipData tipData = GetTipDataNone(table.m_tipCommonDic);
		if (tipData == null)
		{
			return null;
		}
		LoadingData data = new LoadingData();
		if (data == null)
		{
			return null;
		}
		data.m_tipTextTid = GetTextTid(tipData.m_listTextTid);
		bool isTexture = tipData.m_listTextureData.Count > 0;
		bool isDetail = tipData.m_listDetailData.Count > 0;
		if(isTexture && isDetail)
		{
			int ratio = UnityEngine.Random.Range(0, 100);
			if (ratio < (int)(tipData.m_textureRatio * 100))
			{
				data.m_textureData = GetTextureName(tipData.m_listTextureData);
			}
			else
			{
				data.m_detailData = GetDetailData(tipData.m_listDetailData);
			}
		}
		else if(isTexture)
		{
			data.m_textureData = GetTextureName(tipData.m_listTextureData);
		}
		else if(isDetail)
		{
			data.m_detailData = GetDetailData(tipData.m_listDetailData);
		}
		return data;
	}

	/// <summary>
	/// Picks one text id uniformly; -1 means the tip has no text ids.
	/// </summary>
	int GetTextTid(List<int> list)
	{
		if(list.Count == 0)
		{
			return -1;
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		return list[index];
	}
	/// <summary>
	/// This and GetDetailData pick one entry uniformly and return null on an empty list.
	/// </summary>
	TextureData GetTextureName(List<TextureData> list)
	{
		if(list.Count == 0)
		{
			return null;
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		return list[index];
	}
	DetailData GetDetailData(List<DetailData> list)
	{
		if (list.Count == 0)
		{
			return null;
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		return list[index];
	}
	/// <summary>
	/// Tips of Facebook, Google or GameCenter type are rejected when the account already has a
	/// Facebook id or GameCenter is connected; other types always pass, and null never does.
	/// </summary>
	bool IsTypeCheckSucess(Asset_TipData assetTip)
	{
		if(assetTip == null)
		{
			return false;
		}
		if (assetTip.m_type == eTipType.Facebook || assetTip.m_type == eTipType.Google || assetTip.m_type == eTipType.GameCenter)
		{
			if (AccountManager.Instance.IsFacebookId)
			{
				return false;
			}
			if (GameCenterManager.GetInstance().CheckConnect())
			{
				return false;
			}
			if (GameCenterManager.GetInstance().CheckConnect())
			{
				return false;
			}
		}
		return true;
	}
}
