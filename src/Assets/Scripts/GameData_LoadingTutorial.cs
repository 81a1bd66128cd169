/*
 * Two inspector-settable values: the tutorial ID (default 0) and the tutorial level (default 1).
 */
using UnityEngine;

[System.Serializable]
public class GameData_LoadingTutorial
{
    public int m_tutorialId = 0;
    public int m_tutorialLevel = 1;
}
