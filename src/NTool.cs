/*
 * Static helpers for an IMGUI-based Unity UI. They cache textures and window prefabs loaded
 * through Resources, build solid, translucent and outlined textures, and map screen rectangles
 * onto world objects. Window helpers find windows by scene name or instantiate them from a
 * resource path, and CreateModalWindowEffect builds the dimming backdrop that NWindowMgr shows
 * behind modal windows. The static dictionaries and m_AlphaBg are shared by every caller for the
 * whole session, so entries persist until a Clear method runs. CheckDirctory must run before
 * GetDirectory returns anything other than an empty string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

[ExecuteInEditMode]
public static class NTool
{
	public static Texture2D m_BoundBox = null;
	public static Texture2D m_BoundFill = null;
	public static Texture2D m_AlphaBg = null;
	//--------------------------------------------------------------------------------------
	public static Dictionary<string, Texture2D>	m_2DTextureDic = new Dictionary<string, Texture2D>();
	public static Dictionary<string, Texture>  	m_3DTextureDic = new Dictionary<string, Texture>();
	public static Dictionary<string, Object>	m_UICache = new Dictionary<string, Object>();
	//-----------------------------------------------------------------------------
	public static string m_FilePath = string.Empty;
	//---------------------------------------------------------------------------------
	// Resource Management  
	//---------------------------------------------------------------------------------
	public static Texture2D LoadTexture2D(string sTexturePath)
	{
		// An empty path returns null without touching Resources. Only successful loads are cached,
		// so a missing texture is looked up again on every call.
		if(sTexturePath.Length > 0)
		{
			if(m_2DTextureDic.ContainsKey(sTexturePath))
				return m_2DTextureDic[sTexturePath];

			// The 'as' cast yields null when the asset exists but is not a Texture2D, so that case
			// is treated like a missing asset.
			Texture2D tex2D = Resources.Load(sTexturePath) as Texture2D;
			if(tex2D != null)
				m_2DTextureDic.Add(sTexturePath, tex2D);
			return tex2D;
		}
		return null;
	}
	//---------------------------------------------------------------------------------
	public static Texture LoadTexture3D(string sTexturePath)
	{
		if(sTexturePath.Length > 0)
		{
			if(m_3DTextureDic.ContainsKey(sTexturePath))
				return m_3DTextureDic[sTexturePath];

			// Same caching rule as LoadTexture2D, but any Texture subtype is accepted.
			Texture tex3D = Resources.Load(sTexturePath) as Texture;
			if(tex3D != null)
				m_3DTextureDic.Add(sTexturePath, tex3D);
			return tex3D;
		}
		return null;
	}
	//---------------------------------------------------------------------------------
	public static void Clear2DTexture()
	{
		// Drops only the cache entries. Later loads go through Resources.Load again.
		m_2DTextureDic.Clear();
	}
	public static void Clear3DTexture()
	{
		m_3DTextureDic.Clear();
	}
	//---------------------------------------------------------------------------------
	public static Texture2D CreateTexture(Rect tRect, Color color)
	{
		// Rect width and height are truncated to int and x, y are ignored. Example: a 32.9 x 10
		// rect gives a 32 x 10 texture.
		Texture2D tmptex = new Texture2D((int)tRect.width, (int)tRect.height);
		
		for(int y = 0; y < tmptex.height; ++y)
		{
			for(int x = 0; x < tmptex.width; ++x)
			{
				tmptex.SetPixel(x, y, color);
			}
		}
		// Apply uploads the SetPixel changes. Without it the texture would not show the fill.
		tmptex.Apply();
		return tmptex;
	}
	public static Texture2D CreateTextureAlpha(Rect tRect, Color color)
	{
		// Alpha is forced to 0.6 whatever the caller passed, so only the RGB of color matters.
		color.a = 0.6f;
		Texture2D tmptex = new Texture2D((int)tRect.width, (int)tRect.height);
		
		for(int y = 0; y < tmptex.height; ++y)
		{
			for(int x = 0; x < tmptex.width; ++x)
			{
				tmptex.SetPixel(x, y, color);
			}
		}
		tmptex.Apply();
		return tmptex;
	}
	public static Texture2D CreateTextureBox(Rect tRect, Color color)
	{
		// Fully transparent white, used for the interior of the box.
		Color tmpcolor = Color.white;
		tmpcolor.a = 0.0f;

		Texture2D tmptex = new Texture2D((int)tRect.width, (int)tRect.height);
		
		for(int y = 0; y < tmptex.height; ++y)
		{
			// Rows 0 to 5 and the last five rows form the solid top and bottom bands.
			if((y >= 0 && y <= 5) || (y >= tmptex.height - 5 && y <= tmptex.height - 1))
			{
				for(int x = 0; x < tmptex.width; ++x)
				{
					tmptex.SetPixel(x, y, color);
				}
			}
			else
			{
				// Interior rows get color in columns 0 to 4, transparency from column 5 up to
				// width-6, and color again at the right edge.
				for(int i = 0; i < 5; ++i)
				{
					tmptex.SetPixel(i, y, color);
				}

				for(int i = 5; i < tmptex.width - 5; ++i)
				{
					tmptex.SetPixel(i, y, tmpcolor);
				}

				for(int i = 5; i >= 0; --i)
				{
					tmptex.SetPixel(tmptex.width - i, y, color);
				}
			}
		}
		tmptex.Apply();
		return tmptex;
	}
	public static int CanUseNetWork()
	{
		// Returns 0 for no network, 1 for local area network (for example Wi-Fi) and 2 for carrier
		// data. Any other reachability value also yields 0.
		int result = 0;
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			result = 0;
		}
		
		else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			result = 1;
		}
		
		else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			result = 2;
		}
		
		return result;
		
	}
	/// <summary>
	/// Uses the writable persistent path on mobile and the project data path otherwise. m_FilePath
	/// stays empty until this runs.
	/// </summary>
	public static void CheckDirctory(bool isMobile)
	{
		if(isMobile)
			m_FilePath = Application.persistentDataPath;
		else
			m_FilePath = Application.dataPath;
	}
	public static string GetDirectory()
	{
		return m_FilePath;
	}
	// --------------------------------------------------------------------------------
	// Window Management  
	// --------------------------------------------------------------------------------
	public static void InitializeScreen()
	{
		// Locks the screen to portrait by disabling autorotation to every other orientation.
		Screen.orientation = ScreenOrientation.Portrait;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
	}
	public static void SetActiveButton(GameObject obj, bool bOn)
	{
		// Toggling the box colliders switches hit testing for obj and its active descendants.
		// Inactive children are not returned by this call.
		BoxCollider[] tmp_button = obj.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider sub_obj in tmp_button)
		{
			sub_obj.enabled = bOn;
		}
	}
	public static Vector3 ScreenTo3D(Camera camera , float x , float y , float z)
	{
		// z is the distance in front of the camera in world units, as ScreenToWorldPoint expects.
		return camera.ScreenToWorldPoint(new Vector3(x, y, z));
	}
	public static Rect Bound3D(Camera camera, float z)
	{
		// Screen points (0,0) and (pixelWidth,pixelHeight) give opposite corners of the view at
		// depth z, and the rect spans between them in world units.
		Vector3 LeftTop = ScreenTo3D(camera, 0, 0, z);
		Vector3 RightBottom = ScreenTo3D(camera, camera.pixelWidth, camera.pixelHeight, z);
		return new Rect(LeftTop.x, RightBottom.y, RightBottom.x-LeftTop.x, RightBottom.y-LeftTop.y);
	}
	public static void SetGameObjPosition(Camera camera, GameObject obj, Rect pos, float z)
	{
		// Projects the screen rect's two corners to world space at depth z to get its world width
		// and height.
		Vector3 LeftTop = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, z));
		Vector3 RightBottom = camera.ScreenToWorldPoint(new Vector3(pos.x + pos.width, pos.y + pos.height, z));
		Rect tmp = new Rect(LeftTop.x, RightBottom.y, RightBottom.x-LeftTop.x, RightBottom.y-LeftTop.y);
		
		// Keeps the z:x scale ratio. Example: localScale (2,1,4) gives a ratio of 2, so a world
		// rect 3 wide and 1.5 high yields scale (3,1.5,6).
		float scale = obj.transform.localScale.z / obj.transform.localScale.x;
        obj.transform.localScale = new Vector3(tmp.width, tmp.height, tmp.width * scale);
        // Centers the object on the rect (x plus half the width, y minus half the height), at
        // depth camera z plus z.
        obj.transform.position = new Vector3(tmp.x + tmp.width / 2, tmp.y - tmp.height / 2, camera.transform.position.z + z);
	}
	// --------------------------------------------------------------------------------
	// Window Management  
	// --------------------------------------------------------------------------------
	public static NWindowMgr GetWindowMgr()
	{
		// The manager is located by this exact object name. If the object is renamed, the next
		// call creates a second manager.
		GameObject window_mgr = GameObject.Find("window manager: don't remove");
		if(window_mgr == null)
		{
			window_mgr = new GameObject("window manager: don't remove");
			window_mgr.AddComponent<NWindowMgr>();
		}
		return window_mgr.GetComponent<NWindowMgr>();
	}
	public static Object PreloadWindow(string sWnd)
	{
		Object wnd;
		// Unlike the texture loaders, the result is cached even when it is null, so a missing
		// prefab path is not retried.
		if(!m_UICache.TryGetValue(sWnd, out wnd))
		{
			wnd = Resources.Load(sWnd);
			m_UICache.Add(sWnd, wnd);
		}
		return wnd;
	}
	public static GameObject CreateWindow(string sWnd)
	{
		string[] str = sWnd.Split('/');
		if(str.Length <= 0)
			return null;
		
		Object wnd = PreloadWindow(sWnd);
		GameObject obj = (GameObject)GameObject.Instantiate(wnd);
		// The instance is named after the last path segment, so 'UI/Popup/Shop' becomes 'Shop'.
		// Name-based lookups such as FindWindow then match that name.
		obj.name = str[str.Length-1];
		return obj;
	}
	public static T CreateUIWindow<T>(string sWnd) where T : MonoBehaviour
	{
		GameObject Wnd = NTool.CreateWindow(sWnd);
		// Returns the T component on the instantiated root, or null if the root has none.
		return Wnd.GetComponent<T>();
	}
	public static NComponent GetComponent(GameObject obj)
	{
		return obj.GetComponent<NComponent>();
	}
	public static NWindow GetWindow(GameObject obj)
	{
		return obj.GetComponent<NWindow>();
	}
	public static NComponent FindComponent(string sCom)
	{
		GameObject obj = GameObject.Find(sCom);
		if(obj != null)
		{
			return obj.GetComponent<NComponent>();
		}
		return null;
		
	}
	public static NComponent GetChildComponent(GameObject ParentObj, string sCom)
	{
		// sCom may be a direct child name or a slash-separated path below ParentObj.
		Transform com = ParentObj.transform.FindChild(sCom);
		if(com != null)
		{
			return com.GetComponent<NComponent>();
		}
		return null;
	}
	public static GameObject GetChildGameObject(GameObject ParentObj, string ObjName)
	{
		Transform com = ParentObj.transform.FindChild(ObjName);
		if(com != null)
		{
			return com.gameObject;
		}
		return null;
	}
	public static NWindow FindWindow(string sWnd)
	{
		GameObject obj = GameObject.Find(sWnd);
		if(obj != null)
		{
			return obj.GetComponent<NWindow>();
		}
		return null;
	}
	public static T GetScript<T>(string sWnd) where T : MonoBehaviour
	{
		GameObject obj = GameObject.Find(sWnd);
		if(obj != null)
		{
			return obj.GetComponent<T>();
		}
		return null;
	}
	public static string GetGameObjectPath(GameObject obj)
	{
		if(obj == null)
			return null;
		
		// Walks up the parents, prepending each name. Example: a leaf under Root/Panel yields
		// '/Root/Panel/Leaf'.
		string path = "/" + obj.name;
		while(obj.transform.parent != null)
		{
			obj = obj.transform.parent.gameObject;
			path = "/" + obj.name + path;
		}
		return path;
	}
	public static void DestroyObject(string Wnd)
	{
		GameObject obj = GameObject.Find(Wnd);
		if(obj != null)
		{
			// Destroy is deferred to the end of the frame, so the object can still be found until
			// then.
			GameObject.Destroy(obj);
		}
	}
	public static void SetDisableColor(Transform obj)
	{
		if(obj == null)
			return;
		
		// Switches to the VertexLit shader with a gray tint and dim emission. Accessing .material
		// gives this renderer its own material instance.
		obj.renderer.material.shader = Shader.Find("VertexLit");
		obj.renderer.material.color = Color.gray;
		obj.renderer.material.SetColor("_Emission", new Color(0.15f, 0.15f, 0.15f, 1f));		
	}
	public static void SetEnableColor(Transform obj)
	{
		if(obj == null)
			return;
		
        // Only the shader is swapped back. The gray color and emission set by SetDisableColor
        // remain on the material.
        obj.renderer.material.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
	}
	
	public static void SendMessage(string Target, string Method, GameObject SendObj)
	{
		GameObject tmpObj = GameObject.Find(Target);
		if(tmpObj != null)
		{
			// DontRequireReceiver keeps Unity from logging an error when no component on the
			// target has Method.
			tmpObj.SendMessage(Method, SendObj, SendMessageOptions.DontRequireReceiver);
		}
	}
	public static void SendMessage(string Target, string Method)
	{
		GameObject tmpObj = GameObject.Find(Target);
		if(tmpObj != null)
		{
			tmpObj.SendMessage(Method, SendMessageOptions.DontRequireReceiver);
		}
	}
	public static GameObject CreateModalWindowEffect()
	{
		// Builds a translucent black window at a fixed 640 x 1136 position with Center alignment.
		// topWindow makes NWindow bring it to the front on every GUI pass.
		GameObject obj = new GameObject("__ModalEffect");
		NWindow window = obj.AddComponent<NWindow>();
		// m_AlphaBg is built once and shared with GetAlphaBg.
		if(m_AlphaBg == null)
			m_AlphaBg = NTool.CreateTextureAlpha(new Rect(0, 0, 32, 32), Color.black);
		
		window.normalBackground = m_AlphaBg;
		window.m_Alignment.align = eNLayoutMethod.Center;
	    window.position = new Rect(0f, 0f, 640f, 1136f);
        window.topWindow = true;
		return obj;
	}
	public static Texture2D GetAlphaBg()
	{
		if(m_AlphaBg == null)
			m_AlphaBg = NTool.CreateTextureAlpha(new Rect(0, 0, 32, 32), Color.black);
		return m_AlphaBg;
	}
	// --------------------------------------------------------------------------------
	// Game Unility  
	// --------------------------------------------------------------------------------
	public static ArrayList CSVSplit(string t)
	{
		ArrayList SplitStr = new ArrayList();
		// Null or empty text gives an empty list.
		if(string.IsNullOrEmpty(t))
			return SplitStr;
		
		// Splits only on '\n'. For CRLF text each line keeps its '\r', and a trailing newline adds
		// an empty last entry.
		string[] tmpStr = t.Split('\n');
		foreach(string str in tmpStr)
		{
			SplitStr.Add(str);
		}
		return SplitStr;
	}
	// --------------------------------------------------------------------------------
	public static NButton SetButtonStyle(string sCom, TextStyle style)
	{
		// The cast throws if the found component is a different NComponent type. If no object is
		// found the result is null and the style is skipped. This overload does not set the font.
		NButton button = (NButton)NTool.FindComponent(sCom);
		if(button != null && style != null)
		{
			button.text = style.m_Text;
			button.m_Style.alignment = style.m_Align;
			button.m_Style.normal.textColor = style.m_Color;
			button.m_Style.fontSize = style.m_FontSize;
			button.m_Style.fontStyle = style.m_FontStyle;
		}
		return button;
	}
	public static void SetButtonStyle(NButton btn, TextStyle style)
	{
		if(btn != null && style != null)
		{
			btn.text = style.m_Text;
			btn.m_Style.alignment = style.m_Align;
			btn.m_Style.normal.textColor = style.m_Color;
			btn.m_Style.font = GameResources.m_Font;
			btn.m_Style.fontSize = style.m_FontSize;
			btn.m_Style.fontStyle = style.m_FontStyle;
		}
	}
	public static NLabel SetLabelStyle(string sCom, TextStyle style)
	{
		NLabel label = (NLabel)NTool.FindComponent(sCom);
		if(label != null && style != null)
		{
			label.text = style.m_Text;
			label.m_Style.alignment = style.m_Align;
			label.m_Style.normal.textColor = style.m_Color;
			label.m_Style.font = GameResources.m_Font;
			label.m_Style.fontSize = style.m_FontSize;
			label.m_Style.fontStyle = style.m_FontStyle;
		}
		return label;
	}
	public static void SetLabelStyle(NLabel label, TextStyle style)
	{
		if(label != null && style != null)
		{
			label.text = style.m_Text;
			label.m_Style.alignment = style.m_Align;
			label.m_Style.normal.textColor = style.m_Color;
			label.m_Style.font = GameResources.m_Font;
			label.m_Style.fontSize = style.m_FontSize;
			label.m_Style.fontStyle = style.m_FontStyle;
		}
	}
	/// <summary>
	/// Same as the previous overload, except the displayed text comes from text instead of
	/// style.m_Text.
	/// </summary>
	public static void SetLabelStyle(NLabel label, string text, TextStyle style)
	{
		if(label != null && style != null)
		{
			label.text = text;
			label.m_Style.alignment = style.m_Align;
			label.m_Style.normal.textColor = style.m_Color;
			label.m_Style.font = GameResources.m_Font;
			label.m_Style.fontSize = style.m_FontSize;
			label.m_Style.fontStyle = style.m_FontStyle;
		}
	}
	// --------------------------------------------------------------------------------
	
	public static void HierarchyView() 
	{
	}
	public static bool IsNumeric(string s)
	{
		float tmp;
		// Accepts whatever float.TryParse accepts under the current culture, including signs,
		// exponents and surrounding whitespace.
		return float.TryParse(s, out tmp);
	}
	public static int UtcTime()
    {  
        // Both instants are taken in local time, so the result counts seconds on the local clock
        // since the epoch in the code, truncated to int.
        DateTime dt = System.DateTime.Now.ToLocalTime();
        TimeSpan ts = dt - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
        return (int)ts.TotalSeconds;
    }
	public static string DecimalFormat(int iVal)
	{
		// The '#,###' pattern prints nothing for zero, hence the explicit "0". Examples: 1234567
		// gives "1,234,567" and -1500 gives "-1,500".
		if(iVal == 0)
			return "0";
		else
			return  string.Format("{0:#,###}", iVal);
	}
	public static string TimeFormat(int iSec)
	{
	
		// Minutes and seconds are zero-padded to two digits, so 125 gives "02 : 05". Minutes are
		// not wrapped into hours, so 3725 gives "62 : 05".
		return string.Format("{0:D2} : {1:D2}", iSec/60, iSec%60);
	}
}
