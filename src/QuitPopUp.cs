/*
 * Shows a quit confirmation popup whose panel grows in with an elastic tween and whose message
 * depends on the game mode. Yes shrinks the panel and then closes the screen through the canvas
 * handler, whose exit-animation callback loads the main menu and removes this popup and the game
 * area canvas. No or the back button shrink the panel and destroy only the popup, setting the game
 * state back to play. The back button is ignored for the first 0.7 seconds, and again once either
 * choice has been made.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitPopUp : GUIItemsManager {

	public GameObject _goInfo;

	public GameObject _goPanel;

	string NextScreen;

	/// <summary>
	/// Gates the back button; it turns true at 0.7 s through EnableDestroy, which is when the
	/// opening tween (0.2 s delay plus 0.5 s) finishes.
	/// </summary>
	bool mbCanDestroy = false;

	// Use this for initialization
	void Start () {
		Init ();
		CEffectsPlayer.Instance.Play (Common.SFX_PopUp,1.0f);
		iTween.ScaleTo (_goPanel.gameObject,iTween.Hash("x",1,
			"y",1,
			"z",1,
			"time",0.5f,
			"delay",0.2f,
			"easetype",iTween.EaseType.easeOutElastic));

		// Modes other than these two keep whatever text the info object already has.
		switch(GameVariable.Game_Mode)
		{
			case eModeType.MODE_NORMAL:
			{
				_goInfo.GetComponent<Text>().text = "ARE YOU SURE YOU WANT TO QUIT?";
				break;
			}
			case eModeType.MODE_BET:
			{
				_goInfo.GetComponent<Text> ().text = "YOU WILL LOSE THE BET AMOUNT.\nARE YOU SURE YOU WANT TO QUIT?";
				break;
			}
		}
		Invoke ("EnableDestroy",0.7f);
	}

	void EnableDestroy()
	{
		mbCanDestroy = true;
	}

	public override void OnButtonCallBack(GUIItem item)
	{
		string Button_Name = item.name;

		if(Button_Name == "Yes")
		{
			// Cancelling the pending EnableDestroy keeps the back button locked while the panel
			// closes, so back cannot queue a second DestroyScreen on top of this choice.
			CancelInvoke ("EnableDestroy");
			mbCanDestroy = false;
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick,1.0f);
			iTween.ScaleTo(_goPanel.gameObject,iTween.Hash("x",1,
				"y",0,
				"z",1,
				"time",0.7f,
				"easetype",iTween.EaseType.easeInElastic));
			// The 1 s delay outlasts the 0.7 s shrink tween, so the panel is collapsed before the
			// screen closes.
			Invoke("GoToMainMenu",1.0f);
		}else if(Button_Name == "No")
		{
			CancelInvoke ("EnableDestroy");
			mbCanDestroy = false;
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick,1.0f);
			iTween.ScaleTo(_goPanel.gameObject,iTween.Hash("x",1,
				"y",0,
				"z",1,
				"time",0.7f,
				"easetype",iTween.EaseType.easeInElastic));
			// Same 1 s wait as Yes, but only the popup is removed and play resumes.
			Invoke("DestroyScreen",1.0f);
		}
	}

	void DestroyScreen()
	{
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);

		GameVariable.GameState = eGameState.GAME_STATE_PLAY;
	}


	void GoToMainMenu()
	{
		UICanvasHandler.Instance.CloseScreen(transform.gameObject.name,null,true);
	}

	/// <summary>
	/// Runs after CloseScreen's exit animation. In bet mode it takes the entry; it loads the main menu,
	/// then removes this popup and the game area canvas.
	/// </summary>
	public override void OnExitAnimationCompleted()
	{
		if(GameVariable.Game_Mode == eModeType.MODE_BET)
		{
			PlayerPrefs.SetInt ("ChipsCount",PlayerPrefs.GetInt ("ChipsCount") - GameVariable.Game_Entry);
			PlayerPrefs.Save ();
		}
		UICanvasHandler.Instance.LoadScreen("MainMenu",null,true);
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);
		UICanvasHandler.Instance.DestroyScreen(UICanvasHandler.Instance.GetActiveCanvasByName("GameAreaUI"));
	}

	public override void OnBackButton ()
	{
		if(!mbCanDestroy)
			return;
		
		// Clearing the flag first makes repeated back presses during the closing tween return
		// early.
		mbCanDestroy = false;
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick,1.0f);
		iTween.ScaleTo(_goPanel.gameObject,iTween.Hash("x",1,
			"y",0,
			"z",1,
			"time",0.7f,
			"easetype",iTween.EaseType.easeInElastic));
		Invoke("DestroyScreen",1.0f);
	}
}
