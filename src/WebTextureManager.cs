using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class WebTextureManager : MonoBehaviour 
{
	/// <summary>
	/// UI object that shows textures and builds the request URL; SetUI must assign it before Start
	/// runs, because InitIXVETOQuitTexture calls SbString on it.
	/// </summary>
	private CUI					m_CUI;
	/// <summary>
	/// Decoded textures keyed by the exact URL they were requested with, so a URL is fetched once
	/// and later requests reuse the texture.
	/// </summary>
	private Dictionary<string, Texture2D>	m_dicTexture = new Dictionary<string, Texture2D>();
	/// <summary>
	/// Popup entries keyed by their escaped URL; when two entries yield the same URL, the first one
	/// parsed is kept.
	/// </summary>
	private Dictionary<string, cQuitTexture>	m_dicQuitTexture = new Dictionary<string, cQuitTexture>();

	/// <summary>
	/// Time.time at which Update may next run; it starts at zero, so the first frame runs at once.
	/// </summary>
	private float				m_fUpdateTime;

	//=====================================================
	void OnDestroy()
	{
	}

	void Awake()
	{
		// Keeps this object, and so both caches, alive across scene loads.
		GameObject.DontDestroyOnLoad (this);
	}

	// Use this for initialization
	void Start ()
	{
		InitIXVETOQuitTexture ();
	}
	
	public void SetUI(CUI pUI)
	{
		m_CUI = pUI;
	}
	// Update is called once per frame
	void Update () 
	{
		//5초마다 새로 갱신
		if (Time.time < m_fUpdateTime) 
		{
			return;
		}

		// Every five seconds all known popup URLs are passed on again; ones already cached return
		// early, and failed downloads get retried.
		m_fUpdateTime = Time.time + 5f;

		DownLoadIXVETOQuitTexture ();
	}

	private void InitIXVETOQuitTexture()
	{
		CLanguageControl pLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
		string strLanguageString = pLanguageControl.GetLanguageString ();

		//서버는 ko / en 만 되어있습니다.
		if (strLanguageString != "ko" && strLanguageString != "en")
		{
			// Any other language falls back to English, for example "ja" becomes "en".
			strLanguageString = "en";
		}

		string strUrl = m_CUI.SbString (CDefine.SERVER_URL + "popup.php?lang=", strLanguageString);

		CSingletonMono<CWebManager>.newInstance.StartCoroutine (CSingletonMono<CWebManager>.newInstance.Send ( 
			                                                    strUrl, 
			                                                    null, 
			                                                    ResponseIXVETOQuit,
																true,
																9080)); //포트 임의 설정
	}

	/// <summary>
	/// The response is an array of arrays; each inner element becomes one entry, and the int, byte
	/// and DateTime parsing throws if a field is missing or malformed.
	/// </summary>
	private void ResponseIXVETOQuit(string data)
	{
		SimpleJSON.JSONNode pJSON = SimpleJSON.JSON.Parse(data);

		for (int i = 0; i < pJSON.Count; i++) 
		{
			for (int j = 0; j < pJSON[i].Count; j++)
			{
				cQuitTexture pQuit = new cQuitTexture();
				pQuit.Sequence 			= int.Parse((string)pJSON[i][j]["Sequence"]);
				pQuit.strLanguage		= (string)pJSON[i][j]["strLanguage"];
				pQuit.strTitle 			= (string)pJSON[i][j]["strTitle"];
				pQuit.strUrl 			= (string)pJSON[i][j]["strUrl"];
				pQuit.btIsDelete 		= byte.Parse((string)pJSON[i][j]["btIsDelete"]);
				pQuit.dtRegistDate 	= System.DateTime.Parse((string)pJSON[i][j]["dtRegistDate"]);
				pQuit.btType 			= byte.Parse((string)pJSON[i][j]["btType"]);
				pQuit.btTypeCode 		= byte.Parse((string)pJSON[i][j]["btTypeCode"]);

				string strPrefix = string.Empty;
				if (pQuit.strUrl.Contains ("https://")) 
				{
					strPrefix = "https://";
					pQuit.strUrl = pQuit.strUrl.Substring ("https://".Length, pQuit.strUrl.Length - "https://".Length);
				} 
				else 
				{
					strPrefix = "http://";
					pQuit.strUrl = pQuit.strUrl.Substring ("http://".Length, pQuit.strUrl.Length - "http://".Length);
				}


				//URL이 공백이 들어갈 수 있으니 space 처리
				string[] strSegments = pQuit.strUrl.Split ('/');
				pQuit.strUrl = string.Empty;
				for (int k = 0; k < strSegments.Length; k++) 
				{
					// Each segment is escaped on its own so the '/' separators survive; '+' from
					// escaped spaces becomes %20 because a path takes no '+'. The first segment is
					// the host, kept as it is so a port's ':' stays. Example: "host:80/a b/c.png"
					// becomes "host:80/a%20b/c.png/", and the trailing slash is cut below.
					pQuit.strUrl += (k == 0 ? strSegments [k] : WWW.EscapeURL (strSegments [k]).Replace ("+", "%20")) + "/";
				}

				pQuit.strUrl = strPrefix + pQuit.strUrl.Substring (0, pQuit.strUrl.Length - 1);

				if (false == m_dicQuitTexture.ContainsKey (pQuit.strUrl)) 
				{
					m_dicQuitTexture.Add (pQuit.strUrl, pQuit);
				}
			}
		}
	}

	/// <summary>
	/// Linear scan that returns the URL of the first entry whose title matches, in dictionary
	/// order, or an empty string if none does.
	/// </summary>
	public string GetQuitTextureUrl(string strTitle)
	{
		foreach (var strKey in m_dicQuitTexture.Keys) 
		{
			if (m_dicQuitTexture [strKey].strTitle == strTitle) 
			{
				return m_dicQuitTexture [strKey].strUrl;
			}
		}

		return string.Empty;
	}

	private void DownLoadIXVETOQuitTexture()
	{
		foreach (var strKey in m_dicQuitTexture.Keys) 
		{
			DownloadEditUITexture (string.Empty, strKey);
		}
	}

	//사용할 UI가 있는 경우.
	public void DownloadEditUITexture(string strUI, string strUrl)
	{
		if (string.IsNullOrEmpty (strUrl)) 
		{
			return;
		}

		if (m_dicTexture.ContainsKey (strUrl) == true) 
		{
			//UI가 없으면 표시 안함
			if (!string.IsNullOrEmpty (strUI)) 
			{
				m_CUI.EditUITexture (strUI, m_dicTexture [strUrl]);
			}
			return;
		}

		string strFile = Path.GetFileName (strUrl);

		//웹 이미지가 로컬에 있으면 그것을 참조하도록 수정
		if (File.Exists (ResourceSwitcher.RESOURCE_PATH + "image_cash/" + strFile) == true) 
		{
			byte[] bytes = File.ReadAllBytes(ResourceSwitcher.RESOURCE_PATH + "image_cash/" + strFile);
			// The 800x480 size is only a starting size, because LoadImage resizes the texture to
			// the decoded image.
			Texture2D texture2D = new Texture2D(800, 480, TextureFormat.ARGB32, false);
			texture2D.LoadImage(bytes);

			// Guards against an entry added while this URL was looked up or fetched elsewhere.
			if (m_dicTexture.ContainsKey (strUrl) == false) 
			{
				m_dicTexture.Add (strUrl, texture2D);
			}
		
			//UI가 없으면 표시 안함
			if (!string.IsNullOrEmpty (strUI)) 
			{
				m_CUI.EditUITexture (strUI, m_dicTexture [strUrl]);
			}

			return;

		}

		StartCoroutine(DownloadWebTexture(strUI, strUrl));
	}

	/// <summary>
	/// Checks isDone once per frame; on error it ends without caching, so the next Update cycle
	/// tries the URL again.
	/// </summary>
	private IEnumerator DownloadWebTexture(string strUI, string strUrl)
	{
		// Start a download of the given URL  
		using (WWW wwwUrl = new WWW (strUrl)) 
		{
			// Wait for download to complete  
			while (!wwwUrl.isDone) 
			{
				yield return null;
			}

			if (wwwUrl.error != null) 
			{
				yield break;
			}

			if (!Directory.Exists (ResourceSwitcher.RESOURCE_PATH + "image_cash/")) 
			{
				Directory.CreateDirectory (ResourceSwitcher.RESOURCE_PATH + "image_cash/");
			}

			string strFile = Path.GetFileName (strUrl);
			// The raw bytes are saved to disk before decoding, so later runs load the image from
			// the local cache.
			File.WriteAllBytes(ResourceSwitcher.RESOURCE_PATH + "image_cash/" + strFile, wwwUrl.bytes);

			Texture2D texture2D = new Texture2D(800, 480, TextureFormat.ARGB32, false);
			texture2D.LoadImage(wwwUrl.bytes);

			// Update can start a second download of a URL that is still loading; whichever
			// finishes first is the one kept.
			if (m_dicTexture.ContainsKey (strUrl) == false) 
			{
				m_dicTexture.Add (strUrl, texture2D);
			}

			//UI가 없으면 표시 안함
			if (!string.IsNullOrEmpty (strUI)) 
			{
				m_CUI.EditUITexture (strUI, m_dicTexture [strUrl]);
			}
		}
	}
}
