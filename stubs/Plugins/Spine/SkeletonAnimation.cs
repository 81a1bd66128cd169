// Stand-in for the Spine runtime for Unity (Esoteric Software), namespace Spine.Unity. The scripts only name the
// namespace in a using line and call nothing of it, so it holds one empty component and no skeletons.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
	}
}
