/*
 * Lets the hero jump in mid-air after falling into this zone. On hero entry the collider switches
 * off, so the zone fires once per enable, and CheckInput is scheduled 0.03 s later. That call
 * rechecks the hero and, if the hero is still not jumping and has no outer death state, starts the
 * drop jump with this zone's speed ratio and return time. Disabling or destroying the object
 * cancels a pending check.
 */
using UnityEngine;

//--------------------------------------------
//-- 공중에서의 점프 트리거
//--------------------------------------------
public class Trigger_DropJumpEvent : MonoBehaviour
{
  //verticalSpeedRatio 를 점프할 수 있는 수치보다 높아서 truble이 있다면 입력필요
  public float verticalSpeedRatio = 1.2f;   
  public float verticalSpeedReturnTime = 2.0f;
  
  //..............................................
  private void OnDestroy()
  {
    CancelInvoke("CheckInput");
  }
  //..............................................
  private void OnEnable()
  {
    if( !GameState.IsPlayScene() ){ return; }

    // Re-arms the one-shot trigger each time the object becomes active in the play scene.
    GetComponent<Collider>().enabled = true;
  }
  //..............................................
  private void OnDisable()
  {
    if( !GameState.IsPlayScene() ){ return; }

    CancelInvoke("CheckInput");
  }

  //..............................................
  private void OnTriggerEnter( Collider other )
  {
    if(!other.CompareTag("YE_HERO")) { return; }

    GetComponent<Collider>().enabled = false;

    PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
    if (fieldCharDB == null) { return; }

    FieldCharInstance fieldChar = fieldCharDB.m_fieldChar.m_components;
    if (fieldChar.m_myController == null) { return; }
    // A hero who is already jumping gets no drop jump.
    if (fieldChar.m_myController.IsJumping() == true) { return; }
    Invoke("CheckInput", 0.03f);
  }
  //..............................................
  private void CheckInput()
  {
    PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
    if (fieldCharDB == null) { return; }

    FieldCharInstance fieldChar = fieldCharDB.m_fieldChar.m_components;
    if (fieldChar.m_myController == null) { return; }
    // Checked again because the hero may have jumped during the 0.03 s delay.
    if (fieldChar.m_myController.IsJumping() == true) { return; }

    // Only a hero with no outer death state gets the jump.
    if (fieldChar.m_myController.outerDeathState == CommonEnum.DEATH_STATE.eNone)
    {
      //success
      fieldChar.m_myAnimControl.DoDropJump(verticalSpeedRatio, verticalSpeedReturnTime);
    }
  }
}
