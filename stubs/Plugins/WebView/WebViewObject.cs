// Stand-in for the unity-webview plug-in's WebViewObject (gree/unity-webview), the component that opens a web page
// over the game. Written from the scripts' calls: Init with the callback for the page's messages, LoadURL,
// SetMargins and SetVisibility. It keeps the page, margins and visibility and logs what it was asked to show; it
// shows nothing and fetches nothing, so the page never sends a message to the callback.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> m_callback;
	string m_url = "";
	int m_left, m_top, m_right, m_bottom;
	bool m_visible;

	public void Init(Action<string> cb)
	{
		m_callback = cb;
	}

	public void LoadURL(string url)
	{
		m_url = url ?? "";
		Debug.Log("WebViewObject: page " + m_url + " (not shown)");
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		m_left = left;
		m_top = top;
		m_right = right;
		m_bottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		m_visible = v;
	}
}
