/*
 * Holds hang-flag data: the per-flag prefab, effect, sound and UI names, and how a flag pole is
 * split into score sectors. CalculateScoreSectors builds six cumulative height limits from the
 * pole length and the shared DB sizes. GetScoreSector then maps a flag height onto those limits.
 */
using UnityEngine;

//--------------------------------------------------------
//-- 플래그 오브젝트, 연출 FX 구분을 위한 Class
//--------------------------------------------------------

[System.Serializable]
public class HangFlagObject
{
  public Transform m_flagObjectPrefab;//스코어에 따라 생성될 플래그
  public Transform m_flagSpawnFXPrefab;
  public Asset_Common.FXComponentType m_fxCompType; //Pref 자체가 달라지는 연출
  public string m_FlagSoundName;//연출에 실행되고 있는 사운드 url

  //TopMessage
  public int m_textTid = 3100; //상단 툴팁에 대한 텍스트(초급자, 도움필요) 
  public string m_titleSpriteName = "01_FlagWord01"; //상단 툴팁에 대한 배경표시(3text)
  public string m_bgSpriteName = "01_FlagBG";

  //MiniResult
  public string m_spriteNameMiniResult = string.Empty;
}

[System.Serializable]
public class HangFlagSectorInfo
{
  public int[] m_flagScores;//각 구간에 부여한 스코어 MAX:6개
  [HideInInspector]
  public float[] m_sectorHeightList;

  /// <summary>
  /// eMax is returned for heights above the top limit.
  /// </summary>
  public enum FlagSector
  {
    e0, e1, e2, e3, e4, e5, eMax
  }

  /// <summary>
  /// 하드코딩 되어있기 때문에 Flag TEXT에 맞게 수정할 경우 하드 코드 수정 필요
  /// </summary>
  public void CalculateScoreSectors(float flagPoleLength)
  {
    DB_HangFlagInfo currentCommonDB = DB_PlayScene.Instance.m_DB_HangFlagInfo;
    float oxBallSizeY = currentCommonDB.m_oxBallSizeY;
    // The OX ball size and the perfect zone are taken off the top of the pole first; the remainder
    // is split into four equal sectors.
    flagPoleLength = flagPoleLength - oxBallSizeY;
    float tempMaxHeight = currentCommonDB.m_perfectZoneSizeY;
    flagPoleLength = flagPoleLength - tempMaxHeight;

    int maxSector = 6;
    // Rebuilt on each call. GetScoreSector reads all six entries, so this method must run before
    // it.
    m_sectorHeightList = new float[maxSector];
    // Example: pole 10, ball 1 and perfect zone 1 leave 8, so the unit is 2. The limits are 2, 4,
    // 6 and 8, then 9 for the perfect zone and 10 for the ball.
    float unitSectorHeight = flagPoleLength / 4;

    for (int i = 0; i < maxSector; i++)
    {
      if (i == 0)
      { 
        m_sectorHeightList[0] = unitSectorHeight;
      }
      else if (i == (maxSector - 2))
      {//Perfect 구역 높이값 
        m_sectorHeightList[maxSector - 2] = m_sectorHeightList[i - 1] + tempMaxHeight;
      }
      else if (i == (maxSector - 1))
      {
        m_sectorHeightList[maxSector - 1] = m_sectorHeightList[i - 1] + oxBallSizeY;
      }
      else
      {
        m_sectorHeightList[i] = m_sectorHeightList[i - 1] + unitSectorHeight;
      }
    }
  }

  public FlagSector GetScoreSector(float flagHeight)
  {
    // Lower bounds are exclusive and upper bounds inclusive: with limits 2, 4, ... a height of
    // exactly 2 is e0, and 2.1 is e1.
    if (flagHeight <= m_sectorHeightList[0])
    {
      return FlagSector.e0;
    }
    else if ((m_sectorHeightList[0] < flagHeight) &&
      (flagHeight <= m_sectorHeightList[1]))
    {
      return FlagSector.e1;
    }
    else if ((m_sectorHeightList[1] < flagHeight) &&
      (flagHeight <= m_sectorHeightList[2]))
    {
      return FlagSector.e2;
    }
    else if ((m_sectorHeightList[2] < flagHeight) &&
      (flagHeight <= m_sectorHeightList[3]))
    {
      return FlagSector.e3;
    }
    else if ((m_sectorHeightList[3] < flagHeight) &&
      (flagHeight <= m_sectorHeightList[4]))
    {
      return FlagSector.e4;
    }
    else if ((m_sectorHeightList[4] < flagHeight) &&
      (flagHeight <= m_sectorHeightList[5]))
    {
      return FlagSector.e5;
    }
    else
    {
      return FlagSector.eMax;
    }
  }
}
