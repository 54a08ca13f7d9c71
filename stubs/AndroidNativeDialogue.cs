// Stand-in for the device's native dialog (AndroidNativeDialogue): it prints the title, the message
// and both buttons, and stays open until the player answers (the start's command "answer yes|no").
using System;
using UnityEngine;

public class AndroidNativeDialogueData
{
	public string _Title;
	public string _Message;
	public string _ButtonPositive;
	public string _ButtonNegative;
	public Action _PositiveResponse;
	public Action _NegativeResponse;
}

public static class AndroidNativeDialogue
{
	static AndroidNativeDialogueData sOpen;

	public static void CreateNewDialogue(AndroidNativeDialogueData data)
	{
		sOpen = data;
		Debug.Log("[Dialog] " + data._Title + ": " + data._Message + " [" + data._ButtonPositive + "] [" + data._ButtonNegative + "]");
	}

	/// <summary>
	/// The player's answer, taken in the next frame's input; false when no dialog is open.
	/// </summary>
	public static bool Answer(bool positive)
	{
		AndroidNativeDialogueData data = sOpen;
		if (data == null)
			return false;
		sOpen = null;
		Action response = positive ? data._PositiveResponse : data._NegativeResponse;
		if (response != null)
			Player.Post(response);
		return true;
	}
}
