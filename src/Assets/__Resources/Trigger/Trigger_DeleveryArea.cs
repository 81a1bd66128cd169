/*
 * When a collider tagged YE_HERO enters, this writes the area's NPC count into the shared delivery
 * info, logs it, sets the mission goal by game mode, then shows this area's title.
 */
using UnityEngine;

//---------------------------------------------
//-- 배달지점 도착 이벤트
//---------------------------------------------
public class Trigger_DeleveryArea : MonoBehaviour
{
  public int m_areaTID = 0;
  public int deliveryNpcCount = 0;

  //------------------------------------------------
  private void OnTriggerEnter( Collider other )
  {
    // Colliders with any other tag change nothing.
    if(!other.CompareTag("YE_HERO")) { return; }

    DB_DeliveryCommonInfo deliveryCommonDB = DB_PlayScene.Instance.m_DeliveryCommonDB;
    deliveryCommonDB.m_deliveryNpcCount = deliveryNpcCount;
    DB_PlayScene.Instance.PlayLog(9, deliveryNpcCount);

    //weekRanking DB setting
    if (GameState.IsGameMode_WeekRanking())
    {
      // In week ranking the goal is this area's NPC count.
      deliveryCommonDB.m_deliveryMissionGoalCount = deliveryNpcCount;
      // This rises on every entry, including re-entering the same area.
      deliveryCommonDB.m_deliveryAreaPassCount ++;
    }
    else
    {
      // Outside week ranking the goal comes from the successful-delivery mission.
      deliveryCommonDB.m_deliveryMissionGoalCount =
        PlayerDataBase.Instance.m_fieldMissionDB.GetGoalMissionCount(Asset_Common.MissionType.eSuccessDelivery);
    }

    //UI
    UIPlayManager.Instance.m_uiDelivery.m_deliveryAreaTitleControl.Show(m_areaTID);
  }
}
