// Stand-in for the touch pad script of Unity's Standard Assets (Mobile) "Joystick": the scripts read whether a
// finger is down on the pad and how many quick taps it had. There is no touch screen here, so the pad is pressed
// through Press and Release (the player's input or a test), as the engine stand-in's Input.PressKey presses keys.
// Taps that follow each other within tapTimeWindow seconds count up tapCount; it drops to 0 once the window
// passes with the finger up. What it does not do: read Input touches, drag a thumb position, or draw the pad.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	/// <summary>Taps in the current series of quick taps.</summary>
	public int tapCount;

	/// <summary>Seconds within which a new tap adds to the series.</summary>
	public float tapTimeWindow = 0.3f;

	bool m_fingerDown;
	float m_lastTapTime = float.NegativeInfinity;

	public bool IsFingerDown() { return m_fingerDown; }

	/// <summary>A finger touches the pad.</summary>
	public void Press()
	{
		if (m_fingerDown)
			return;
		m_fingerDown = true;
		tapCount = Time.time - m_lastTapTime <= tapTimeWindow ? tapCount + 1 : 1;
		m_lastTapTime = Time.time;
	}

	/// <summary>The finger leaves the pad.</summary>
	public void Release()
	{
		m_fingerDown = false;
	}

	void Update()
	{
		if (!m_fingerDown && tapCount > 0 && Time.time - m_lastTapTime > tapTimeWindow)
			tapCount = 0;
	}

	void OnDisable()
	{
		m_fingerDown = false;
		tapCount = 0;
	}
}
