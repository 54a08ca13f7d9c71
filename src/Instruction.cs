/*
 * Shows the instructions screen; the Back button and the device back key both play a click and
 * close it, and the close callback then loads the main menu.
 */
using UnityEngine;

public class Instruction : GUIItemsManager 
{
	private string NextScreen;

	void Start()
	{
		//init
		Init();
	}
		
	public override void OnButtonCallBack(GUIItem item)
	{
		if(mbIsAnimating)
			return;
		
		switch(item.name)
		{
		case "Back":
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			NextScreen = "MainMenu";
			UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
			break;

		}
	}


	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen(gameObject);
		UICanvasHandler.Instance.LoadScreen(NextScreen, null, true);
	}

	public override void OnBackButton()
	{
		// Ignored mid-transition so a second press cannot start another close.
		if (mbIsAnimating)
			return;
		
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
		NextScreen = "MainMenu";
		UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
	}
}
