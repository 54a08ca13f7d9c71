/*
 * Shows the final and best score when a round ends, switching back to menu music and logging the
 * event. The score is read from the ScoreHandler on the object named "DiceManager(Clone)", so that
 * object must still exist when Start runs. Each exit button, and the back key, picks a NextScreen
 * and closes this screen; the close callback then destroys it and loads that screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class GameOver : GUIItemsManager 
{
	public Text _goScore;
	public Text _goHighScore;
	public GlowAnimation _goGlow;
	private GameObject mgoDiceManager;
	bool mbAcceptClick;
	int miScore;
	private string NextScreen;
	void Start()
	{
		//init
		Init();
		CMusicPlayer.Instance.Stop();
		CMusicPlayer.Instance.Play (Common.Music_MainMenu);

		// Found by exact name, so this depends on the dice manager's spawned object keeping its
		// default clone name.
		mgoDiceManager=GameObject.Find("DiceManager(Clone)");

		_goGlow.MakeActive (true);
		//set score
		SetScore ();

		FirebaseAnalytics.LogEvent ("GameOver");

		CSocialHandler.Instance.CheckRatePopUp ();
	}

	public override void OnButtonCallBack(GUIItem item)
	{
		if(mbIsAnimating)
			return;
		switch(item.name)
		
		{
		case "PlayAgain":
		{
			CAdmobHelper.Instance.ShowInterstitialAds ();
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			// Gameplay is unloaded before being loaded again, so Play Again starts a fresh round
			// rather than stacking a second one.
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
			GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
			NextScreen = "GameAreaUI";
			UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
		}
			break;
			
		case "Home":
		{
			CAdmobHelper.Instance.ShowInterstitialAds ();
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
			NextScreen = "MainMenu";
			UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
		}
			break;

		case "Share":
			{
				CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
				CSocialHandler.Instance.DoShare();
			}
			break;
			
		}
	}

	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen(gameObject);
		UICanvasHandler.Instance.LoadScreen(NextScreen, null, true);
	}

	void SetScore()
	{
		// The high score only ever rises: with 120 stored, a score of 150 saves and shows 150,
		// while a score of 90 leaves 120. On a first run GetInt returns 0, so any positive score
		// is saved.
		miScore=mgoDiceManager.GetComponent<ScoreHandler> ().GetTotalScore ();
		_goScore.text=string.Empty+miScore;

		// A score equal to the stored best is not written again.
		if (PlayerPrefs.GetInt ("HighScore") < miScore) {
			PlayerPrefs.SetInt("HighScore",miScore);
			PlayerPrefs.Save();
		}
		_goHighScore.text=string.Empty+PlayerPrefs.GetInt ("HighScore");

		CSocialHandler.Instance.ReportScore (miScore, "YOUR_LEADERBOARD_ID", null);
	}

	public override void OnBackButton()
	{
		if (mbIsAnimating)
			return;
		
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
		// Back behaves like Play Again without the interstitial ad: it reloads gameplay and
		// returns to the HUD.
		GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
		GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
		NextScreen = "GameAreaUI";
		UICanvasHandler.Instance.CloseScreen(name, OnScreenClosed, true);
	}
}
