/*
 * Plays an event when the hero enters. Every listed PackedSprite is shown and started on animation
 * 0, the Animation plays its "active" clip, and a one-shot sound plays through AudioManager.
 * Reused shows the sprites on their default animation and plays "idle" instead.
 */
using UnityEngine;

public class Trigger_EventAnimation : MonoBehaviour
{
  public Animation m_animation;
  public PackedSprite[] m_packedSpriteList;
  public AudioClip triggerEventAudioClip;

  //............................................................
  private void OnTriggerEnter(Collider other)
  {
    if(!other.CompareTag("YE_HERO")){ return; }

    PackedSprite packedSprite = null;

    for( int i=m_packedSpriteList.Length, j=0; j<i; j++)
    {
      packedSprite = m_packedSpriteList[j];
      // No null check is made, so every slot in m_packedSpriteList must hold a sprite.
      packedSprite.renderer.enabled = true;
      packedSprite.DoAnim(0);
    }

	  if (m_animation)
	  {
      m_animation.Play("active");
    }

	  if (audio && triggerEventAudioClip)
	  {
      AudioManager.Instance.PlayOneShot(audio, triggerEventAudioClip, 0, false);
    }
  }

  //............................................................
  public void Reused()
  {
    PackedSprite packedSprite = null;

    for (int i = m_packedSpriteList.Length, j = 0; j < i; j++)
    {
      packedSprite = m_packedSpriteList[j];
      packedSprite.renderer.enabled = true;
      packedSprite.DoAnim(packedSprite.defaultAnim);
    }

    if (m_animation)
    {
      m_animation.Play("idle");
    }
  }
}
