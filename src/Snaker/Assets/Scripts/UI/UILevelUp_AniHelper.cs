/*
 * Plays a level-up effect built from the tween components found under this object. Start gathers
 * every position, scale, alpha and rotation tween from this object and its active children, then
 * hides the object. PlayUpAni runs Reset, shows the object again, and calls Play to enable each
 * gathered tween. Play and Reset loop over the arrays Start fills, so they must only run after
 * Start.
 */
using UnityEngine;

public class UILevelUp_AniHelper : MonoBehaviour
{

	public UISprite m_imgIcon;			// アイコン
	public UISprite m_imgBg;			// 背景
	public Transform m_trnBg1;			// フチ1
	public Transform m_trnBg2;			// フチ2
	public Transform m_trnBg3;			// フチ3
	public UISprite m_imgLevelUp;		// 「がった」

	/// <summary>
	/// Reset puts m_imgLevelUp back at this local position with alpha 0.
	/// </summary>
	public Vector3 m_vLevelUp;			// LevelUPの位置
	




	TweenPosition[] m_tweenPos;			// TweenPosition
	TweenScale[] m_tweenScale;			// TweenScale
	TweenAlpha[] m_tweenAlpha;			// TweenAlpha
	TweenRotation[] m_tweenRotation;	// TweenRotation

	/// <summary>
	/// スタート
	/// </summary>
	public void Start()
	{
		// 必要なツィーンを取得
		m_tweenPos = this.gameObject.GetComponentsInChildren<TweenPosition> ();
		// Each array is filled once here; tweens added to children later are not picked up.
		m_tweenScale = this.gameObject.GetComponentsInChildren<TweenScale> ();
		m_tweenAlpha = this.gameObject.GetComponentsInChildren<TweenAlpha> ();
		m_tweenRotation = this.gameObject.GetComponentsInChildren<TweenRotation> ();

		// 無効化しておく
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// アイコン画像の設定
	/// </summary>
	public void SetIcon( string spriteName, bool perfect = false )
	{
		if (m_imgIcon == null) {
			return;
		}

		m_imgIcon.spriteName = spriteName;

		if (perfect) {
			m_imgIcon.MakePixelPerfect ();
		}
	}

	/// <summary>
	/// 背景画像の設定
	/// </summary>
	public void SetBg( string spriteName )
	{
		if (m_imgBg == null) {
			return;
		}

		m_imgBg.spriteName = spriteName;
	}

	/// <summary>
	/// Tween再生
	/// </summary>
	public void Play()
	{
		int i;
		// Play only enables tweens and does not rewind them, so PlayUpAni calls Reset first to
		// start every tween from its beginning.
		for( i=0; i<m_tweenPos.Length; i++ ){
			m_tweenPos[i].enabled = true;
		}
		for( i=0; i<m_tweenScale.Length; i++ ){
			m_tweenScale[i].enabled = true;
		}
		for( i=0; i<m_tweenAlpha.Length; i++ ){
			m_tweenAlpha[i].enabled = true;
		}
		for( i=0; i<m_tweenRotation.Length; i++ ){
			m_tweenRotation[i].enabled = true;
		}
	}

	/// <summary>
	/// 初期状態に戻す
	/// </summary>
	public void Reset()
	{
		// 再生を一旦停止させておく
		int i;
		for( i=0; i<m_tweenPos.Length; i++ ){
			// Each tween is rewound before being disabled, so the next enable plays it from the
			// start.
			m_tweenPos[i].Reset();
			m_tweenPos[i].enabled = false;
		}
		for( i=0; i<m_tweenScale.Length; i++ ){
			m_tweenScale[i].Reset();
			m_tweenScale[i].enabled = false;
		}
		for( i=0; i<m_tweenAlpha.Length; i++ ){
			m_tweenAlpha[i].Reset();
			m_tweenAlpha[i].enabled = false;
		}
		for( i=0; i<m_tweenRotation.Length; i++ ){
			m_tweenRotation[i].Reset();
			m_tweenRotation[i].enabled = false;
		}

		// The three frame transforms are collapsed to zero scale, which hides them until something
		// scales them up again.
		if (m_trnBg1 != null) {
			m_trnBg1.localScale = Vector3.zero;
		}
		if (m_trnBg2 != null) {
			m_trnBg2.localScale = Vector3.zero;
		}
		if (m_trnBg3 != null) {
			m_trnBg3.localScale = Vector3.zero;
		}
		if (m_imgLevelUp != null) {
			m_imgLevelUp.transform.localPosition = m_vLevelUp;
			m_imgLevelUp.alpha = 0;
		}

		// 非表示にしておく
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// UP演出の再生
	/// </summary>
	public void PlayUpAni()
	{
		// Reset ends by deactivating the object, so SetActive(true) must come after it, and Play
		// comes last.
		Reset ();
		this.gameObject.SetActive (true);
		Play ();
	}
}
