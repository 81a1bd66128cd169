/*
 * Shows or hides an object once in Awake, based on the current game mode and the mode set in
 * m_useGameMode.
 */
using UnityEngine;

//
// 모드에 따른 오브젝트 활성화 정리
//
public class UIPlay_ActiveCheckForGameMode : MonoBehaviour
{
    public Asset_Common.UsingGameMode m_useGameMode = Asset_Common.UsingGameMode.eNone;

    public GameObject m_childGameObject = null;

    void Awake()
    {
		// The target is m_childGameObject when it is set, otherwise this object itself.
		GameObject obj = null;
		if ( m_childGameObject == null )
		{
			obj = this.gameObject;
		}
		else
		{		
			obj = m_childGameObject;
		}

        if (GameState.IsGameMode_Story())
        {
            if (m_useGameMode != Asset_Common.UsingGameMode.eStory)
            {
                obj.SetActive( false );
            }
            else
            {
				obj.SetActive( true );
            }

            return;
        }

        if (GameState.IsGameMode_WeekRanking())
        {
            //  주간랭킹에서는 무조건 보여야 할 오브젝트가 있다.

            if (m_useGameMode == Asset_Common.UsingGameMode.eCommonRank)
            {
				obj.SetActive( true );
                return;
            }

            // In weekly ranking, eCommonRank objects were already shown above, so only eWRank
            // objects show here.
            if (m_useGameMode != Asset_Common.UsingGameMode.eWRank)
            {
                obj.SetActive( false );
            }
            else
            {
                obj.SetActive( true );
            }

            return;
        }

		if (GameState.IsGameMode_DailyRanking())
		{
			//	일간랭킹에서도 무조건 보여야할 오브젝트가 있다.
			if (m_useGameMode == Asset_Common.UsingGameMode.eCommonRank)
			{
				obj.SetActive( true );
				return;
			}
			
			// Daily ranking pairs with eMRank in the same way.
			if (m_useGameMode != Asset_Common.UsingGameMode.eMRank)
			{
                obj.SetActive( false );
			}
			else
			{
                obj.SetActive( true );
			}
			
			return;
		}

        // Any mode other than story, weekly or daily ranking hides the object, whatever its tag.
        obj.SetActive( false );
    }

}
