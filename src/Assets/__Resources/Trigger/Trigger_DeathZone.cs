/*
 * Kills the hero on contact. Enchantments are reset, LifeManager is charged 100 as an obstacle
 * hit, and the death animation plays.
 */
using UnityEngine;

//--------------------------------------------
//-- Trigger_DeathZone
//--  - 해당 Block에 충돌될 경우 죽음 처리 
//--------------------------------------------
public class Trigger_DeathZone : MonoBehaviour
{
  private void OnTriggerEnter( Collider other )
  {
    if(!other.CompareTag("YE_HERO")){ return; }
    
    PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
    if (fieldCharDB == null) { return; }

    Player_AnimationControl myAnimControl = fieldCharDB.m_fieldChar.m_components.m_myAnimControl;
    if (myAnimControl)
    {
      DB_PlayScene.Instance.PlayLogInt(6, 0);
      //death
      LifeManager.Instance.InitEnchantAfterDeath();

      //player value
      LifeManager.Instance.CheckLife(100, Asset_Common.ObjectType.eObstacle);

      // Plays whatever CheckLife returned, and only when the animation control exists.
      myAnimControl.DoDeathAnim2(false, false); //isRightSide, isGoingCrash
    }
  }
}
