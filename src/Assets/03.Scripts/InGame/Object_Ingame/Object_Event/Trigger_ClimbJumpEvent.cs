using UnityEngine;

/// <summary>
/// Holds climb tuning values: Trigger_ClimbStart reads the pre-climb height and ratio, and
/// Trigger_ClimbEnd reads the rest.
/// </summary>
public class Trigger_ClimbJumpEvent : MonoBehaviour {

    public float jumpPreClimbHeight;
    public float jumpClimbHeight;
    public float jumpPreClimbHeight_VerticalSpeedRatio = 1.0f;
    public float jumpClimbHeight_VerticalSpeedRatio = 0.5f;
    public float jumpClimbInAirVelocity = -100.0f;
    public float jumpClimbInitalVelocity = 2.0f;
}
