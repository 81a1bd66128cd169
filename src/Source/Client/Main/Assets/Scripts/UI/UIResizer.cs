/*
 * Shrinks its object uniformly on Awake for screens narrower than 4:6.6; it never enlarges.
 */
using UnityEngine;

public class UIResizer : MonoBehaviour {

    public float m_Ratio = 1.0f;

	// Use this for initialization
	void Awake () 
    {
		const float standardWidth = 4.0f;
        const float standardHeight = 6.6f;

        float realRatio = 1.0f;
        
        // For 720x1280 with m_Ratio 1: 720*4/6.6≈436.4, /1280≈0.34, so scale becomes 0.34.
        realRatio = ((float)Screen.width * standardWidth / standardHeight) / (float)Screen.height;
        realRatio = realRatio * m_Ratio;
        if (realRatio < 1.0f)
        {
            gameObject.transform.localScale = new Vector3(realRatio, realRatio, realRatio);
        }
	}
}
