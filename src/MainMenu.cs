/*
 * Main menu. It plays the menu music and shows the stored chip count. It routes each button to a
 * game mode, the shop, settings, help, the leaderboard, an external store page or a rewarded ad.
 * Screen changes set NextScreen and close this screen; OnScreenClosed then loads that screen.
 * While the static _isQuit flag is true, Escape opens a native quit dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MainMenu : GUIItemsManager 
{
	private string NextScreen;
	/// <summary>
	/// Static, so it is shared by every instance and keeps its value across screen loads; when
	/// false, Escape is ignored here.
	/// </summary>
	public static bool _isQuit=true;
	public GameObject _goChipsTxt;
	public GameObject _goFreeChips;

	void Start()
	{
		//init
		Init();

		CEffectsPlayer.Instance.Stop ();
		CMusicPlayer.Instance.Play (Common.Music_MainMenu);
		SetChips ();


	}

	void Update()
	{		
		if (!_isQuit)
			return;

		if (Input.GetKeyDown (KeyCode.Escape) && !mbIsAnimating) 
		{
			// Game is at main screen.
			Debug.Log("Key BackButton");
			AndroidNativeDialogueData dialog = new AndroidNativeDialogueData();
			dialog._Title = "Quit Application";
			dialog._Message = "Are you sure you want to quit ?";
			dialog._ButtonPositive = "YES";
			dialog._ButtonNegative = "NO";
			dialog._PositiveResponse = OnQuit;
			dialog._NegativeResponse = OnDontQuit;

			// YES calls Application.Quit through OnQuit; NO runs the empty OnDontQuit and leaves
			// the menu as it is.
			AndroidNativeDialogue.CreateNewDialogue(dialog);
		}
	}


		
	public override void OnButtonCallBack(GUIItem item)
	{
		if(mbIsAnimating)
			return;

		Debug.Log ("===Button Clicked Name == " + item.name);
		switch(item.name)
		{
		case "NormalModeBtn":
		{
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
			CMusicPlayer.Instance.Stop();
			GameVariable.Game_Mode = eModeType.MODE_NORMAL;
			BGLoader._Instance.LoadBG ();
			NextScreen = "GameAreaUI";
			PlayerPrefs.SetInt ("GameMode", (int)eModeType.MODE_NORMAL);
			PlayerPrefs.Save();
			// Gameplay is loaded before this menu closes, so the HUD opened next has a game under
			// it.
			GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
			
			UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
		}
			break;
			
		case "BetModeBtn":
		{
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
			// The mode is saved before the chip check, so it is stored as bet mode even when the
			// popup is shown instead.
			PlayerPrefs.SetInt ("GameMode", (int)eModeType.MODE_BET);
			PlayerPrefs.Save();
			// Entering bet mode needs at least 100 chips: with 100 the bet menu opens, with 99 the
			// not-enough-chips popup loads over this menu. A missing key reads as 0.
			if (PlayerPrefs.GetInt ("ChipsCount") >= 100) {
				GameVariable.Game_Mode = eModeType.MODE_BET;
				BGLoader._Instance.LoadBG ();
				NextScreen = "BetMenu";
				UICanvasHandler.Instance.CloseScreen (name, OnScreenClosed, true);
			}else {
				CEffectsPlayer.Instance.Play (Common.SFX_PopUp, 1.0f);
				UICanvasHandler.Instance.LoadScreen ("NotEnoughChipPopUp", null, true);
			}
		}
			break;
			
		case "Shop":
		{
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			PlayerPrefs.SetInt ("PrevScreen", 1);
			PlayerPrefs.Save();
			NextScreen = "Shop";
			UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
		}
			break;
			
		case "SettingsBtn":
		{
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			NextScreen = "Settings";
			UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
		}
			break;
			
		case "HelpBtn":
		{
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			NextScreen = "Instruction";
			UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
		}
			break;

		case "LeaderBoardBtn":
		{
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);

			if (Social.localUser.authenticated) {
				CSocialHandler.Instance.ShowLeaderboardUI ();
			} else {

				// The leaderboard opens only after onLogin reports success; a failed login shows
				// nothing.
				Social.localUser.Authenticate (onLogin);
			}
		}
		
			break;
		case "MoreGamesBtn":
		{
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
			Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID&hl=en");
		}

			break;
		case "FreeChipsBtn":
		{
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			CAdmobHelper.Instance.ShowRewardedAd(VideoReward);
		}
			break;
			
	}
}

	void VideoReward(int amount)
	{
		// The chips are saved at once, but the label keeps the old value until the coin animation
		// calls back: with 250 chips and a reward of 50, 300 is stored while 250 shows until
		// SetChips runs.
		PlayerPrefs.SetInt ("ChipsCount",PlayerPrefs.GetInt ("ChipsCount") + amount);
		PlayerPrefs.Save();
		_goFreeChips.GetComponent<CoinAnimations> ()._AnimationCallback = AnimationCompleteCallBack;
		_goFreeChips.GetComponent<CoinAnimations> ()._ScoreCount = amount;
		_goFreeChips.GetComponent<CoinAnimations> ().InitCoinAnimation ();
	}

	void AnimationCompleteCallBack()
	{	
		SetChips ();
	}
	
	void onLogin(bool success)
	{
		if (success) 
		{
			CSocialHandler.Instance.ShowLeaderboardUI ();
		}
	}

	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen(gameObject);
		UICanvasHandler.Instance.LoadScreen(NextScreen, null, true);
	}

	public void SetChips()
	{
		_goChipsTxt.GetComponent<Text>().text=string.Empty+PlayerPrefs.GetInt ("ChipsCount");
	}

	void OnDontQuit()
	{
		
	}
	void OnQuit()
	{
		Application.Quit();
	}
}
