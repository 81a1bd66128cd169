// Stand-in for PlayMaker's PlayMakerFSM (Hutong Games' visual state machines): the component that the scripts send
// events to. The graphs drawn in PlayMaker's editor are not here, so SendEvent only keeps the event as the last one
// the machine received. What it does not do: run PlayMaker's states, actions, variables or graphs.
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	string m_lastEvent = "";

	/// <summary>Sends the event to the machine.</summary>
	public void SendEvent(string eventName)
	{
		m_lastEvent = eventName ?? "";
	}
}
