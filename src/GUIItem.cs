using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tappable item of a screen; screens tell items apart by their GameObject's name.
/// </summary>
public class GUIItem : MonoBehaviour
{
	public void SetColor(Color color)
	{
		Text text = GetComponent<Text>();
		if (text != null)
		{
			text.color = color;
		}
		else if (GetComponent<Image>() != null)
		{
			GetComponent<Image>().color = color;
		}
	}

	public Color GetColor()
	{
		Text text = GetComponent<Text>();
		if (text != null)
			return text.color;
		return GetComponent<Image>() != null ? GetComponent<Image>().color : Color.white;
	}
}
