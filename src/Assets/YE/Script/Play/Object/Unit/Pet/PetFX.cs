/*
 * Holds the settings for a pet's pooled sprite effect and sound. SpawnFX takes an instance from
 * the "FX" pool and, if it has a PackedSprite, parents it hidden to the spawn point. PlayFX then
 * shows it, and DespawnFX returns it to the pool.
 */
using System;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class PetFX
{
    public bool m_loop;
    public string m_fxPrefabName;
    public Transform m_spawnPointFx;
    public String m_SoundName;

    [NonSerialized]
    public Transform m_instFx;


    public void SpawnFX()
    {
        if (string.IsNullOrEmpty(m_fxPrefabName)) return;
        if (m_spawnPointFx == null) return;

        SpawnPool pool = PoolManager.Pools["FX"];
        if (pool == null) return;

        // Any earlier instance goes back first, so each PetFX owns at most one instance.
        if (m_instFx)
            DespawnFX();
        m_instFx = pool.Spawn(m_fxPrefabName, m_spawnPointFx.position, Quaternion.identity);
        if(m_instFx)
        {
            PackedSprite ps = m_instFx.GetComponent<PackedSprite>();
            if(ps)
            {
                ps.DoAnim(0);
                ShowFX(false);
                // Zeroed local position and rotation make the effect follow the spawn point.
                AttachTo(m_spawnPointFx, m_instFx);
            }
        }
    }
    


    public void DespawnFX()
    {
        if (m_instFx == null) return;
        
        SpawnPool pool = PoolManager.Pools["FX"];
        if (pool == null) return;

        // The instance is moved back under the pool's transform before Despawn, so it no longer
        // follows the pet.
        AttachTo(pool.gameObject.transform, m_instFx);
        m_instFx.localPosition = Vector3.zero;
        pool.Despawn(m_instFx);
        m_instFx = null;
    }


    public void ShowFX(bool show)
    {
        if (m_instFx == null) return;

        m_instFx.renderer.enabled = show;
    }

    public void PlayFX()
    {
        if (m_instFx == null) return;

        m_instFx.renderer.enabled = true;

        PackedSprite ps = m_instFx.GetComponent<PackedSprite>();
        if (ps == null) return;

        // Looping effects only become visible; others restart their default animation on each
        // call.
        if (!m_loop) ps.PlayAnim(ps.defaultAnim);
    }


    private void AttachTo(Transform p, Transform c)
    {
        c.parent = p;
        c.localPosition = Vector3.zero;
        c.localRotation = Quaternion.identity;
    }

    public void PlaySound(AudioSource audioSrc)
    {
        AudioManager.Instance.PlayOneShot(audioSrc, m_SoundName);
    }
}    
