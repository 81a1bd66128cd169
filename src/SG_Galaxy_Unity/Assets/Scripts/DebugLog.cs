/*
 * Sends messages to Unity's Debug.Log, LogWarning or LogError through one shared instance that is
 * created on first use, picking the target from the Type value.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugLog {
	public enum Type {
		Log = 0,
		Warning,
		Error,
	}
	private delegate void Log(string _Message, UnityEngine.Object _Context);
	
	private List<System.Delegate> m_Log = new List<System.Delegate>();
	
	private DebugLog() {
		m_Log.Add(new Log(UnityEngine.Debug.Log));
		m_Log.Add(new Log(UnityEngine.Debug.LogWarning));
		m_Log.Add(new Log(UnityEngine.Debug.LogError));
	}

#region 싱글톤
	
	private static DebugLog m_Instance = null;
	
	public static DebugLog GetInstance() {
		if (m_Instance == null) {
			m_Instance = new DebugLog();
		}
		return m_Instance;
	}
	
#endregion	
	
	public void Write(Type _Type, string _Message, UnityEngine.Object _Context = null) {
		// The enum value is used directly as the list index, so Log, Warning and Error must stay
		// in the order the constructor adds the delegates.
		Log log = (Log)(m_Log[(int)_Type]);
		log(_Message, _Context);
	}
}
