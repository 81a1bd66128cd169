/*
 * Passes camera target and stop-position settings on to the CCameraScrolling component on the same
 * object. On Awake it follows targets[0] if one is set, and other scripts call its public methods
 * to switch the target, change the height offset or set where the camera stops.
 */
using UnityEngine;

[RequireComponent(typeof(CCameraScrolling))]
public class CCameraFocus : MonoBehaviour
{
	public	Transform[] targets;
                    
    private Transform m_thisTransform;
    private CCameraScrolling cameraScrolling;
        
        
	void Awake()
    {
		m_thisTransform = transform;
        cameraScrolling = GetComponent<CCameraScrolling>();
        
        // targets must have at least one element; an empty array throws here.
        if(targets[0] != null)
        {  
            SetupTarget();
        }
	}
    
    // call : 활성 씬에서..
    public void SetupTarget()
    {
        if(cameraScrolling)
        { 
            // Only targets[0] is ever used as the camera target.
            cameraScrolling.SetTarget(targets[0],true);
        }
    }
    
    // rotation gear pass event
    public void SetupCamOffsetY(float camOffsetY)
    {
        if(cameraScrolling)
        { 
			cameraScrolling.addCamHeightOffset = camOffsetY;
        }
    }
    
    // call : 활성 씬에서..    
    public void ReleaseTarget()
    {
        if(cameraScrolling)
        { 
            // Releasing the target also zeroes the stop destination, so an earlier stop point does
            // not carry over.
            cameraScrolling.SetTarget(null, true);
            cameraScrolling.StopDestPostion = Vector3.zero;
        }
    }
    
    public void SetDestPositionForStop(Vector3 deltaPosOffset)
    {
        if(cameraScrolling)
        { 
			// The stop point is relative to this camera's current position; for example, a
			// position of (10,0,0) with an offset of (5,2,0) gives (15,2,0).
			cameraScrolling.StopDestPostion = m_thisTransform.position + deltaPosOffset;
        }
    }
	
}
