// Stand-in for 2D Toolkit's tk2dSpriteCollectionData (Unikron Software), the built data of a sprite collection. The
// scripts only name the type (the project's own tk2dRuntime.ISpriteCollectionForceBuild takes one); it holds nothing.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
