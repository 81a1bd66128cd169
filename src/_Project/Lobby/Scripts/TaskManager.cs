using System.Collections.Generic;

/// <summary>
/// 씬별로 나중에 할 일을 맡아 두는 곳
///  - eTask : 씬에서 확인하고 지우는 표시 (ContainsTask)
///  - CTask : 씬이 시작될 때 실행되는 작업 (RunTask)
/// </summary>
public class TaskManager : Singleton<TaskManager>
{
	private Dictionary<GameState.SCENE_TYPE, List<eTask>> m_TaskDic = new Dictionary<GameState.SCENE_TYPE, List<eTask>>();
	private Dictionary<GameState.SCENE_TYPE, List<CTask>> m_RunTaskDic = new Dictionary<GameState.SCENE_TYPE, List<CTask>>();

	public void AddTask(GameState.SCENE_TYPE _Scene, eTask _Task)
	{
		List<eTask> list;
		if (!m_TaskDic.TryGetValue(_Scene, out list))
		{
			list = new List<eTask>();
			m_TaskDic.Add(_Scene, list);
		}

		if (!list.Contains(_Task))
		{
			list.Add(_Task);
		}
	}

	/// <summary>
	/// 해당 씬에 할 일이 있는지 (_Remove 면 있을 때 지운다)
	/// </summary>
	public bool ContainsTask(GameState.SCENE_TYPE _Scene, eTask _Task, bool _Remove)
	{
		List<eTask> list;
		if (!m_TaskDic.TryGetValue(_Scene, out list))
		{
			return false;
		}

		if (!list.Contains(_Task))
		{
			return false;
		}

		if (_Remove)
		{
			list.Remove(_Task);
		}
		return true;
	}

	public void AddRunTask(GameState.SCENE_TYPE _Scene, CTask _Task)
	{
		List<CTask> list;
		if (!m_RunTaskDic.TryGetValue(_Scene, out list))
		{
			list = new List<CTask>();
			m_RunTaskDic.Add(_Scene, list);
		}

		list.Add(_Task);
	}

	/// <summary>
	/// 씬이 시작될 때 그 씬에 맡겨 둔 작업을 실행하고 비운다
	/// </summary>
	public void RunTask(GameState.SCENE_TYPE _Scene)
	{
		List<CTask> list;
		if (!m_RunTaskDic.TryGetValue(_Scene, out list))
		{
			return;
		}

		m_RunTaskDic.Remove(_Scene);
		for (int i = 0; i < list.Count; ++i)
		{
			list[i].Run();
		}
	}

	public void Clear()
	{
		m_TaskDic.Clear();
		m_RunTaskDic.Clear();
	}
}
