using UnityEngine;

/// <summary>
/// A GUIItem that shows one of its states at a time, such as on and off.
/// </summary>
public class GUIToggleButton : GUIItem
{
	public GameObject[] _States;
	int miState;

	public void onNextButton(object data)
	{
		miState = (miState + 1) % _States.Length;
		for (int i = 0; i < _States.Length; i++)
		{
			_States[i].SetActive(i == miState);
		}
	}
}
