/*
 * Data shapes for a tip row: text ids, texture pieces and detail entries, plus a distance range
 * and a mission-fail flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shared;

#region Asset Class 
[System.Serializable]
public class DetailData
{
    public eDetailType m_type;
    public string m_tid;
    public string m_tid2;
}

[System.Serializable]
public class TextureData
{
    public string m_fileName;
    public byte m_index;

    private static float[] s_offsetV = new float[] { 0.5f, 1f };

    /// <summary>
    /// An m_index of 0 gives a V offset of 0.5 and 1 gives 1.0; any other index throws
    /// IndexOutOfRangeException. Scale always halves V.
    /// </summary>
    public Vector2 Offset()
    {
        return new Vector2(0f, s_offsetV[m_index]);
    }

    public Vector2 Scale()
    {
        return new Vector2(1f, 0.5f);
    }
}

[System.Serializable]
public class Asset_TipData
{
    public int m_tid;
    public float m_textureRatio;
    public int m_distanceMin;
    public int m_distanceMax;
    public bool m_missionFail;
    public eTipType m_type;
    public List<int> m_listTextTid = new List<int>();
    public List<TextureData> m_listTextureData = new List<TextureData>();
    public List<DetailData> m_listDetailData = new List<DetailData>();
}
#endregion
