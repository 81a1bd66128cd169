/*
 * Plays a sprite animation and a one-shot sound when the hero enters this trigger, and puts the
 * sprite back on its default animation when the object is reused. The PackedSprite on
 * spriteAnimationObject is cached on first entry and looked up again on every Reused call.
 */
using UnityEngine;

public class Trigger_EventSM2 : MonoBehaviour
{
  public Transform spriteAnimationObject;
  public AudioClip triggerEventAudioClip;

  private PackedSprite packedSprite;
  
  //............................................................
  private void OnTriggerEnter(Collider other)
  {
    if(!other.CompareTag("YE_HERO")){ return; }

    // Looked up lazily, so entry still works if Reused never ran.
    if (packedSprite == null)
    {
      packedSprite = spriteAnimationObject.gameObject.GetComponent<PackedSprite>();
    }

    if (packedSprite)
    {
      packedSprite.renderer.enabled = true;
      packedSprite.DoAnim("active");
    }
    
    if (audio && triggerEventAudioClip)
    {
      AudioManager.Instance.PlayOneShot(audio, triggerEventAudioClip, 0, false);
    }
  }

  //............................................................
  public void Reused()
  {
    packedSprite = spriteAnimationObject.gameObject.GetComponent<PackedSprite>();

    if (packedSprite)
    {
      packedSprite.renderer.enabled = true;
      packedSprite.DoAnim(packedSprite.defaultAnim);
    }
    else
    {
      // Reached when spriteAnimationObject has no PackedSprite; the object is then left as it was.
      DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[버그] Trigger_EventSM2 : packedSprite == null");
    }
  }
}
