using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and prefabs as the editor lays them out, with just the objects, components and
/// values that the scripts look up or bind. Art and sound are blank placeholders.
/// </summary>
public static partial class Scenes
{
	// A screen's scale turns canvas units into world units, as a 1920-unit-high canvas under the
	// camera of orthographic size 5 does.
	const float CanvasScale = 10.0f / 1920.0f;

	/// <summary>
	/// The build's scenes, the first one loaded first, and the project's physics.
	/// </summary>
	public static void Register()
	{
		// The table faces the camera, so the dice fall along +z onto it.
		Physics.gravity = new Vector3(0.0f, 0.0f, 9.81f);
		Player.AddScene("Loading", BuildLoadingScene);
		Player.AddScene("GameScene", BuildGameScene);
	}

	static GameObject Make(string strName, Transform parent, params System.Type[] types)
	{
		GameObject go = new GameObject(strName, types);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	static GameObject UI(string strName, Transform parent, float fX, float fY, params System.Type[] types)
	{
		GameObject go = Make(strName, parent, typeof(RectTransform));
		((RectTransform)go.transform).anchoredPosition = new Vector2(fX, fY);
		foreach (System.Type type in types)
			go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// A canvas whose scale turns canvas units into world units.
	/// </summary>
	static GameObject Canvas(string strName, Transform parent)
	{
		GameObject go = UI(strName, parent, 0.0f, 0.0f);
		go.transform.localScale = Vector3.one * CanvasScale;
		return go;
	}

	static Text Label(string strName, Transform parent, float fX, float fY, string strText)
	{
		Text text = UI(strName, parent, fX, fY, typeof(Text)).GetComponent<Text>();
		text.text = strText;
		return text;
	}

	/// <summary>
	/// A button; with an item type, a GUIItem that its screen's OnButtonCallBack tells by name.
	/// </summary>
	static Button Btn(string strName, Transform parent, float fX, float fY, System.Type item = null)
	{
		GameObject go = UI(strName, parent, fX, fY, typeof(Image), typeof(Button));
		if (item != null)
			go.AddComponent(item);
		return go.GetComponent<Button>();
	}

	static void Items(Transform parent, float fY, params string[] names)
	{
		foreach (string strName in names)
		{
			Btn(strName, parent, 0.0f, fY, typeof(GUIItem));
			fY -= 150.0f;
		}
	}

	static GlowAnimation Glow(Transform parent, string strName = "Glow")
	{
		return UI(strName, parent, 0.0f, 0.0f, typeof(Image), typeof(GlowAnimation)).GetComponent<GlowAnimation>();
	}

	static GameObject ScoreTextPrefab()
	{
		return Player.Prefab(UI("ScoreText", null, 0.0f, 0.0f, typeof(Text), typeof(GUIItem), typeof(ScoreTextAnimation)));
	}

	static AudioClip[] Clips(params string[] names)
	{
		return System.Array.ConvertAll(names, strName => AudioClip.Create(strName, 1, 1, 44100, false));
	}

	static Sprite Blank(string strName)
	{
		Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		sprite.name = strName;
		return sprite;
	}
}
