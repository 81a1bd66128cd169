/// <summary>
/// Bundles tip ids with texture and detail data; m_tipTextTid defaults to -1.
/// </summary>
public class LoadingData
{
	public int		m_tipTid;
	public TextureData m_textureData;
	public DetailData m_detailData;
    public int      m_tipTextTid = -1;
}
