/*
 * Loads the "StageTable" asset into a dictionary of StageData keyed by string tid. Each entry
 * holds a name, a lowercased file name, a distance goal and an optional list of distances.
 * LoadStage is separate from the table. It finds the StageHelper in the scene, hands its spawn
 * point and camera offset back through ref arguments, and then loads and starts the stage blocks.
 * _DestroyAll releases the stage instance and asks the helper's background and block info to
 * destroy themselves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

[System.Serializable]
public class StageData
{
	public string m_tid;
	public string m_stageName;
	/// <summary>
	/// Stored lowercased by the loader, so comparisons against it should use lowercase names.
	/// </summary>
	public string m_stageFileName;
	public int m_stageDistanceGoal;
	/// <summary>
	/// Stays null when the distanceDZ attribute is missing, empty or exactly "none".
	/// </summary>
	public BetterList<int> m_stageDistanceDZ;
}

[System.Serializable]
public class StageXml
{
	[HideInInspector]
	public StageHelper m_stageHelper;
	GameObject m_stagePrefab;
	GameObject m_stageInstance;
	[HideInInspector]
	public Dictionary<string, StageData> m_stageDic = new Dictionary<string, StageData>();

	/// <summary>
	/// Keeps m_stageHelper referenced after its parts are destroyed; only InitField or the next
	/// LoadStage replaces it.
	/// </summary>
	public void _DestroyAll()
	{
		m_stagePrefab = null;

		//============================================================
		//Stage 
		//============================================================
		if (m_stageInstance)
		{
			UnityEngine.Object.Destroy(m_stageInstance);
			m_stageInstance = null;
		}
		//============================================================

		if (m_stageHelper)
		{
			m_stageHelper.m_stageBackGround.Destroy();
			m_stageHelper.m_stageBlockInfo._DestroyAll();
		}
	}


	/// <summary>
	/// Clears the helper so LoadStage always looks the StageHelper up again from the current scene.
	/// </summary>
	public void InitField()
	{
		m_stageHelper = null;
	}

	//============================================================================================//
	//public Functions
	//============================================================================================//

	public bool IsExistStageData(string tid)
	{
		if (!m_stageDic.ContainsKey(tid))
			return false;

		return true;
	}

	public StageData GetStageData(string tid)
	{
		if (!m_stageDic.ContainsKey(tid))
			return null;

		return m_stageDic[tid];
	}

	/// <summary>
	/// Stage Block Prefabs을 로딩 및 초기화.
	/// </summary>
	public bool LoadStage(string tid, ref Transform startPointChar, ref float camOffsetY)
	{
		InitField();
		m_stageHelper = GameObject.FindObjectOfType<StageHelper>();
		if (m_stageHelper == null)
		{
			return false;
		}

		if (m_stageHelper.m_stageBlockInfo == null)
		{
			return false;
		}

		startPointChar = m_stageHelper.m_spawnPointChar;
		camOffsetY = m_stageHelper.m_stageCamOffsetY;
		m_stageHelper.m_stageBlockInfo.LoadStageBlock();
		m_stageHelper.m_stageBlockInfo.StartStageBlocks();

		return true;
	}

	/// <summary>
	/// Load the XML.
	/// </summary>
	public void LoadXML()
	{
		var textAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "StageTable");
		if (textAsset)
		{
			var doc = RyXmlTools.loadXml(textAsset);
			if (doc != null)
			{
				GetElements(doc, "StageList");
			}
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Stage XML Table) : tables/StageTable", null);
		}
	}

	/// <summary>
	/// 테이블을 읽는다.
	/// </summary>
	/// <param name="doc">Document.</param>
	private void GetElements(XmlDocument doc, string tagName)
	{
		//-------------------------------------------------------------
		//StageList
		XmlNodeList nodes = doc.GetElementsByTagName(tagName);

		// Parses only when exactly one element carries the tag; otherwise the dictionary stays as
		// it was.
		if (nodes != null && nodes.Count == 1)
		{
			XmlAttribute attr;
			XmlNodeList mainChildnodes = nodes[0].ChildNodes;
			if (mainChildnodes != null)
			{
				int mainChildCnt = mainChildnodes.Count;
				for (int i = 0; i < mainChildCnt; i++)
				{
					//StageList Child
					XmlNode childnode = mainChildnodes[i];
					StageData stageData = new StageData();
					attr = childnode.Attributes["tid"];
					if (null != attr)
						stageData.m_tid = attr.Value;

					attr = childnode.Attributes["name"];
					if (null != attr)
						stageData.m_stageName = attr.Value;

					attr = childnode.Attributes["fileName"];
					if (null != attr)
						stageData.m_stageFileName = attr.Value.ToLower();

					attr = childnode.Attributes["distanceGoal"];
					if (null != attr)
						stageData.m_stageDistanceGoal = Int32.Parse(attr.Value);

					attr = childnode.Attributes["distanceDZ"];
					if (null != attr)
					{
						var distanceDZ = attr.Value;
						// The "none" check is case-sensitive, so "None" would reach Int32.Parse
						// and throw.
						if (!string.IsNullOrEmpty(distanceDZ) && string.Compare(distanceDZ, "none") != 0)
						{
							string[] splitdistanceDZ = Regex.Split(distanceDZ, ",");
							int size = splitdistanceDZ.Length;
							if (size > 0)
							{
								stageData.m_stageDistanceDZ = new BetterList<int>();
								for (int j = 0; j < size; j++)
								{
									// Trimming lets entries such as "100, 200" parse.
									splitdistanceDZ[j] = splitdistanceDZ[j].Trim();
									stageData.m_stageDistanceDZ.Add(Int32.Parse(splitdistanceDZ[j]));
								}
							}
						}
					}

					// A node without a tid attribute gives a null key, which Dictionary.Add
					// rejects with an exception. A repeated tid also throws.
					m_stageDic.Add(stageData.m_tid, stageData);
				}
			}
		}
	}
}
