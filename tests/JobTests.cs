/*
 * Each test starts the game with Game.Launch, drives it through Game's text commands, and checks
 * the shown scene text, the printed output and the stored PlayerPrefs. Every test first calls
 * Game.Isolate, which returns true in the outer run after replaying the same method in a new load,
 * so only that inner run plays. The waits are game seconds and add up: an assertion depends on
 * every wait before it, so a shortened wait can leave a popup or animation unfinished.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the job list, played from the start.
/// </summary>
public class JobTests
{
	[Fact]
	public void Launch_OpensMainMenuWithFirstRunDefaults()
	{
		if (Game.Isolate(this))
			return;
		// One second of play keeps the loading screen up, so its state can be checked before the
		// main menu opens.
		Game.Launch(null, 1.0f);
		string shown = Game.Show();
		Assert.Contains("[LoadingScreen]", shown);
		Assert.Contains("[effects] Upper01", shown);
		// A third into the 3 s turn, the logo has 480 of its 720 degrees to go.
		Assert.InRange(GameObject.Find("Logo").transform.localEulerAngles.y, 115.0f, 125.0f);
		// After DeleteAll nothing is stored yet; the 2000 chips only appear once loading finishes.
		Assert.Equal(0, Game.Pref("ChipsCount"));
		Game.Do("wait 3");
		shown = Game.Show();
		Assert.Contains("[MainMenu]", shown);
		Assert.Contains("ChipsTxt: 2000", shown);
		Assert.Contains("[music] MenuTune", shown);
		// The first-run defaults are stored by the time the menu opens: 2000 chips and a RateCount
		// of 4, among others.
		Assert.Equal(new[] { 1, 2000, 1, 1, 4, 0 }, new[] { "DailyBonus", "ChipsCount", "GameMode", "IsBonusAvailable", "RateCount", "RemoveAds" }.Select(Game.Pref));
		Assert.True(Game.Printed("[Ads] banner shown") && Game.Printed("[Social] signed in") && Game.Printed("[Analytics] LoadedGame"));
	}

	[Fact]
	public void Launch_KeyASkipsTheLogoAndKeepsAReturningPlayersPrefs()
	{
		if (Game.Isolate(this))
			return;
		// Setting FirstTime marks a returning player, so the stored 777 chips must survive the
		// launch rather than being reset to 2000.
		Game.Launch(delegate() {
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetInt("ChipsCount", 777);
		}, 0.1f);
		Game.Do("key A", "wait 0.5");
		Assert.Contains("ChipsTxt: 777", Game.Show());
		// A returning player gets no RateCount written; a first run writes 4.
		Assert.False(PlayerPrefs.HasKey("RateCount"));
	}

	[Fact]
	public void FreeGame_PlaysTenTurnsToGameOver()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		// Seed 4 fixes the dice, so the first roll always keeps 250 and the later turns replay the
		// same way.
		Game.StartFreeGame(4);
		string shown = Game.Show();
		Assert.Contains("TopScore: Best : 0", shown);
		Assert.Contains("[music] GameTune", shown);
		Assert.Equal("FreeModeBG", GameObject.Find("BG").GetComponent<SpriteRenderer>().sprite.name);
		Game.Roll();
		Game.KeepScoring();
		Assert.Contains("Turn1: 250", Game.Show());
		Game.PlayToGameOver();
		shown = Game.Show();
		int iScore = Game.Score.GetTotalScore();
		Assert.Contains("[GameOver]", shown);
		Assert.Contains("Score: " + iScore, shown);
		Assert.Contains("HighScore: " + iScore, shown);
		// The first game's total becomes the high score, both on screen and in PlayerPrefs.
		Assert.Equal(iScore, Game.Pref("HighScore"));
		Assert.Contains("<PlayAgain>", shown);
	}

	[Fact]
	public void BetGame_OpensOnAffordableTableAndSettlesAtTheEnd()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.Do("seed 2", "tap BetModeBtn", "wait 1.5");
		string shown = Game.Show();
		// The custom bet starts at its minimum of 100, so its decrease arrow is disabled.
		Assert.Contains("BetChipsTxt: 100", shown);
		Assert.Contains("<DecreaseBet> (off)", shown);
		// 2000 chips afford TokyoCity at most.
		Game.Do("tap PlayBtn", "wait 1");
		shown = Game.Show();
		Assert.Contains("TopScore: Target : 8000", shown);
		Assert.Contains("BetAmount: Bet : 2000", shown);
		Assert.Contains("PrizeAmount: Prize : 12000", shown);
		Assert.Equal("BetModeBG", GameObject.Find("BG").GetComponent<SpriteRenderer>().sprite.name);
		Game.PlayToGameOver();
		shown = Game.Show();
		Assert.True(Game.Score.GetTotalScore() < 8000);
		Assert.Contains("[BetGameOver]", shown);
		Assert.Contains("Loss: YOU LOST", shown);
		// The lost game took the whole 2000 entry, leaving 0 chips, so Play Again must open the
		// not-enough-chips popup.
		Assert.Equal(0, Game.Pref("ChipsCount"));
		foreach (string strButton in new[] { "PlayAgain", "Home", "Shop", "FreeChipsBtn", "LeaderBoard" })
			Assert.Contains("<" + strButton + ">", shown);
		Assert.Contains("[NotEnoughChipPopUp]", Game.Do("tap PlayAgain", "wait 0.5", "show"));
	}

	[Fact]
	public void PausePopUps_RulesAndQuitPauseAndResume()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.StartFreeGame(4);
		Game.Do("tap RuleBtn", "wait 0.5");
		Assert.Contains("[RulePopUp]", Game.Show());
		// Opening a popup pauses the game, and closing it must set the state back to play.
		Assert.Equal(eGameState.GAME_STATE_PAUSE, GameVariable.GameState);
		// A click at screen point 100,1000 closes the rule popup.
		Game.Do("click 100 1000");
		Assert.DoesNotContain("[RulePopUp]", Game.Show());
		Assert.Equal(eGameState.GAME_STATE_PLAY, GameVariable.GameState);

		Game.Do("tap MenuBtn", "wait 1");
		Assert.Contains("Info: ARE YOU SURE YOU WANT TO QUIT?", Game.Show());
		Assert.Equal(eGameState.GAME_STATE_PAUSE, GameVariable.GameState);
		Game.Do("tap No", "wait 1.5");
		Assert.DoesNotContain("[QuitPopUp]", Game.Show());
		Assert.Equal(eGameState.GAME_STATE_PLAY, GameVariable.GameState);

		// The first back press after the rule popup is swallowed.
		Game.Do("key Escape", "wait 1", "key Escape", "wait 1", "tap Yes", "wait 1.5");
		string shown = Game.Show();
		Assert.Contains("[MainMenu]", shown);
		Assert.DoesNotContain("[GameAreaUI]", shown);
	}

	[Fact]
	public void Shop_ShowsPricesDeclinesUnpaidAndCreditsAnApprovedPurchase()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.Do("tap Shop", "wait 1");
		string shown = Game.Show();
		// Price6 is read on the first shop page, where Previous is disabled.
		Assert.Contains("Price6: $0.99", shown);
		Assert.Contains("<Previous> (off)", shown);
		// Without ApproveNextPurchase the purchase fails and the chips stay at 2000; Next then
		// reaches the last page.
		Game.Do("tap BuyButton_1", "tap Next");
		Assert.True(Game.Printed("Purchase failed Id: com.lorvador.farkle.3000coins"));
		Assert.Equal(2000, Game.Pref("ChipsCount"));
		Assert.Contains("<Next> (off)", Game.Show());

		UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchase();
		Game.Do("tap BuyButton_2", "wait 2");
		// 9000 is the starting 2000 plus the 7000 that the second pack adds.
		Assert.Equal(9000, Game.Pref("ChipsCount"));
		Assert.Contains("CoinText: 9000", Game.Show());
		Game.Do("key Escape", "wait 1");
		Assert.Contains("[MainMenu]", Game.Show());
	}

	[Fact]
	public void FreeChips_VideoRewardIsAddedAndShown()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.Do("tap FreeChipsBtn", "wait 0.1");
		// The reward is stored at once, while the menu text still shows 2000 until the coin
		// animation ends.
		Assert.Equal(2050, Game.Pref("ChipsCount"));
		Assert.Contains("ChipsTxt: 2000", Game.Show());
		Game.Do("wait 1.5");
		string shown = Game.Show();
		Assert.Contains("ChipsTxt: 2050", shown);
		Assert.Contains("ScoreText(Clone): + 50", shown);
	}

	[Fact]
	public void BonusChips_AddsFiveHundredThenCountsDown()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.Do("tap BonusBtn", "wait 2.5");
		string shown = Game.Show();
		Assert.Equal(2500, Game.Pref("ChipsCount"));
		Assert.Contains("ChipsTxt: 2500", shown);
		// After the tap the timer shows 20 minutes, or up to ten seconds less if the wait already
		// counted it down.
		Assert.Matches("BonusTimer: 00:(20:00|19:5[0-9])", shown);
		Assert.DoesNotContain("<BonusBtn>", shown);
	}

	[Fact]
	public void Settings_SoundMusicAndVolumeChangeThePlayers()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		// Sound only mutes the effects player; the music is switched separately by MusicBtn.
		Game.Do("tap SettingsBtn", "wait 1", "tap SoundBtn");
		Assert.True(CEffectsPlayer.Instance.Mute);
		Assert.Contains("Off: OFF", Game.Show());
		Game.Do("tap MusicBtn");
		// With both sound and music off, both player lines are empty.
		Assert.Contains("[music] \n[effects] \n", Game.Show());
		// Music comes back on, and the slider sets the volume of both players to 0.5.
		Game.Do("tap MusicBtn", "slide Volume 0.5");
		Assert.Contains("[music] MenuTune at 0.50", Game.Show());
		Assert.Equal(0.5f, CEffectsPlayer.Instance.Volume);
		Game.Do("tap CreditsBtn", "wait 1");
		Assert.Contains("[CreditPage]", Game.Show());
		Game.Do("tap Back", "wait 1", "key Escape", "wait 1");
		Assert.Contains("[MainMenu]", Game.Show());
	}

	[Fact]
	public void Credits_ScrollShareMoreGamesAndBack()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.Do("tap SettingsBtn", "wait 1", "tap CreditsBtn", "wait 1");
		float fY = GameObject.Find("Names").transform.position.y;
		// Names scrolls up during the wait, and Share opens a mail link whose subject is the
		// escaped share title.
		Game.Do("tap Share", "tap MoreGames", "wait 1");
		Assert.True(GameObject.Find("Names").transform.position.y > fY);
		Assert.True(Game.Printed("OpenURL: mailto:?subject=" + System.Uri.EscapeDataString(Common.ShareGameTitle)));
		Assert.True(Game.Printed("OpenURL: https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER&hl=en"));
		// Escape from the credits returns to Settings, as Back does.
		Game.Do("key Escape", "wait 1");
		Assert.Contains("[Settings]", Game.Show());
		Game.Do("tap CreditsBtn", "wait 1", "tap Back", "wait 1");
		Assert.Contains("[Settings]", Game.Show());
	}

	[Fact]
	public void Help_OpensInstructionsAndReturns()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.Do("tap HelpBtn", "wait 1");
		Assert.Contains("[Instruction]", Game.Show());
		// Both Back and Escape must leave the instructions.
		Game.Do("tap Back", "wait 1", "tap HelpBtn", "wait 1", "key Escape", "wait 1");
		string shown = Game.Show();
		Assert.Contains("[MainMenu]", shown);
		Assert.DoesNotContain("[Instruction]", shown);
	}

	[Fact]
	public void Leaderboard_ShowsTheScoresOfEachGameOver()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.StartFreeGame(5);
		Game.PlayToGameOver();
		int iFree = Game.Score.GetTotalScore();
		Game.Do("tap Home", "wait 1", "tap BetModeBtn", "wait 1.5", "tap PlayBtn", "wait 1");
		Game.PlayToGameOver();
		// Bet games post to the TokyoCity board, and free games to the plain one.
		string strBet = "  YOUR_LEADERBOARD_ID_TOKYO_CITY: " + Game.Score.GetTotalScore();
		Game.Do("tap LeaderBoard", "tap Home", "wait 1", "tap LeaderBoardBtn");
		// The bet score line is printed twice, once by the game-over LeaderBoard button and once
		// by the menu's LeaderBoardBtn.
		Assert.Equal(2, Player.Output.Count(line => line == strBet));
		Assert.True(Game.Printed("  YOUR_LEADERBOARD_ID: " + iFree));
	}

	[Fact]
	public void RatePrompt_ComesAfterTheStoredGameOversUntilRated()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch(delegate() {
			PlayerPrefs.SetInt("FirstTime", 1);
			// With RateCount 2 stored, the counts are cumulative: a rate dialog appears at the
			// second and the fourth game over.
			PlayerPrefs.SetInt("RateCount", 2);
		});
		Game.StartFreeGame(1);
		int[] prompts = new int[5];
		for (int i = 0; i < 5; i++)
		{
			Game.PlayToGameOver();
			prompts[i] = Player.Output.Count(line => line.StartsWith("[Dialog] " + Common.RateGameTitle));
			// The second game over is answered no, and the fourth is answered yes, which must open
			// the rate link.
			Game.Do(i == 1 ? "answer no" : "answer yes", "tap PlayAgain", "wait 1");
		}
		Assert.Equal(new[] { 0, 1, 1, 2, 2 }, prompts);
		Assert.True(Game.Printed("OpenURL: " + Common.RateGameLink));
	}

	[Fact]
	public void QuitAndLinks_BackKeyAsksAndMoreGamesOpensThePage()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		// Escape on the main menu asks before quitting; answering no keeps the game running.
		Game.Do("tap MoreGamesBtn", "key Escape", "answer no", "wait 1");
		Assert.True(Game.Printed("OpenURL: https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID&hl=en"));
		Assert.True(Game.Printed("[Dialog] Quit Application"));
		Assert.False(Player.IsQuit);
		Game.Do("key Escape", "answer yes");
		Assert.True(Player.IsQuit);
	}

	[Fact]
	public void Ads_BannerAfterLoadingAndNoneOnceRemoved()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Assert.True(Game.Printed("[Ads] banner shown"));
		UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchase();
		Game.Do("tap Shop", "wait 1", "tap RemoveAds");
		Assert.True(Game.Printed("[Ads] banner removed"));
		// The purchase stores 0 under ShouldShowAds, and then ten calls show no interstitial,
		// where the same ten calls otherwise show two.
		Assert.Equal(0, Game.Pref(Common.ShouldShowAds));
		for (int i = 0; i < 10; i++)
			CAdmobHelper.Instance.ShowInterstitialAds();
		Assert.False(Game.Printed("[Ads] interstitial shown"));
	}

	[Fact]
	public void SoundHandler_FadesInAndPlaysWhileSoundIsOn()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch(() => PlayerPrefs.SetInt("Sound", 1));
		GameObject go = new GameObject("Sound", typeof(AudioSource), typeof(SoundHandler));
		AudioSource source = go.GetComponent<AudioSource>();
		// The volume starts at 0 so the fade-in can be measured after one second.
		source.volume = 0.0f;
		SoundHandler handler = go.GetComponent<SoundHandler>();
		handler._AudMenuBGsound = AudioClip.Create("MenuSound", 1, 1, 44100, false);
		handler._AudClick = AudioClip.Create("ClickSound", 1, 1, 44100, false);
		Game.Do("wait 1");
		Assert.Same(handler, SoundHandler.Instance);
		Assert.InRange(source.volume, 0.4f, 0.5f);
		SoundHandler.Instance.PLayBackGroundSound(1);
		SoundHandler.Instance.PlayClickSound();
		Assert.True(source.isPlaying);
		Assert.Contains("ClickSound", Game.Show());
		// Once Sound is 0, starting the background sound again stops the source instead of
		// playing.
		PlayerPrefs.SetInt("Sound", 0);
		SoundHandler.Instance.PLayBackGroundSound(1);
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void EffectComponents_AnimateTheirObjects()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		ButtonBeat beat = new GameObject("Beat", typeof(ButtonBeat)).GetComponent<ButtonBeat>();
		Transform spin = new GameObject("Spin", typeof(Constantrotation)).transform;
		GlowAnimation glow = new GameObject("Glow", typeof(Image), typeof(GlowAnimation)).GetComponent<GlowAnimation>();
		ScaleAnimation pulse = new GameObject("Pulse", typeof(ScaleAnimation)).GetComponent<ScaleAnimation>();
		SplashPopUp splash = new GameObject("Splash", typeof(SplashPopUp)).GetComponent<SplashPopUp>();
		// The splash scales toward 1 from a start of 1 on each axis, so after 0.2 s it stays
		// between 0.95 and 1.
		splash._StartX = splash._StartY = splash._StartZ = 1.0f;
		ProgressBar bar = new GameObject("Bar", typeof(ProgressBar)).GetComponent<ProgressBar>();
		bar._goProgressBar = new GameObject("Fill", typeof(Renderer));
		// A progress of 0.5 must set both the bar's x scale and its texture's x scale to 0.5.
		bar._fProgressValue = 0.5f;
		GameObject goText = new GameObject("Text", typeof(RectTransform), typeof(Text), typeof(GUIItem), typeof(ScoreTextAnimation));

		GameObject goTarget = new GameObject("Target", typeof(RectTransform));
		new GameObject("Icon", typeof(RectTransform), typeof(ScaleAnimation)).transform.SetParent(goTarget.transform);
		goTarget.transform.position = new Vector3(1.0f, 2.0f, 0.0f);
		CoinAnimations coins = new GameObject("Coins", typeof(RectTransform), typeof(CoinAnimations)).GetComponent<CoinAnimations>();
		coins._Coins = new GameObject("Coin", typeof(RectTransform), typeof(BezierCurve));
		coins._Coins.GetComponent<BezierCurve>()._Speed = 2.0f;
		// Six coins fly to the target and carry a score of 30, which the target's text shows as "+
		// 30".
		coins._CoinCount = 6;
		coins._ScoreCount = 30;
		coins._Shop = goTarget;
		coins._ScoreText = goText;
		int iCallbacks = 0;
		// The counter proves the callback runs exactly once after all coins land.
		coins._AnimationCallback = delegate() { iCallbacks++; };
		Game.Do("wait 0.1");

		glow.MakeActive(true);
		pulse.doScaleAnimation();
		coins.InitCoinAnimation();
		goText.GetComponent<ScoreTextAnimation>().BeginAnimation(null);
		Game.Do("wait 0.2");
		// Mid-pulse, at 0.2 s, the scale is up near 1.2, and by 0.5 s it is back at 1.
		Assert.InRange(pulse.transform.localScale.x, 1.15f, 1.2f);
		Assert.InRange(splash.transform.localScale.x, 0.95f, 1.0f);
		Game.Do("wait 0.3");
		Assert.Equal(1.0f, pulse.transform.localScale.x, 2);
		Assert.True(beat.transform.localScale.x > 1.0f);
		Assert.NotEqual(0.0f, spin.eulerAngles.x);
		Assert.InRange(glow.GetComponent<Image>().color.a, 0.2f, 1.0f);
		Assert.Equal(new Vector3(0.5f, 1.0f, 1.0f), bar.transform.localScale);
		Assert.Equal(new Vector2(0.5f, 1.0f), bar._goProgressBar.GetComponent<Renderer>().material.mainTextureScale);
		Game.Do("wait 0.5");
		Assert.Equal(1, iCallbacks);
		// Every coin clone is destroyed once the coins land.
		Assert.Null(GameObject.Find("Coin(Clone)"));
		Assert.Equal("+ 30", goTarget.GetComponentsInChildren<Text>()[0].text);
		// Three quarters through its 2 s, the text has floated 0.75 of its unit and faded half out.
		Game.Do("wait 0.5");
		Assert.InRange(goText.transform.position.y, 0.7f, 0.8f);
		Assert.InRange(goText.GetComponent<Text>().color.a, 0.45f, 0.55f);
		Game.Do("wait 0.6");
		// At 2.1 s the text's 2 s animation has ended, and both the text and the splash are
		// destroyed.
		Assert.True(splash == null && goText == null);
	}
}
