/*
 * Eases camera smoothing and the hero's run speed over time after the hero enters a section.
 * OnTriggerEnter caches the hero's controller and starts two CalculateLerp values. Each frame,
 * Update feeds each active lerp's AddValue to the camera scroller, and the negated AddValue to the
 * hero's run speed. When the camera lerp reports it has finished, the camera focus target is
 * released.
 */
using UnityEngine;

//------------------------------------------------------------
//-- Trigger_CutCamera
//-- 특정 구간에서 카메라 움직임 조절
//------------------------------------------------------------
public class Trigger_CutCamera : MonoBehaviour
{
  public CalculateLerp m_AddSmoothTimeX;
  public CalculateLerp m_AddPlayerSpeed;

  private CCameraScrolling m_cameraScrolling;
  private Player_Controller m_myController;

  //............................................................
  private void OnDestroy()
  {
    m_cameraScrolling = null;
    m_myController = null;
  }

  //............................................................
  private void OnTriggerEnter(Collider other)
  {
    if (other.CompareTag("YE_HERO") == false) { return; }

    //field char value
    PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
    if (fieldCharDB == null) { return; }

    // Cached for Update_AddPlayerSpeed, which writes to this controller every frame while its lerp
    // is active.
    m_myController = fieldCharDB.m_fieldChar.m_components.m_myController;

    Enter_AddSmoothTimeX();
    Enter_AddPlayerSpeed();
  }

  //............................................................
  private void Update()
  {
    Update_AddSmoothTimeX();
    Update_AddPlayerSpeed();
  }

  //............................................................
  /// <summary>
  /// Time.smoothTime 초단위 보간 적용
  /// </summary>
  private void Enter_AddSmoothTimeX()
  {
    // Assigned on entry, just before the lerp starts, so Update_AddSmoothTimeX has a scroller to
    // write to.
    m_cameraScrolling = PlayManager.Instance.m_gameCameraScrolling;
    
    m_AddSmoothTimeX._Enter();
  }
  //............................................................
  /// <summary>
  /// Time.smoothTime 초단위 보간 적용
  /// </summary>
  private void Update_AddSmoothTimeX()
  {
    if (!m_AddSmoothTimeX.IsActive) { return; }

    m_AddSmoothTimeX._Update();

    m_cameraScrolling.AddSmoothTimeX(m_AddSmoothTimeX.AddValue);

    // The focus is released only on the frame when _Exit returns true.
    if (m_AddSmoothTimeX._Exit())
    {
      PlayManager.Instance.m_gameCameraFocus.ReleaseTarget();
    }
  }

  //............................................................
  /// <summary>
  /// 캐릭터 스피드 보간 적용
  /// </summary>
  private void Enter_AddPlayerSpeed()
  {
    // The hero's current run speed is handed to the lerp when it starts.
    m_AddPlayerSpeed._Enter( m_myController.movement.runSpeed );
  }
  
  //............................................................
  /// <summary>
  /// 캐릭터 스피드 보간 적용
  /// </summary>
  private void Update_AddPlayerSpeed()
  {
    if( !m_AddPlayerSpeed.IsActive ){ return; }
    
    m_AddPlayerSpeed._Update();
    
    // The value is negated, so an AddValue of 2 is passed as -2.
    m_myController.Do_AddRunSpeed( -m_AddPlayerSpeed.AddValue );
    
    // The result is ignored: unlike the camera lerp, finishing the speed lerp triggers no extra
    // action.
    m_AddPlayerSpeed._Exit();
  }
}
