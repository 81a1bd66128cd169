// Stand-in for the touch pad script of Unity's Standard Assets (Mobile) "Joystick": the scripts read whether a
// finger is down on the pad and how many quick taps it had. There is no touch screen here: the player puts a finger
// on the pad and lifts it (Touch), from its typed commands.
// What it does not do: read touches, drag a thumb position, or draw the pad.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	/// <summary>The seconds within which a new touch continues the series of quick taps.</summary>
	const float TapTimeWindow = 0.5f;

	/// <summary>Taps in the current series of quick taps.</summary>
	public int tapCount;

	bool m_fingerDown;
	float m_lastTouch = float.NegativeInfinity;

	public bool IsFingerDown() { return m_fingerDown; }

	/// <summary>A finger put on the pad (true) or lifted from it (false).</summary>
	public void Touch(bool down)
	{
		if (down && !m_fingerDown)
		{
			tapCount = Time.time - m_lastTouch <= TapTimeWindow ? tapCount + 1 : 1;
			m_lastTouch = Time.time;
		}
		m_fingerDown = down;
	}
}
