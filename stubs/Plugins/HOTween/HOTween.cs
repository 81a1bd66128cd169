// Stand-in for HOTween (Holoville's tweening plug-in), namespace Holoville.HOTween. The scripts only name the
// namespace in a using line and call nothing of it, so it holds the one class and no tweens.
namespace Holoville.HOTween
{
	public static class HOTween
	{
	}
}
