using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens the screens from their prefabs and keeps them across scene loads.
/// </summary>
public class UICanvasHandler : MonoBehaviour
{
	public static UICanvasHandler Instance;

	public GameObject[] _Screens;
	public string _FirstScreen;

	List<GameObject> mgoScreens = new List<GameObject>();

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		LoadScreen(_FirstScreen);
	}

	void Update()
	{
		// Screens declare their own Update, so the back key is handed to each open one from here.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			foreach (GameObject goScreen in mgoScreens.ToArray())
			{
				if (goScreen != null)
					goScreen.GetComponent<GUIItemsManager>().BackButtonPressed();
			}
		}
	}

	public void LoadScreen(string strName, System.Action callback = null, bool bAnimate = false)
	{
		GameObject goPrefab = System.Array.Find(_Screens, s => s.name == strName);
		GameObject goScreen = Instantiate(goPrefab);
		goScreen.name = strName;
		goScreen.transform.SetParent(transform, false);
		mgoScreens.Add(goScreen);
		goScreen.GetComponent<GUIItemsManager>().PlayEntryAnimation(bAnimate, callback);
	}

	public void CloseScreen(string strName, System.Action callback = null, bool bAnimate = false)
	{
		GetActiveCanvasByName(strName).GetComponent<GUIItemsManager>().PlayExitAnimation(bAnimate, callback);
	}

	public void DestroyScreen(GameObject goScreen)
	{
		mgoScreens.Remove(goScreen);
		Destroy(goScreen);
	}

	public GameObject GetActiveCanvasByName(string strName)
	{
		return mgoScreens.Find(s => s != null && s.name == strName);
	}
}
