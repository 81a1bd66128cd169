/*
 * Marks the hero as entering or leaving a delivery section. m_start true sets the in-area flag and
 * false clears it, so the same component serves both ends of a section. It also holds alpha-tween
 * helpers that fade a GameObject in to 1 or out to 0.
 */
using UnityEngine;
using System.Collections;

//-------------------------------------------------------------
//-- 배달구간 시작 트리거
//--------------------------------------------------------------
public class Trigger_DeliveryControl : MonoBehaviour
{
  public int deliveryNpcCount = 0;
  public bool m_start = true; //false 는 end in trigger

  private void OnTriggerEnter( Collider other )
  {
    if(!other.CompareTag("YE_HERO")){ return; }

    PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
    if (fieldCharDB != null)
    {
      Player_BasicControl control = fieldCharDB.m_fieldChar.m_components.m_myBasicControl;
      if (control != null)
      {
        control.Set_IsInDeliveryArea(m_start);
      }
    }
  }
  //.................................................
  private void BeginTweenAlpha(GameObject go, float duration)
  {
    TweenAlpha.Begin(go, duration, 1.0f);
  }
  //.................................................
  private IEnumerator EndTweenAlpha(GameObject go, float delayTime, float duration)
  {
    // A zero delay starts the fade without yielding, on the frame the coroutine starts.
    if (delayTime == 0)
    {
      TweenAlpha.Begin(go, duration, 0.0f);
    }
    else
    {
      yield return new WaitForSeconds(delayTime);
      TweenAlpha.Begin(go, duration, 0.0f);
    }
  }
}
