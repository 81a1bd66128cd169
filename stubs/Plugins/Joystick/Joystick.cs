// Stand-in for the touch pad script of Unity's Standard Assets (Mobile) "Joystick": the scripts read whether a
// finger is down on the pad and how many quick taps it had. There is no touch screen here: no finger is ever down.
// What it does not do: read touches, drag a thumb position, or draw the pad.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	/// <summary>Taps in the current series of quick taps.</summary>
	public int tapCount;

	public bool IsFingerDown() { return false; }
}
