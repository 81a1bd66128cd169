using UnityEngine;
using System.Collections;

// 동영상 재생 (intro.mp4, play.mp4) : 단말의 전체화면 플레이어로 재생하고 끝날때까지 IsPlaying
public class MovieManager
{
	private static MovieManager instance = null;
	private static bool m_isPlaying = false;

	public static MovieManager GetInstance()
	{
		if (instance == null)
			instance = new MovieManager();
		return instance;
	}

	public static bool IsPlaying()
	{
		return m_isPlaying;
	}

	public IEnumerator Play(string _FileName, bool _bFirst, Camera _Camera, bool _bCancelOnInput)
	{
		m_isPlaying = true;

		bool _CameraEnabled = (_Camera != null) && _Camera.enabled;
		if (_Camera != null)
			_Camera.enabled = false;

		yield return new WaitForEndOfFrame();

		Handheld.PlayFullScreenMovie(_FileName, Color.black, _bCancelOnInput ? FullScreenMovieControlMode.CancelOnInput : FullScreenMovieControlMode.Hidden);

		yield return new WaitForEndOfFrame();

		if (_Camera != null)
			_Camera.enabled = _CameraEnabled;

		m_isPlaying = false;
	}
}
