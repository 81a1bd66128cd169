/*
 * Shows the end-of-delivery result when the hero arrives. A perfect run starts a coroutine that
 * shows the perfect effect, works out a bonus from the base delivery score, raises it by a skill
 * percentage, adds it and shows the total. Other runs reset the repeat state at once. Both paths
 * end with InitRepeat.
 */
using UnityEngine;
using System.Collections;

//-------------------------------------------------------------------
//-- Trigger_DeleveryResult
//--  - 100%(퍼펙트) 여부에 따라서 연출이 다르도록 함.
//-------------------------------------------------------------------
public class Trigger_DeleveryResult : MonoBehaviour
{
  //----------------------------------------------
  private void OnTriggerEnter( Collider other )
  {
    if(!other.CompareTag("YE_HERO")) { return; }

    bool isPerfect = DB_PlayScene.Instance.m_DeliveryCommonDB.IsDeliveryPerfect();

    if (isPerfect)
    {
      StartCoroutine(DisplayDeliveryPerfectScore());

    }
    else
    {
      //player index reset
      DB_DeliveryCommonInfo deliveryCommonDB = DB_PlayScene.Instance.m_DeliveryCommonDB;
      deliveryCommonDB.InitRepeat();
    }
  }
  //.................................................
  private IEnumerator DisplayDeliveryNormalScore(int score)
  {
    UIPlayManager uIPlayManager = UIPlayManager.Instance;
    PanelManager.GetInstance().Active(PanelManager.PanelType.Play_DeliveryScroe, true);
    uIPlayManager.DisplayDeliveryNormalResult( score );

    // WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the pause at about
    // 2 real seconds. For example, at timeScale 0.5 it waits 1 scaled second.
    yield return new WaitForSeconds(2.0f * Time.timeScale);

    PanelManager.GetInstance().Active(PanelManager.PanelType.Play_DeliveryScroe, false);
  }
  //.................................................
  private IEnumerator DisplayDeliveryPerfectScore()
  {
    UIPlayManager.Instance.DisplayDeliveryPerfect();
    
    yield return new WaitForSeconds(1.0f * Time.timeScale);

    PanelManager.GetInstance().Active(PanelManager.PanelType.Play_DeliveryScroe, true);

    ScoreManager scoreManager = ScoreManager.Instance;
    int baseScore = scoreManager.deliveryScore;

    DB_DeliveryCommonInfo commonDB = DB_PlayScene.Instance.m_DeliveryCommonDB;
    int successBonusScore = commonDB.GetBonusScoreByDeliveryPerfect(baseScore);

    //기술에 의한 배수 적용
    float inchantValue = SkillManager.GetInstance().GetValue(702);//배달시 점수 %값
    if (inchantValue > 0)
    {
      // The percentage bonus is rounded up: 33 at 10% gives 3.3, ceiled to 4, for a total of 37.
      successBonusScore += Mathf.CeilToInt(successBonusScore * (inchantValue * 0.01f));
    }

    ScoreManager.Instance.AddScoreDeliveryBonus(successBonusScore);
    // Shows ScoreManager's m_totalAddScore, not the local successBonusScore.
    UIPlayManager.Instance.DisplayDeliveryBouns(ScoreManager.Instance.m_totalAddScore);

    yield return new WaitForSeconds(1.45f * Time.timeScale);

    // InitRepeat follows only after the panel closes, at the very end of the coroutine.
    PanelManager.GetInstance().Active(PanelManager.PanelType.Play_DeliveryScroe, false);

    //player index reset
    commonDB.InitRepeat();
  }
}
