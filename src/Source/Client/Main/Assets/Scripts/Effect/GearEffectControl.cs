/*
 * Spawns pooled sprite effects and sounds at a gear's attach points, and keeps a separate charge
 * effect that can be shown or hidden. All effects come from the "FX" pool. PlayGearEffect stores
 * each spawned instance in its GearEffect entry so StopGearEffect can later stop, re-parent and
 * despawn it. The charge effect is spawned hidden on Start, held in m_chargeFxInst and reused, and
 * ShowChargeFx spawns it on demand if it is still missing.
 */
using PathologicalGames;
using UnityEngine;

[System.Serializable]
public class GearEffect
{
	public Transform attachPoint;
	public string attachFxPrefabName;
	public string soundName;
	public bool loopAudio = false;
	/// <summary>
	/// Runtime only: set by PlayGearEffect and cleared by StopGearEffect.
	/// </summary>
	[System.NonSerialized]
	public Transform spawnedFx = null;

    public void ClearAll()
    {
        attachPoint = null;
        spawnedFx = null;
    }
}

public class GearEffectControl : MonoBehaviour 
{
    [SerializeField]
    public GearEffect[] attachGearEffecList = null;
    [SerializeField]
    public Renderer m_gearRenderer = null;
    [SerializeField]
    public Shader m_gearShader = null;

    [SerializeField]
    public Transform m_chargeFxPoint = null;

    [SerializeField]
    public string m_chargeFxPrefab;

    Transform m_chargeFxInst = null;

    PackedSprite m_pkChargeFx = null;

    void OnDestroy()
    {
        for (int i = 0, max = attachGearEffecList.Length; i < max; i++ )
        {
            attachGearEffecList[i].ClearAll();
        }
        m_chargeFxPoint = null;
        m_chargeFxInst = null;
        m_pkChargeFx = null;
    }

	void Start() 
	{
        SpawnChargeFX();
	}

	public void PlayGearEffect(int id)
	{
		var pool = PoolManager.Pools["FX"];
		if (pool == null)
		{
			return ;
		}

		// Ids at or past the array length are ignored, and their sound is skipped too.
		if (attachGearEffecList.Length <= id)
		{
			return;
		}

		var attachPoint = attachGearEffecList[id].attachPoint;
		if (attachPoint == null)
		{
			return ; 
		}

		// Spawned at the attach point, then parented and zeroed locally so it follows the point as
		// it moves.
		var spawnFx = pool.Spawn(attachGearEffecList[id].attachFxPrefabName, attachPoint.position, Quaternion.identity);
		
		if( spawnFx )
		{
			spawnFx.parent = attachPoint.transform;
			spawnFx.localPosition = Vector3.zero;
			spawnFx.localRotation = Quaternion.identity;

			var packedSprite = spawnFx.GetComponent<PackedSprite>();
			if(packedSprite)
			{
				packedSprite.Hide(false);
				packedSprite.DoAnim(0);
			}
			else
			{
				Debug.LogWarning("[ºÎÀ§êÁ¸±] GearEffectControl : packedSprite == null");
			}

			// Only the latest spawn per entry is kept; replaying an id overwrites the reference to
			// any earlier instance.
			attachGearEffecList[id].spawnedFx = spawnFx;
		}

        // The sound plays even when the pool returned no instance.
        AudioManager.Instance.Play(GetComponent<AudioSource>(), attachGearEffecList[id].soundName, attachGearEffecList[id].loopAudio);
	}

	public void StopGearEffect()
	{
		var pool = PoolManager.Pools["FX"];
		if (pool == null)
		{
			return ;
		}

		if (attachGearEffecList.Length == 0)
		{
			return ;
		}



        GearEffect effect = null;
        for (int i = 0, max = attachGearEffecList.Length; i < max; i++) 
        {
            effect = attachGearEffecList[i];
            if( effect.spawnedFx )
            {
				var packedSprite = effect.spawnedFx.GetComponent<PackedSprite>();
				if(packedSprite)
					packedSprite.StopAnim();

                // Re-parented under the pool before despawning, so the instance stops following
                // the gear.
                effect.spawnedFx.parent = pool.transform;
                effect.spawnedFx.localPosition = Vector3.zero;
                effect.spawnedFx.localRotation = Quaternion.identity;
                pool.Despawn(effect.spawnedFx);
                effect.spawnedFx = null;
            }

			// Looping entries also stop the component's audio and clear its clip, so the loop does
			// not carry over into the next play.
			if(effect.loopAudio) {
				audio.Stop();
				audio.loop = false;
				audio.clip = null;
			}
        }
	}

	public void SetGearOriginalShader()
	{
	    m_gearRenderer.sharedMaterial.shader = m_gearShader;
	}

    private void SpawnChargeFX ()
    {
        var pool = PoolManager.Pools["FX"];
        if (pool == null)
        {
            return;
        }
         
        // Keeps a single charge instance; repeated calls do nothing once it exists.
        if (m_chargeFxInst)
        {
            return;
        }

        m_chargeFxInst = pool.Spawn(m_chargeFxPrefab, m_chargeFxPoint.position, Quaternion.identity);
        if (m_chargeFxInst)
        {
            m_chargeFxInst.parent = m_chargeFxPoint.transform;
            m_chargeFxInst.localPosition = Vector3.zero;
            m_chargeFxInst.localRotation = Quaternion.identity;
            m_pkChargeFx = m_chargeFxInst.GetComponent<PackedSprite>();
            if (m_pkChargeFx)
            {
                // Starts hidden but already running animation 0; ShowChargeFx only toggles
                // visibility.
                m_pkChargeFx.Hide(true);
                m_pkChargeFx.DoAnim(0);
            }
        }

    }

    public void ShowChargeFx(bool isShow)
    {
        if (m_pkChargeFx == null)
        {
            SpawnChargeFX();
        }

        // Still null when the pool gave no instance or the instance has no PackedSprite.
        if (m_pkChargeFx == null)
        {
            return;
        }

        m_pkChargeFx.Hide(!isShow);

        if (isShow)
        {
        	m_pkChargeFx.DoAnim(0);
        }
    }
}
