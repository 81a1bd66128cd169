using UnityEngine;

/// <summary>
/// 패널 안의 동영상 (기어 소개 : 기어 테이블의 movie 이름.mp4)
/// </summary>
public class Movie_Helper : MonoBehaviour
{
	private bool m_isPlaying = false;

	public void Play(string movieName)
	{
		if (string.IsNullOrEmpty(movieName))
			return;

		gameObject.SetActive(true);

		m_isPlaying = Handheld.PlayFullScreenMovie(movieName + ".mp4", Color.black, FullScreenMovieControlMode.Hidden);
	}

	public void Stop()
	{
		if (m_isPlaying == false)
			return;

		m_isPlaying = false;

		gameObject.SetActive(false);
	}
}
