using UnityEngine;

/// <summary>
/// Breaks a coin box when anything enters its trigger, with no tag check. It plays the sound,
/// spawns coins at the player's current run speed, adds combo and box score, and reports the hit,
/// the box mission and a play log. It then swaps renderers and starts sprite animations. The
/// collider turns off so the box breaks once, and OnDisable turns it back on for the next use.
/// </summary>
public class Trigger_BreakableCoinBox : MonoBehaviour {

    public bool bigBox = false;

    public Transform[] postDisableRendererList = null;
    public Transform[] postEnableRendererList = null;

    public Transform[] postPlayAnimationSM2List = null;

    public CreateItemCoins m_createCoins = null;
    public ObjectHelper m_objectHelper = null;

    public string m_SoundName = null;

    void Start()
    {
        // Copies the size flag to the coin spawner once at Start, before any break.
        m_createCoins.bigBox = bigBox;
    }

    void OnDisable()
    {
        collider.enabled = true;
    }

    void OnTriggerEnter(Collider other)
    {
        AudioManager.Instance.Play(audio, m_SoundName, false);

        // When no player controller is found, speed stays 0 and jumping stays false, so coins
        // spawn with zero speed and CountingCombo receives false.
        float fSpeed = 0.0f;
        bool bJumping = false;

        PlayerDataBase_FieldChar playerField = PlayerDataBase.Instance.m_fieldCharDB;

        if (playerField != null)
        {
            Player_Controller _pc = playerField.m_fieldChar.m_components.m_myController;

            if (_pc != null)
            {
                fSpeed = _pc.GetDeltaRunSpeed();
                bJumping = _pc.IsJumping();
            }
        }

        if (m_createCoins)
            m_createCoins.Spawn(Asset_Common.ObjectType.eBox, fSpeed);

        ScoreManager.Instance.CountingCombo(bJumping, Asset_Common.AttackType.eNone);
        ScoreManager.Instance.AddScoreCoinBox();

        if (m_objectHelper)
            m_objectHelper.CollisionHit();

        // 미션 체크
        PlayerDataBase.Instance.m_fieldMissionDB.CheckMission(Asset_Common.MissionType.eProbeBox);

        // LOG
        DB_PlayScene.Instance.PlayLog(0, 1);

        PostDisableRendererList();
        PostEnableRendererList();
        PostPlayAnimationSM2List();

        // Turned off last, after all effects, so further entries are ignored until the object is
        // disabled.
        collider.enabled = false;
    }

    private void PostDisableRendererList()
    {
        if (postDisableRendererList.Length == 0)
            return;

        for(int i = 0, max = postDisableRendererList.Length; i < max; ++i)
        {
            postDisableRendererList[i].renderer.enabled = false;
        }
    }

    private void PostEnableRendererList()
    {
        if (postEnableRendererList.Length == 0)
            return;

        for (int i = 0, max = postEnableRendererList.Length; i < max; ++i)
        {
            postEnableRendererList[i].renderer.enabled = true;
        }
    }

    private void PostPlayAnimationSM2List()
    {
        if (postPlayAnimationSM2List.Length == 0)
            return;

        PackedSprite PS = null;

        for (int i = 0, max = postPlayAnimationSM2List.Length; i < max; ++i)
        {
            PS = postPlayAnimationSM2List[i].gameObject.GetComponent<PackedSprite>();

            // Only entries with a PackedSprite get their renderer shown and their default
            // animation played; the others are left unchanged.
            if (PS)
            {
                postPlayAnimationSM2List[i].renderer.enabled = true;
                PS.PlayAnim(PS.defaultAnim);
            }
        }
    }
}
