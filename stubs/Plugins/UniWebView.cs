// Stand-in for the UniWebView 2 plug-in (a web view over the game): records the page it is given and reports it loaded on the next frame; while shown, the page is a child "WebView" showing its address, with its close link (Button "LinkClose", uniwebview://close).
using System;
using System.Collections.Generic;
using HeadlessUnity;
using UnityEngine;

public enum UniWebViewOrientation { Portrait, LandScape }

public class UniWebViewEdgeInsets {
	public int top, left, bottom, right;
	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) { top = aTop; left = aLeft; bottom = aBottom; right = aRight; }
}

/// <summary>A url the page opened with the uniwebview scheme or an added one: "uniwebview://close?x=1" has scheme "uniwebview", path "close" and args {x: 1}.</summary>
public struct UniWebViewMessage {
	public string rawMessage { get; private set; }
	public string scheme { get; private set; }
	public string path { get; private set; }
	public Dictionary<string, string> args { get; private set; }

	public UniWebViewMessage(string rawMessage) : this() {
		this.rawMessage = rawMessage;
		args = new Dictionary<string, string>();
		int colon = rawMessage.IndexOf(':');
		scheme = colon < 0 ? string.Empty : rawMessage.Substring(0, colon);
		string rest = rawMessage.Substring(colon + 1).TrimStart('/');
		int q = rest.IndexOf('?');
		path = Uri.UnescapeDataString(q < 0 ? rest : rest.Substring(0, q));
		if (q >= 0)
			foreach (string pair in rest.Substring(q + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				if (eq < 0) args[Uri.UnescapeDataString(pair)] = string.Empty;
				else args[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
	}
}

public class UniWebView : MonoBehaviour {
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

	public string url = string.Empty;
	public bool visible { get; private set; }
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public bool useWideViewPort { get; private set; }
	readonly List<string> schemes = new List<string> { "uniwebview" };

	public void AddUrlScheme(string scheme) { if (!schemes.Contains(scheme)) schemes.Add(scheme); }
	public void SetUseWideViewPort(bool use) { useWideViewPort = use; }

	public void Load(string aUrl) {
		url = aUrl;
		Debug.Log("[WebView] load " + aUrl);
		Host.AtNextFrame(() => { if (this != null && url == aUrl && OnLoadComplete != null) OnLoadComplete(this, true, null); });
	}

	public void Show() {
		if (InsetsForScreenOreitation != null)
			insets = InsetsForScreenOreitation(this, Screen.height >= Screen.width ? UniWebViewOrientation.Portrait : UniWebViewOrientation.LandScape);
		visible = true;
		if (page == null) {
			page = new GameObject("WebView");
			page.transform.SetParent(transform, false);
			pageText = page.AddComponent<UnityEngine.UI.Text>();
			GameObject link = new GameObject("LinkClose");
			link.transform.SetParent(page.transform, false);
			link.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => Navigate("uniwebview://close"));
		}
		pageText.text = url;
		page.SetActive(true);
	}

	public void Hide() {
		visible = false;
		if (page != null) page.SetActive(false);
	}

	GameObject page;
	UnityEngine.UI.Text pageText;

	void OnDestroy() { if (page != null) Destroy(page); }

	/// <summary>No script runs here: the page answers with an empty result on the next frame.</summary>
	public void EvaluatingJavaScript(string javaScript) {
		Debug.Log("[WebView] eval " + javaScript);
		Host.AtNextFrame(() => { if (this != null && OnEvalJavaScriptFinished != null) OnEvalJavaScriptFinished(this, string.Empty); });
	}

	/// <summary>The page's side: a link the user follows. A url in a listened scheme becomes a message to the game; any other is loaded.</summary>
	public void Navigate(string aUrl) {
		UniWebViewMessage message = new UniWebViewMessage(aUrl);
		if (!schemes.Contains(message.scheme)) { Load(aUrl); return; }
		Debug.Log("[WebView] message " + aUrl);
		if (OnReceivedMessage != null) OnReceivedMessage(this, message);
	}
}
