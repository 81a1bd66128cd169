// Stand-in for Above and Beyond Software's EZ GUI / SpriteManager 2 PackedSprite: a sprite that plays frame
// animations from a packed atlas. Written from the scripts' calls: DoAnim (by index or name), PlayAnim (by index), StopAnim,
// Hide, defaultAnim and the renderer. It keeps which animation plays and whether the sprite is hidden (its renderer
// is switched off and on to match). The atlases and frames are not here, so an animation has no length: it plays
// until stopped or another one starts. What it does not do: draw, build meshes or step through frames.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class PackedSprite : MonoBehaviour
{
	/// <summary>The index of the animation the sprite plays by default.</summary>
	public int defaultAnim;

	int m_animIndex = -1;
	string m_animName = "";
	bool m_playing;
	bool m_hidden;

	/// <summary>Starts the animation of that index from its start.</summary>
	public void DoAnim(int index) { Play(index, ""); }

	/// <summary>Starts the animation of that name from its start.</summary>
	public void DoAnim(string name) { Play(-1, name ?? ""); }

	public void PlayAnim(int index) { Play(index, ""); }

	public void StopAnim() { m_playing = false; }

	/// <summary>Hides or shows the sprite.</summary>
	public void Hide(bool tf)
	{
		m_hidden = tf;
		Renderer r = GetComponent<Renderer>();
		if (r != null)
			r.enabled = !tf;
	}

	void Play(int index, string name)
	{
		m_animIndex = index;
		m_animName = name;
		m_playing = true;
	}
}
