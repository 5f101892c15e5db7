/*
 * Opens pages under corporativeUrl in a UniWebView component on this GameObject, and registers
 * itself as God.web in Awake. Each load method passes loadUrl a page path followed by the
 * parametrosExtra query, and some also log a GUI tracking event. loadUrl reuses the existing
 * UniWebView component or creates and wires one. The handlers send market-scheme messages to the
 * OS, and hide and destroy the view on a close message or when the app pauses.
 */
using UnityEngine;

public class WebController : MonoBehaviour {

	static public string corporativeUrl = "http://corp.gamestudio.example/";
	private UniWebView _webView;

	void Awake(){
		God.web = this;
	}

	void Update(){

	}

	public void loadRenmetra(){
		loadUrl("index.php?" + parametrosExtra());
	}

	public void loadCreditos(){

		loadUrl("credits.php?" + parametrosExtra());
		Tracker.trackGUI("Home","Credits");
	}

	public void loadSupport(){
		loadUrl("support.php?" + parametrosExtra());
		Tracker.trackGUI("Settings","Help");
	}
	
	public void loadContact(){
		loadUrl("support.php?contact=1" + parametrosExtra());
		Tracker.trackGUI("Settings","Help");
	}
	
	public string parametrosExtra(){
		// The result starts with "&" and follows "?" or another parameter. On a 1080x1920 screen,
		// loadRenmetra requests index.php?&game=swipe2&usu_w=1080&usu_h=1920.
		return "&game=swipe2&usu_w=" + Screen.width + "&usu_h=" + Screen.height;
	}

	public void loadUrl(string url)
	{
		// The component is looked up on each call, so the event handlers are attached only when it
		// is first created.
		_webView = gameObject.GetComponent<UniWebView>();
		if (_webView == null)
		{
			_webView = gameObject.AddComponent<UniWebView>();
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
			_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
			
			_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			
			// Links with the market scheme come to OnReceivedMessage as messages instead of
			// loading in the view.
			_webView.AddUrlScheme("market");
			
			_webView.SetUseWideViewPort(true);
		}
		_webView.Load(corporativeUrl + url);
		_webView.Show();
	}
	
	void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		if (success)
		{
		}
		else
		{
		}
	}
	
	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		if (string.Equals(message.scheme, "market"))
		{
			// The raw market link is handed to the OS to open outside the web view.
			Application.OpenURL(message.rawMessage);
		}
		else if (string.Equals(message.path, "close"))
		{
			webView.Hide();
			Destroy(webView);
		}
	}
	public void ShowAlertInWebview(float time, bool first)
	{
		if(first)
			_webView.EvaluatingJavaScript("sample("+ time +")");// Mostramos la alerta en la web de la credibilidad
	}

	void OnEvalJavaScriptFinished(UniWebView webView, string result)
	{  
	}
	
	bool OnWebViewShouldClose(UniWebView webView)
	{
		// Only this controller's own view is let close; clearing the field drops the reference to
		// it.
		if (webView == _webView)
		{
			_webView = null;
			return true;
		}
		return false;
	}

	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
	{
		int borderHeight = 0;
		// Both orientations get zero insets, so the view fills the screen.
		if (orientation == UniWebViewOrientation.Portrait)
		{
			return new UniWebViewEdgeInsets(0, 0, borderHeight, 0);
		}
		else
		{
			return new UniWebViewEdgeInsets(0, 0, borderHeight, 0);
		}
	}

	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			// On pause the view is hidden and its component destroyed.
			if(_webView != null){
				_webView.Hide();
				Destroy(_webView);
			} 
		} else {
		}
	}
}
