/*
 * Holds pet skill movement state and eases a parent transform toward a destination, one SmoothDamp
 * step per call, carrying velocity between calls so repeated per-frame calls give smooth motion.
 */
using UnityEngine;

// 이동할 때 전용 이동 함수 필요함
[System.Serializable]
public class PetSkillHelper_MoveInfo
{
    [System.NonSerialized]
    public bool m_isMoveToDest = false;
    [System.NonSerialized]
    public Transform m_moveDestPoint = null;

    /// <summary>
    /// SmoothDamp's ref velocity for each axis, which must persist between calls.
    /// </summary>
    [System.NonSerialized]
    public float m_xVelocity = 0.0f;
    [System.NonSerialized]
    public float m_yVelocity = 0.0f;

    public float returnFollowDelayTime = 1.0f;
    public float moveSmoothTimeX = 0.05f;
    public float moveSmoothTimeY = 0.1f;

    public void MoveToDestination(Transform parentTransform)
    {
        if (m_moveDestPoint == null)
        {
            return;
        }

        float smoothY = Mathf.SmoothDamp(parentTransform.position.y, m_moveDestPoint.position.y, ref m_yVelocity, moveSmoothTimeY);
        // A NaN on either axis returns before anything is written, so the transform stays where it
        // was for that call.
        if (float.IsNaN(smoothY))
        {
            return;
        }

        float smoothX = Mathf.SmoothDamp(parentTransform.position.x, m_moveDestPoint.position.x, ref m_xVelocity, moveSmoothTimeX);
        if (float.IsNaN(smoothX))
        {
            return;
        }

        Vector3 highlyPossiblePosition = Vector3.zero;
        // Z is forced to 0, dropping any depth the parent had.
        highlyPossiblePosition.Set(smoothX , smoothY, 0.0f);
        parentTransform.position = highlyPossiblePosition;
    }
}

[System.Serializable]
public class PetSkillHelper_PetInfo
{
    [System.NonSerialized]
    public CommonEnum.FIELDBOT_ORDER m_fieldBotOrder;
}
