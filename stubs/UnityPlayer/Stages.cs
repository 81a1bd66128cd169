// Stand-in for the Unity player: the stage scenes (level design), which are not written. Each stage of StageTable is
// registered under its scene file's name as a blank stage: its StageHelper (no blocks, no backgrounds) whose
// character spawn point stands on one long floor collider. The Play scene adds it (Application.LoadLevelAdditiveAsync).
using UnityEngine;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class Stages
	{
		/// <summary>The scene index of the first stage: the stages come after the game's scenes in the build.</summary>
		const int FirstIndex = (int)GameState.SCENE_TYPE.MAX;

		/// <summary>How far the floor runs along the x axis from the spawn point: past the longest stage.</summary>
		const float FloorLength = 100000.0f;

		/// <summary>Registers the scene of each stage of the loaded StageTable.</summary>
		public static void Register()
		{
			int index = FirstIndex;
			foreach (StageData stage in AssetTable.Instance.m_StageTable.m_stageXml.m_stageDic.Values)
			{
				string name = stage.m_stageFileName;
				Engine.RegisterScene(index++, name, () => Build(name));
			}
		}

		static void Build(string name)
		{
			GameObject root = new GameObject(name);
			StageHelper helper = root.AddComponent<StageHelper>();
			helper.m_stageBlockInfo = Child(root, "StageBlockInfo").AddComponent<StageBlockInfo>();
			helper.m_spawnPointChar = Child(root, "SpawnPoint_Char").transform;
			helper.m_stageBackGround = Child(root, "Background").AddComponent<StageBackground>();
			helper.m_stageBackgroundRandom = Child(root, "BackgroundRandom").AddComponent<StageBackground>();

			// The floor's top is at y 0, where the spawn point is.
			BoxCollider floor = Child(root, "Floor").AddComponent<BoxCollider>();
			floor.size = new Vector3(FloorLength, 1.0f, 10.0f);
			floor.center = new Vector3(FloorLength * 0.5f - 10.0f, -0.5f, 0.0f);
			SceneFiller.Fill(root);
		}
	}
}
