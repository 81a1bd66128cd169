/*
 * Whenever enabled in a play scene, switches on every object in m_activeList and then switches off
 * every object in m_deactivateList.
 */
using UnityEngine;

public class ActiveList : MonoBehaviour
{
    public GameObject[] m_activeList;
    public GameObject[] m_deactivateList;

    void OnEnable()
    {
        if (GameState.IsPlayScene())
        {
            for (int i = 0, max = m_activeList.Length; i < max; ++i)
            {
                m_activeList[i].SetActive(true);
            }

            // Deactivation runs second, so an object listed in both arrays ends up inactive.
            for (int i = 0, max = m_deactivateList.Length; i < max; ++i)
            {
                m_deactivateList[i].SetActive(false);
            }
        }
    }
}
