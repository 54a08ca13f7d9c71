/*
 * Runs the end-of-round screen for a bet game. On Start it shows the chip balance, reads the total
 * score from the scene's dice manager, deducts the entry fee on a loss or shows the prize on a
 * win, reports the score to a leaderboard picked by bet type, switches music and logs a Firebase
 * analytics event. Button presses arrive through OnButtonCallBack. Most navigation paths set
 * NextScreen and then ask UICanvasHandler to close this screen; its OnScreenClosed callback
 * destroys the screen and loads NextScreen. Chip balances are kept in PlayerPrefs under ChipsCount
 * and saved after each change.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class BetGameOver : GUIItemsManager
{
	public Text _goScore;
	public GameObject _goYouWon;
	public GameObject _goChipsTxt;

	public GameObject _goWon;
	public GameObject _goLoss;

	public GameObject _goShare;
	
	/// <summary>
	/// Template that doCoinAddAnimation clones for each floating +N or -N label.
	/// </summary>
	public GameObject _ScoreText;
	public GameObject _goReplay;
	public GameObject _goFreeChips;

	public GlowAnimation _goLossGlow;
	public GlowAnimation _goWonGlow;

	/// <summary>
	/// Found by name in Start. SetScore dereferences it, so the lookup must happen before SetScore
	/// runs.
	/// </summary>
	GameObject mgoDiceManager;
	int miScore = 0;
	/// <summary>
	/// Screen name loaded by OnScreenClosed; every path that closes this screen sets it first.
	/// </summary>
	string NextScreen;
	/// <summary>
	/// Cleared by PlayAgain (when affordable) and by Home so later presses are ignored. This class
	/// never sets it back to true, because the screen is destroyed instead.
	/// </summary>
	bool ButtonAction = true;

	// Use this for initialization
	void Start ()
	{
		Init ();
		// The balance is drawn once here, and SetScore redraws it after deducting on a loss.
		SetChips ();
		mgoDiceManager = GameObject.Find ("DiceManager(Clone)");
		SetScore ();
		CMusicPlayer.Instance.Stop ();
		CMusicPlayer.Instance.Play (Common.Music_MainMenu);
		CSocialHandler.Instance.CheckRatePopUp ();
		FirebaseAnalytics.LogEvent("BetGameOver");
	}
	
	public override void OnButtonCallBack (GUIItem item)
	{
		// Input is ignored while the inherited screen animation is running.
		if (mbIsAnimating)
			return;

		if (!ButtonAction)
			return;

		switch (item.name) {
		case "PlayAgain":
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
			// A replay costs Game_Entry chips. With too few, for example 40 chips against an entry
			// of 50, a popup opens instead and ButtonAction stays true.
			if (PlayerPrefs.GetInt ("ChipsCount")>= GameVariable.Game_Entry) {
				ButtonAction = false;
				LoadGame ();
			} else {
				CEffectsPlayer.Instance.Play (Common.SFX_PopUp, 1.0f);
				UICanvasHandler.Instance.LoadScreen ("NotEnoughChipPopUp", null, true);
			}
		break;
		case "Home":
			ButtonAction = false;
			// Follows the same steps as OnBackButton but also locks the buttons.
			CAdmobHelper.Instance.ShowInterstitialAds();
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
			NextScreen = "MainMenu";
			GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
			UICanvasHandler.Instance.CloseScreen (gameObject.name, OnScreenClosed,	true);
		break;
		case "Share":
			// SetScore activates the share object only on a win, so this press does nothing after
			// a loss.
			if (_goShare.activeInHierarchy) {
				CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
				CSocialHandler.Instance.DoShare();
			}
		break;
		case "Shop":
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
			// PrevScreen is written and saved before closing, so the value is already stored when
			// the Shop screen loads.
			PlayerPrefs.SetInt("PrevScreen", 1);
			PlayerPrefs.Save();
			NextScreen = "Shop";
			UICanvasHandler.Instance.CloseScreen (gameObject.name, OnScreenClosed, true);
		break;
		case "FreeChipsBtn":
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
			// VideoReward is handed over as the callback that receives the reward amount.
			CAdmobHelper.Instance.ShowRewardedAd(VideoReward);
		break;
		case "LeaderBoard":
			CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
			// Signs in first when needed. The return skips the direct call, and onLogin opens the
			// leaderboard only if sign-in succeeds.
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate(onLogin);
				return;
			}
			CSocialHandler.Instance.ShowLeaderboardUI ();
		break;
		}
	}

	/// <summary>
	/// Shows an interstitial, unloads and then reloads gameplay on GameHandler, and closes this
	/// screen so GameAreaUI loads next. No chips are deducted here.
	/// </summary>
	void LoadGame()
	{
		CAdmobHelper.Instance.ShowInterstitialAds();
		GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
		GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
		NextScreen ="GameAreaUI";
		UICanvasHandler.Instance.CloseScreen (gameObject.name, OnScreenClosed,	true);
	}

	/// <summary>
	/// Credits and saves the reward at once, but the label updates only when the coin animation
	/// calls back. For example, 100 chips plus a 25 reward stores 125 immediately but keeps showing
	/// 100 until the animation ends.
	/// </summary>
	void VideoReward(int amount)
	{
		PlayerPrefs.SetInt ("ChipsCount", PlayerPrefs.GetInt ("ChipsCount") + amount);
		PlayerPrefs.Save ();
		// The callback is assigned before InitCoinAnimation so it is already in place when the
		// animation starts.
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
		if (success) {
			CSocialHandler.Instance.ShowLeaderboardUI ();
		}
	}

	/// <summary>
	/// Runs after the close animation. It destroys this screen and then loads whatever NextScreen
	/// holds.
	/// </summary>
	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen (gameObject);
		UICanvasHandler.Instance.LoadScreen (NextScreen, null, true);
	}

	public void SetChips()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a new player's balance shows as 0.
		_goChipsTxt.GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("ChipsCount");
	}

	void SetScore()
	{
		miScore = mgoDiceManager.GetComponent<ScoreHandler> ().GetTotalScore ();
		_goScore.text = "" + miScore;

		// A negative WonChips value is treated as a loss. Zero or more takes the win branch.
		if (PlayerPrefs.GetInt ("WonChips")<0) {
			// Centres the replay button horizontally, since share is hidden on a loss.
			_goReplay.transform.localPosition = new Vector3 (0, _goReplay.transform.localPosition.y, _goReplay.transform.localPosition.z);

			_goShare.SetActive (false);
			_goWon.SetActive (false);
			_goLossGlow.MakeActive (true);
			_goYouWon.GetComponent<Text> ().text = "" + GameVariable.Game_Entry;
			// Deducts the entry fee. For example, 500 chips with an entry of 100 leaves 400.
			PlayerPrefs.SetInt ("ChipsCount", PlayerPrefs.GetInt ("ChipsCount") - GameVariable.Game_Entry);
			PlayerPrefs.Save ();
			SetChips ();
			doCoinAddAnimation(GameVariable.Game_Entry, -1);
		} else {
			_goLoss.SetActive (false);
			_goShare.SetActive (true);
			_goWonGlow.MakeActive (true);
			_goYouWon.GetComponent<Text> ().text = "" + GameVariable.Game_Prize;
			// The win branch only shows +Game_Prize; this method adds nothing to ChipsCount.
			doCoinAddAnimation(GameVariable.Game_Prize, 1);
		}
		// Bet types not listed here report no score.
		switch(GameVariable.BetType)
		{
		case eBetType.BET_WINTER_CLUB:
			CSocialHandler.Instance.ReportScore(miScore, "YOUR_LEADERBOARD_ID_WINTER_CLUB", null);
			break;
		case eBetType.BET_DOWNTOWN:
			CSocialHandler.Instance.ReportScore(miScore, "YOUR_LEADERBOARD_ID_DOWNTOWN", null);
			break;
		case eBetType.BET_BEACH_HOUSE:
			CSocialHandler.Instance.ReportScore(miScore, "YOUR_LEADERBOARD_ID_BEACH_HOUSE", null);
			break;
		case eBetType.BET_TOKYO_CITY:
			CSocialHandler.Instance.ReportScore(miScore, "YOUR_LEADERBOARD_ID_TOKYO_CITY", null);
			break;
		case eBetType.BET_VEGAS_CASINO:
			CSocialHandler.Instance.ReportScore(miScore, "YOUR_LEADERBOARD_ID_VEGAS_CASINO", null);
			break;
		case eBetType.BET_HIDEOUT_CAFE:
			CSocialHandler.Instance.ReportScore(miScore, "YOUR_LEADERBOARD_ID_HIDEOUT_CAFE", null);
			break;
		case eBetType.BET_DOUBLE_CHIPS:
			CSocialHandler.Instance.ReportScore(miScore, "YOUR_LEADERBOARD_ID_DOUBLE_CHIPS", null);
			break;
		}
	}

	/// <summary>
	/// Clones _ScoreText under the chip counter, shows "+N" or "-N" and moves it by pSign on y. A
	/// gain starts one unit below the counter and rises. A loss starts level with it and sinks,
	/// e.g. 50 with pSign -1 shows "-50" moving by (0,-1,0).
	/// </summary>
	void doCoinAddAnimation(int pCoinCount, int pSign)
	{
		int iPostitive = 1;
		string finalScore = "+" + pCoinCount;
		if (pSign < 0) {
			iPostitive = 0;
			finalScore = "-" + pCoinCount;
		}
		GameObject ScoreAnim = Instantiate (_ScoreText);
		ScoreAnim.transform.SetParent (_goChipsTxt.transform);
		// Resets the scale after parenting so the label keeps the prefab's intended size under the
		// counter.
		ScoreAnim.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		ScoreAnim.transform.position = new Vector3 (_goChipsTxt.transform.position.x, _goChipsTxt.transform.position.y-iPostitive, _goChipsTxt.transform.position.z);
		Text ScoreText = ScoreAnim.GetComponent<Text> ();
		// The null checks let a prefab without Text or ScoreTextAnimation still spawn without
		// error.
		if (ScoreText != null)
			ScoreText.text = "" + finalScore;
		ScoreTextAnimation ScoreAnimation = ScoreAnim.GetComponent<ScoreTextAnimation> ();
		
		if (ScoreAnimation != null)
		{
			ScoreAnimation._MoveByAmount = new Vector3 (0, pSign, 0);
			ScoreAnimation.BeginAnimation (null);
		}
	}

	/// <summary>
	/// Follows the same steps as Home but leaves ButtonAction set, so only mbIsAnimating blocks
	/// repeated presses.
	/// </summary>
	public override void OnBackButton ()
	{
		if (mbIsAnimating)
			return;
		CAdmobHelper.Instance.ShowInterstitialAds();
		CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick, 1.0f);
		NextScreen = "MainMenu";
		GameObject.Find("GameHandler").GetComponent<GameHandler>().UnloadGameplay();
		UICanvasHandler.Instance.CloseScreen (gameObject.name, OnScreenClosed,	true);
	}
}
