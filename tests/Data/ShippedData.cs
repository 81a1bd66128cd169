using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Tests
{
	/// <summary>The Start scene's data path, as UIStartManager runs it: the patch read from the shipped files (through
	/// Data/UrlMap.txt), then the string table and the lookup tables.</summary>
	static class ShippedData
	{
		static PatchManager s_patched;	// the patch manager that has read the bundles (a new process has a new one)

		/// <summary>What the Start scene gives: the localizer with the English tables, the start screen's progress
		/// widgets and its AssetTable (with the stage xml parts Unity's serializer makes).</summary>
		public static AssetTable BuildStartScene()
		{
			Engine.Reset();
			GameState.IsPreStartSceneLoaded = true;
			AssetTable table = null;
			Engine.RunDeferred(() =>
			{
				CLanguage english = new CLanguage();
				english.m_Language = SystemLanguage.English;
				english.m_SystemTable = Resources.Load<TextAsset>("Localize/SystemText_English");
				english.m_TableFileName = "TextTable_English";
				new GameObject("LocalizeManager").AddComponent<LocalizeManager>().LanguageList = new CLanguage[] { english };

				UIStartManager start = new GameObject("UIStartManager").AddComponent<UIStartManager>();
				start.enabled = false;
				start.m_LabelProgressText = new GameObject("ProgressText").AddComponent<UILabel>();
				start.m_LabelProgressPercent = new GameObject("ProgressPercent").AddComponent<UILabel>();
				start.m_ProgressSlider = new GameObject("ProgressSlider").AddComponent<UISlider>();
				table = new GameObject("AssetTable").AddComponent<AssetTable>();
				table.m_StageTable.m_stageMapXml = new StageMapXml();
				table.m_StageTable.m_stageXml = new StageXml();
				start.m_AssetTable = table;
			});
			return table;
		}

		/// <summary>The Start scene after the patch: the bundles downloaded once a run, then the tables read.</summary>
		public static AssetTable Load()
		{
			AssetTable table = BuildStartScene();
			PatchManager patch = Singleton<PatchManager>.GetInstance();
			if (s_patched != patch)
			{
				Run(patch.Start());
				for (PatchManager.BundleType type = PatchManager.BundleType.Tables; type < PatchManager.BundleType.MAX; ++type)
					Run(patch.LoadData(type));
				s_patched = patch;
			}
			LocalizeManager.Instance.LoadTable();
			table.Init();
			return table;
		}

		/// <summary>Runs a coroutine to its end: nested routines in turn, a WWW until it is read.</summary>
		public static void Run(IEnumerator routine)
		{
			Stack<IEnumerator> stack = new Stack<IEnumerator>();
			stack.Push(routine);
			DateTime limit = DateTime.Now.AddSeconds(30);
			while (stack.Count > 0)
			{
				if (DateTime.Now > limit)
					throw new TimeoutException("the coroutine did not end");
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
					stack.Push(nested);
				else if (top.Current is WWW www)
					while (!www.isDone)
						Thread.Sleep(1);
			}
		}
	}
}
