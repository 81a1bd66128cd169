/*
 * Runs the boot splash: shows each configured logo in turn, plays the intro movie, then starts
 * loading the Start scene. Awake keeps the screen awake and sets the flag that GameState checks
 * before it preloads or releases bundles. SetLodingSlider maps load progress onto the slider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public struct Logo
{
    public Transform logo;
    /// <summary>
    /// Seconds the logo stays fully shown before its fade begins; FadeTime is the length of that
    /// fade.
    /// </summary>
    public float DurationTime;
    public float FadeTime;

    public void Destroy()
    {
        logo = null;
    }
};

public class GameLogoControl : MonoBehaviour
{
    public UISlider m_loadingSlider;
    public UILabel  m_ProgressLabel;
    public Camera   m_Camera;

    public List<Logo> m_LogoList = new List<Logo>();

    Vector3 m_localPosZ = Vector3.zero;

    void OnDestroy()
    {
        for(int i = 0, max = m_LogoList.Count; i < max; ++i)
            m_LogoList[i].Destroy();

        m_LogoList.Clear();
        m_LogoList = null;
    }

    void Awake()
    {
        m_loadingSlider.sliderValue = 0.0f;
        // Stops the device from dimming or sleeping during the logos and the loading.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameState.IsPreStartSceneLoaded = true;
    }

    void Start()
    {
        StartCoroutine(Execute());
    }

    IEnumerator Execute()
    {
        int nCount = m_LogoList.Count;
        for (int i = 0; i < nCount; ++i )
        {
            // Earlier logos get larger negative z values. With 3 logos, z is -30, -20 and -10, so
            // each logo sits at its own depth.
            m_localPosZ.Set(0, 0, -(nCount - i) * 10.0f );
            m_LogoList[i].logo.localPosition = m_localPosZ;
            
            m_LogoList[i].logo.gameObject.SetActive(true);
            yield return new WaitForSeconds(m_LogoList[i].DurationTime);
            
            // The fade starts and the loop moves on without waiting for it, so the next logo
            // appears while this one fades.
            TweenAlpha.Begin(m_LogoList[i].logo.gameObject, m_LogoList[i].FadeTime, 0.0f);
        }

		// The movie coroutine runs on its own, and the loop below polls until the movie ends.
		StartCoroutine(MovieManager.GetInstance().Play("intro.mp4", true, m_Camera, false));

		while (MovieManager.IsPlaying()) yield return null;

        LocalizeManager.Instance.SetLabel(m_ProgressLabel, 17018);
        // Loads the Start scene with no minimum wait and without resetting the open-dialog list.
        GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Start, 0.0f, false);
    }

    public void SetLodingSlider(float fProgressValue, float fCurrentCount, float fTotalCount)
    {
        // The finished count plus the current item's progress, as a share of the total, scaled
        // into 0 to 0.7 so the bar stops at 70%. Progress 0.5, count 1 and total 3 give 0.35.
        // fTotalCount must be non-zero.
        float fSliderValue = (fProgressValue + fCurrentCount) / fTotalCount * 0.7f;
        m_loadingSlider.sliderValue = fSliderValue;
    }
}
