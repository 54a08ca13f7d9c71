/*
 * Drives the in-game HUD: on start it plays the game music, registers itself as the HUD with the
 * dice manager's ScoreHandler, and wires the rule button to open a rules popup. The rule button,
 * the back key and the menu button pause play before opening a popup. The mbCanLoadQuit flag is
 * shared between the rule button and the back key. Leaving play for the main menu goes through
 * UnloadGamePlay, which closes this screen and then loads the next one from the close callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameAreaUI : GUIItemsManager 
{
	private string NextScreen;
	private GameObject mgoDiceManager;
	//Button
	public Button _Button;

	/// <summary>
	/// Cleared when the rules popup opens so the back press that follows is swallowed, and set
	/// again by EnableQuit half a second after that press.
	/// </summary>
	public bool mbCanLoadQuit = true;

	void Start()
	{
		//init
		Init();
		CMusicPlayer.Instance.Play (Common.Music_GameTune);
		CRegister._DiceManager.GetComponent<ScoreHandler> ().SetHUDScreen (gameObject);

		// The listener is added at runtime, so the button takes its click handler from this code
		// and not from the scene.
		_Button = CRegister._GameAreaScores._goRule;
		//New clicklistener
		_Button.onClick.AddListener(delegate() {
			DidClick();
		});
	}

	void DidClick()
	{
		Debug.Log (GameVariable.GameState);
		// Only a running game opens the rules; a press while paused does nothing.
		if (GameVariable.GameState == eGameState.GAME_STATE_PLAY)
			{
				mbCanLoadQuit=false;
				//pause the game
				GameVariable.GameState = eGameState.GAME_STATE_PAUSE;
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
				UICanvasHandler.Instance.LoadScreen("RulePopUp", null, true);
			}
			else if (GameVariable.GameState == eGameState.GAME_STATE_PAUSE)
			{
			}
		
	}



	public void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen(gameObject);
		// NextScreen must already be set by the caller, since this runs as the close callback
		// after the exit animation.
		UICanvasHandler.Instance.LoadScreen(NextScreen, null, true);
	}

	public override void OnButtonCallBack(GUIItem item)
	{
		// Clicks during a screen transition are dropped so the same button cannot fire twice.
		if(mbIsAnimating)
			return;
		
		switch(item.name)
		{
		case "MenuBtn":
			//pause the game
			GameVariable.GameState = eGameState.GAME_STATE_PAUSE;
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			UICanvasHandler.Instance.LoadScreen("QuitPopUp", null, true);
			break;

		case "CollectBtn":
			{
				//dice collect
				CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
				CRegister._DiceManager.GetComponent<DiceManager>().SetCollect();
			}
			break;
			
		}
	}


	public void UnloadGamePlay()
	{
		GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
		
		// Set before CloseScreen because OnScreenClosed reads it once the close finishes.
		NextScreen = "MainMenu";
		UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
	}

	void EnableQuit()
	{
		mbCanLoadQuit = true;
	}

	public override void OnBackButton()
	{
		// The first back press after the rules popup opens only schedules EnableQuit, so the quit
		// popup cannot open on the same input.
		if (!mbCanLoadQuit) {
			Invoke("EnableQuit", 0.5f);
			return;
		}

		Debug.Log (GameVariable.GameState);
		if (GameVariable.GameState == eGameState.GAME_STATE_PLAY)
		{
			//pause the game
			GameVariable.GameState = eGameState.GAME_STATE_PAUSE;
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			UICanvasHandler.Instance.LoadScreen("QuitPopUp", null, true);
		}
		else if (GameVariable.GameState == eGameState.GAME_STATE_PAUSE)
		{
		}
		
	}
}
