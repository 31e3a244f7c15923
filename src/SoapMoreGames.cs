/*
 * Shows a full-screen overlay of other games. It downloads an XML page description, picks the
 * image size closest to a given screen area, fits and centres the image there, turns its image-map
 * areas into clickable screen rectangles, then downloads the image and draws it with a fade. All
 * state is static and shared, and one component instance, node, runs the coroutines and OnGUI.
 * Each Load overload sets the area and the optional close callback before _Load starts loading and
 * the fade-in. The close button fades out and invokes the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using UnityEngine;
using System.Xml;
using System.Collections;

public class SoapMoreGames : MonoBehaviour
{
	public static SoapMoreGames node;
	
	static string _gaName = "Soap More Games";
	static string _urlTex = string.Empty;
	static WWW _www ;
	static XmlDocument _xml = null;
	static GUIStyle _guiStyle = null;
	
	static Rect _screenSafeArea ;
	static Rect _screenOrginalArea ;
	
	static Action _onCloseFunctionCall;
	
	public static Rect rectTexture;
	static bool _renderResult;
	public static Texture2D texture;
	
	public static Rect[] rectangles;
	public static string[] clickUrls;
	
	public string url = "http://webview.example/_tmp/webView/zenAndroid.htm";
	public Texture2D texBackground;
	public Texture2D texCloseButton;
	public Texture2D texLoadingSpinner;
	public Vector2 posCloseButton = new Vector2();
	public float widthCloseButton = 0.2f;
	public float timeFadeInOut = 0.3f;
	
	static float fadeAlpha;
	
	/// <summary>
	/// The first instance becomes the shared node; later instances leave node as it is.
	/// </summary>
	void Awake(){
		if (node == null){
			gameObject.name = _gaName;
			node = this;
		}
	}
	
	public static void Close()
	{
		_renderResult = false;
	}
	
	public static void Load(Rect screenArea)
	{
		_screenSafeArea = screenArea;
		_onCloseFunctionCall = null;
		_renderResult = true;
		_Load ();
	}
	
	public static void Load(Rect screenArea, Action onCloseFunctionCall)
	{
		_screenSafeArea = screenArea;
		_onCloseFunctionCall = onCloseFunctionCall;
		_renderResult = true;
		_Load ();
	}
	
	public static void Load()
	{
		_screenSafeArea = new Rect(0,0,Screen.width,Screen.height);
		_onCloseFunctionCall = null;
		_renderResult = true;
		_Load ();
	}
	
	static void _Load()
	{
		Debug.Log ("LOAD MORE GAMES TEXTURE");
		fadeAlpha = 0f;
		
		// Creates a host object on demand, so the static API works without an instance in the
		// scene.
		if (node == null){
			var go = new GameObject(_gaName);
			node = go.AddComponent<SoapMoreGames>();
		}
		
		// A texture that is already loaded is reused: the XML and image are not fetched again, so
		// the rectangles keep the layout of the first load.
		if (texture==null){
			node.StartCoroutine( node.eStartLoading() );
		}else{
			_renderResult = true;
		}
		
		node.StartCoroutine( node.eFadeIn () );
	}

	IEnumerator eStartLoading()
	{
		_guiStyle = new GUIStyle ();
		_www = new WWW (url);
		yield return _www;
		if (_www.error == null) {
			Debug.Log ("Loaded following XML " + _www.data.ToString ());
			_xml = new XmlDocument ();
			// With no resolver, LoadXml does not fetch external entities or DTDs.
			_xml.XmlResolver = null;
			_xml.LoadXml (_www.data);
			ParseXML(_xml.FirstChild);
		} else {
			Debug.Log ("ERROR: " + _www.error);        
		}
	}

	/// <summary>
	/// The img element must come before the map element, because map areas are retargeted with
	/// rectTexture and _screenOrginalArea, which only an img sets. The image request starts once,
	/// after all children have been read.
	/// </summary>
	static void ParseXML(XmlNode xmlNode)
	{
		int oldWidth = 0;

		foreach (XmlNode childNode in xmlNode.ChildNodes) {
			if (childNode.Name == "img") {
				int newWidth = Convert.ToInt16 (childNode.Attributes.GetNamedItem ("width").Value);
				
				// With more than two children there are several candidate images. A later image
				// replaces the current choice when its width is at least as close to the safe-area
				// width. For example, with safe width 800 and widths 480 then 960, 480 is taken
				// (320 against 800), then 960 (160 against 320).
				if(xmlNode.ChildNodes.Count > 2)
				{
					float diffOld = Math.Abs(oldWidth - _screenSafeArea.width);
					float diffNew = Math.Abs(newWidth - _screenSafeArea.width);
                    
					if(diffNew > diffOld)
					{
						Debug.Log("Stay with the former Size, good enough");
						continue;
					}
					
					oldWidth = newWidth;
				}
				_screenOrginalArea = new Rect (0, 0, Convert.ToInt16 (childNode.Attributes.GetNamedItem ("width").Value), Convert.ToInt16 (childNode.Attributes.GetNamedItem ("height").Value));
				
				// Fits to the width first, then to the height if needed, keeping the aspect ratio.
				// Example: an 800x400 area and a 960x640 image give 800x533, which is too tall, so
				// the result is 600x400, centred 100 in from the left.
				float imgWidth = _screenSafeArea.width;
				float imgHeight = imgWidth / _screenOrginalArea.width * _screenOrginalArea.height;
				if (imgHeight > _screenSafeArea.height) {
					imgHeight = Mathf.Min (_screenSafeArea.height, imgHeight);
					imgWidth = imgHeight / _screenOrginalArea.height * _screenOrginalArea.width;
				}
				rectTexture.width = imgWidth;
				rectTexture.height = imgHeight;
				rectTexture.x = _screenSafeArea.x + _screenSafeArea.width / 2 - imgWidth / 2;
				rectTexture.y = _screenSafeArea.y + _screenSafeArea.height / 2 - imgHeight / 2;
			
				// The image src is resolved relative to the directory of the XML url.
				_urlTex = node.url.Substring (0, node.url.LastIndexOf ("/")) + "/" + childNode.Attributes.GetNamedItem ("src").Value;
			} else if (childNode.Name == "map") {
				rectangles = new Rect[childNode.ChildNodes.Count];
				clickUrls = new string[childNode.ChildNodes.Count];
				int i = 0;
				foreach (XmlNode subnode in childNode.ChildNodes) {
					string href = subnode.Attributes.GetNamedItem ("href").Value;
					string coordsString = subnode.Attributes.GetNamedItem ("coords").Value;
					string[] coords = coordsString.Split (',');
					// Area coords are x1,y1,x2,y2 in image pixels and become x, y, width and
					// height.
					Rect newRect = new Rect (Convert.ToInt16 (coords [0]), Convert.ToInt16 (coords [1]), Convert.ToInt16 (coords [2]) - Convert.ToUInt16 (coords [0]), Convert.ToInt16 (coords [3]) - Convert.ToUInt16 (coords [1]));
					newRect = getRetargeted (newRect);
					rectangles [i] = newRect;
					clickUrls [i] = href;
					i++;
				}
			}
		}
		node.StartCoroutine (node.eLoadTexture (_urlTex));
	}
	
	IEnumerator eLoadTexture(string url){
		Debug.Log ("LOAD TEXTURE: " + url);
		var www = new WWW (url);
		yield return www;
		texture = www.texture;
		Debug.Log ("TEXTURE READY");
	}
	
	/// <summary>
	/// Maps a rectangle from original image pixels onto the fitted screen rectangle. Example: an
	/// image 960 wide shown 600 wide at x 100 turns x 480 into 400.
	/// </summary>
	static Rect getRetargeted(Rect inpRect)
	{
		return new Rect{
			x = inpRect.x / _screenOrginalArea.width * rectTexture.width + rectTexture.x,
			y = inpRect.y / _screenOrginalArea.height * rectTexture.height + rectTexture.y,
			width = inpRect.width / _screenOrginalArea.width * rectTexture.width,
			height = inpRect.height / _screenOrginalArea.height * rectTexture.height
		};
		
	}
	
	
	IEnumerator eFadeIn()
	{
		
		Debug.Log ("FADE IN");
		
		_renderResult = true;
		fadeAlpha = 0f;
		float iterations = 30f;
		// Thirty steps spread the fade over timeFadeInOut; at 0.3 seconds each step waits 0.01
		// seconds.
		float timeStep = timeFadeInOut/iterations;
		for(int i = 0; i < iterations; i++)
		{
			fadeAlpha = i/iterations;
			yield return new WaitForSeconds(timeStep);
		}
	}
	
	IEnumerator eFadeOut()
	{
		
		Debug.Log ("FADE OUT");

		float iterations = 30f;
		float timeStep = timeFadeInOut/iterations;

		for(int i = 0; i < iterations; i++)
		{
			fadeAlpha = 1f-i/iterations;
			yield return new WaitForSeconds(timeStep);
		}
		// Rendering stops only after the last step, so the overlay stays drawn and clickable while
		// it fades.
		_renderResult = false;
	}
	
	void OnGUI()
	{
		if (_renderResult) {
			
			// The alpha on GUI.color applies to every texture and button drawn later in this call.
			var col = GUI.color;
			col.a = fadeAlpha;
			GUI.color = col;
			
			if (node.texBackground != null) {
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), node.texBackground);
			}
			
			if (texture != null) {
				
				
				GUI.DrawTexture (rectTexture, texture);
			
			} else {

				if(texLoadingSpinner != null)
				{
					Matrix4x4 matrix = GUI.matrix;
					
					Vector2 pivotPoint = new Vector2(Screen.width/2f,Screen.height/2f);
					
					float rotationSpeed = .4f;
					// rotationSpeed is the period of one full turn, 0.4 seconds; for example, 0.2
					// seconds into a period gives 180 degrees.
					float rotAngle = ((Time.time % rotationSpeed) / rotationSpeed) * 360f;
					GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
					
					GUI.DrawTexture(new Rect(pivotPoint.x - texLoadingSpinner.width / 2f,pivotPoint.y - texLoadingSpinner.height/2f, texLoadingSpinner.width, texLoadingSpinner.height), texLoadingSpinner);
					// Restoring the matrix keeps the map buttons and the close button from being
					// rotated.
					GUI.matrix = matrix;
				}
			}

			if (rectangles != null) {
				for (int i = 0; i < rectangles.Length; i++) {
					// _guiStyle is a fresh GUIStyle with no background, so these buttons are
					// invisible hit zones over the map areas.
					if (GUI.Button (rectangles [i], string.Empty, _guiStyle)) {
						Application.OpenURL (clickUrls [i]);
					}
				}
			}
	
	
			if (node.texCloseButton != null) {
				float btn_width = widthCloseButton;
				// Width is in GUI pixels and height keeps the texture's aspect ratio;
				// posCloseButton is the button's centre.
				float btn_height = btn_width * texCloseButton.height / texCloseButton.width;
				Rect btn_rect = new Rect (node.posCloseButton.x - btn_width / 2f, node.posCloseButton.y - btn_height / 2f, btn_width, btn_height);
				if (GUI.Button (btn_rect, node.texCloseButton, _guiStyle)) {
					_renderResult = true;
					node.StartCoroutine( node.eFadeOut () );
					if(_onCloseFunctionCall!= null) _onCloseFunctionCall();
				}
			}
		}
	}
}
