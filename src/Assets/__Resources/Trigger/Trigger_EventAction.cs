/*
 * Applies a fixed set of visual changes when the hero enters: it hides the listed renderers, shows
 * others, and starts each listed PackedSprite on its default animation. The steps run in that
 * order, so an object in both renderer lists ends visible.
 */
using UnityEngine;

//-- Trigger_EventAction
public class Trigger_EventAction : MonoBehaviour
{
  public Transform[] postDisableRendererList;
  public Transform[] postEnableRendererList;
  public Transform[] postPlayAnimationSM2List;

  //............................................................
  private void OnTriggerEnter( Collider other )
  {
    if(!other.CompareTag("YE_HERO")) { return; }

    PostDisableRendererList();
    PostEnableRendererList();
    PostPlayAnimationSM2List();
  }  

  //............................................................
  private void PostDisableRendererList()
  {
    if (postDisableRendererList.Length == 0) { return; }

    for (int i = postDisableRendererList.Length, j = 0; j < i; j++)
    {
      postDisableRendererList[j].renderer.enabled = false;
    }
  }

  //............................................................
  private void PostEnableRendererList()
  {
    if (postEnableRendererList.Length == 0) { return; }

    for (int i = postEnableRendererList.Length, j = 0; j < i; j++)
    {
      postEnableRendererList[j].renderer.enabled = true;
    }
  }

  //............................................................
  private void PostPlayAnimationSM2List()
  {
    if(postPlayAnimationSM2List.Length == 0){ return; }

    PackedSprite packedSprite = null;

    // Entries without a PackedSprite are skipped, and their renderer is left as it was.
    for (int i = postPlayAnimationSM2List.Length, j = 0; j < i; j++)
    {
      packedSprite = postPlayAnimationSM2List[j].GetComponent<PackedSprite>();

      if (packedSprite)
      {
        // The renderer is enabled before playing, so the animation shows even on a sprite that was
        // hidden.
        postPlayAnimationSM2List[j].renderer.enabled = true;
        packedSprite.PlayAnim(packedSprite.defaultAnim);
      }
    }
  }
}
