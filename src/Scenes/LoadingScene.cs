/*
 * Builds the first scene: a shared coin prefab and score-text prefab, a UICanvasHandler holding
 * every screen prefab, the purchaser with its product lists, and the effects and music players
 * with their clips. Each screen builder lays out labels and buttons, then adds the screen's own
 * component and hands it the objects it needs. Chips, FreeChips, Bonus and Coins give several
 * screens the same chip counter, free-chip group, bonus panel and coin flights toward that
 * screen's chip icon. Coins reads sgoCoin and sgoScoreText, so both must be built before any
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The first scene: the screens, the store and the sound players.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Set once in BuildLoadingScene and shared by every CoinAnimations and every screen component
	/// given a score-text prefab.
	/// </summary>
	static GameObject sgoCoin;
	static GameObject sgoScoreText;

	static void BuildLoadingScene()
	{
		// Made before the screens, because Coins copies these two statics into each
		// CoinAnimations; built later, they would still be null there.
		sgoCoin = Player.Prefab(UI("Coin", null, 0.0f, 0.0f, typeof(Image), typeof(BezierCurve)));
		// A coin flies in 0.5 s, so the coins land within the second before BonusChips next checks its time.
		sgoCoin.GetComponent<BezierCurve>()._Speed = 2.0f;
		sgoScoreText = ScoreTextPrefab();

		UICanvasHandler canvasHandler = Make("UICanvasHandler", null, typeof(UICanvasHandler)).GetComponent<UICanvasHandler>();
		// Must match the name LoadingScreenPrefab gives its screen.
		canvasHandler._FirstScreen = "LoadingScreen";
		// Thirteen screens, each a canvas named by its Screen call; the Bonus calls below refer to
		// their host screens by these same names.
		canvasHandler._Screens = new GameObject[] {
			LoadingScreenPrefab(), MainMenuPrefab(), BetMenuPrefab(), ShopPrefab(), SettingsPrefab(), CreditPagePrefab(),
			InstructionPrefab(), GameAreaUIPrefab(), QuitPopUpPrefab(), RulePopUpPrefab(), NotEnoughChipPopUpPrefab(),
			GameOverPrefab(), BetGameOverPrefab() };

		Purchaser purchaser = Make("Purchaser", null, typeof(Purchaser)).GetComponent<Purchaser>();
		purchaser._Store = ePurchaseStore.GooglePlay;
		// Six consumable products, as many as the shop items and price labels built in ShopPrefab.
		purchaser._ProductIDsConsumable = new string[] { "com.lorvador.farkle.3000coins", "com.lorvador.farkle.7000coins", "com.lorvador.farkle.12000coins",
			"com.lorvador.farkle.16000coins", "com.lorvador.farkle.21000coins", "com.lorvador.farkle.30000coins" };
		purchaser._ProductIDsNonConsumable = new string[] { "com.lorvador.farkle.removeads" };
		// An empty array, not null: there are no subscription products.
		purchaser._ProductIDsSubscription = new string[0];

		// CEffectsPlayer.Play looks clips up by name, so a sound must be listed here to be found.
		Make("EffectsPlayer", null, typeof(AudioSource), typeof(CEffectsPlayer)).GetComponent<CEffectsPlayer>()._Clips = Clips(Common.SFX_ButtonClick,
			Common.SFX_DiceSelect, Common.SFX_PopUp, Common.SFX_Roll, Common.SFX_Shake, Common.SFX_Loading1, Common.SFX_Loading2);
		// The two tunes that CMusicPlayer.Play can find by name.
		Make("MusicPlayer", null, typeof(AudioSource), typeof(CMusicPlayer)).GetComponent<CMusicPlayer>()._Clips = Clips(Common.Music_MainMenu, Common.Music_GameTune);
	}

	static GameObject Screen(string strName)
	{
		return Player.Prefab(Canvas(strName, null));
	}

	/// <summary>
	/// The chip count, and beside it the target that the coins fly to, whose Icon pulses.
	/// </summary>
	static GameObject Chips(Transform parent, string strName, out Text chipsText)
	{
		// The count label and the icon target share the row at y 850, the label at x 250 and the
		// icon at x 120.
		chipsText = Label(strName, parent, 250.0f, 850.0f, "0");
		GameObject goTarget = UI("ChipsIcon", parent, 120.0f, 850.0f);
		UI("Icon", goTarget.transform, 0.0f, 0.0f, typeof(Image), typeof(ScaleAnimation));
		return goTarget;
	}

	/// <summary>
	/// Each call adds a new CoinAnimations with six coins flying to goTarget, the chips icon of the
	/// screen being built; callers that need more set it on the returned component, as Bonus does
	/// with _ScoreCount.
	/// </summary>
	static CoinAnimations Coins(GameObject go, GameObject goTarget)
	{
		CoinAnimations coins = go.AddComponent<CoinAnimations>();
		coins._ScoreText = sgoScoreText;
		coins._CoinCount = 6;
		coins._Coins = sgoCoin;
		coins._Shop = goTarget;
		return coins;
	}

	static GameObject FreeChips(Transform parent, GameObject goTarget)
	{
		// Returned so the screen's component gets it as _goFreeChips, with coins of its own.
		GameObject go = UI("FreeChips", parent, 0.0f, -700.0f);
		Coins(go, goTarget);
		return go;
	}

	/// <summary>
	/// The bonus panel with its button and countdown, and coins of its own.
	/// </summary>
	static void Bonus(Transform parent, string strScreen, GameObject goTarget)
	{
		GameObject go = UI("BonusChips", parent, -300.0f, 600.0f);
		GameObject goPanel = UI("BonusPanel", go.transform, 0.0f, 0.0f, typeof(Image));
		// The panel starts at scale 0, hidden until it is scaled up.
		goPanel.transform.localScale = Vector3.zero;
		// Only the bonus coins get a _ScoreCount, here 500; the other CoinAnimations keep the
		// component's default.
		Coins(go, goTarget)._ScoreCount = 500;
		// strScreen is the host screen's name, one of MainMenu, BetMenu, Shop or BetGameOver,
		// matching their Screen calls.
		BonusChips bonus = go.AddComponent<BonusChips>();
		bonus._ScreenName = strScreen;
		bonus._Button = Btn("BonusBtn", goPanel.transform, 0.0f, 0.0f);
		bonus._Timer = Label("BonusTimer", go.transform, 0.0f, -80.0f, "");
		bonus._BonusPanel = goPanel;
	}

	static GameObject LoadingScreenPrefab()
	{
		GameObject go = Screen("LoadingScreen");
		Transform logo = UI("Logo", go.transform, 0.0f, 200.0f, typeof(Image)).transform;
		go.AddComponent<LoadingScreen>()._Logo = logo;
		return go;
	}

	static GameObject MainMenuPrefab()
	{
		GameObject go = Screen("MainMenu");
		Text chipsText;
		GameObject goTarget = Chips(go.transform, "ChipsTxt", out chipsText);
		UI("Shine", go.transform, 0.0f, 400.0f, typeof(Image), typeof(Constantrotation));
		Items(go.transform, 300.0f, "NormalModeBtn", "BetModeBtn", "Shop", "SettingsBtn", "HelpBtn", "LeaderBoardBtn", "MoreGamesBtn", "FreeChipsBtn");
		// Find searches direct children only, so this relies on Items making NormalModeBtn a child
		// of go; with another name Find returns null and this line throws.
		go.transform.Find("NormalModeBtn").gameObject.AddComponent<ButtonBeat>();
		GameObject goFreeChips = FreeChips(go.transform, goTarget);
		// Given the same goTarget as the free chips, so the bonus coins fly to the same chip icon.
		Bonus(go.transform, "MainMenu", goTarget);
		MainMenu menu = go.AddComponent<MainMenu>();
		menu._goChipsTxt = chipsText.gameObject;
		menu._goFreeChips = goFreeChips;
		return go;
	}

	static GameObject BetMenuPrefab()
	{
		GameObject go = Screen("BetMenu");
		Text chipsText;
		GameObject goTarget = Chips(go.transform, "ChipsTxt", out chipsText);

		// The seven tables, 675 apart, in the order of eBetType.
		GameObject goTables = UI("Tables", go.transform, 0.0f, 200.0f);
		GameObject goPanel = UI("Panel", goTables.transform, 0.0f, 0.0f);
		string[] tables = { "WinterClub", "Downtown", "BeachHouse", "TokyoCity", "VegasCasino", "HideoutCafe", "DoubleChips" };
		Button[] pages = new Button[tables.Length];
		GlowAnimation[] glows = new GlowAnimation[tables.Length];
		for (int i = 0; i < tables.Length; i++)
		{
			// Page i sits at x = i * 675, e.g. the fourth table at 2025; glows[i] belongs to
			// pages[i].
			pages[i] = Btn(tables[i], goPanel.transform, i * 675.0f, 0.0f);
			glows[i] = Glow(pages[i].transform);
		}
		ScrollRectSnap snap = goTables.AddComponent<ScrollRectSnap>();
		snap.panel = (RectTransform)goPanel.transform;
		snap.bttn = pages;
		snap._GlowAnimations = glows;
		snap.center = (RectTransform)UI("Center", goTables.transform, 0.0f, 0.0f).transform;
		snap._goBetMenu = go;
		Btn("Next", go.transform, 400.0f, 200.0f).onClick.AddPersistentListener(snap.GoToNextButton);
		Btn("Previous", go.transform, -400.0f, 200.0f).onClick.AddPersistentListener(snap.GoToPreviousButton);

		Text betText = Label("BetChipsTxt", go.transform, 0.0f, -200.0f, "");
		// Both carry a GUIItem beside their Button, so GUIItemsManager.Init can join them to the
		// screen's button callback; BetMenu also gets them as Buttons.
		Button decrease = Btn("DecreaseBet", go.transform, -200.0f, -200.0f, typeof(GUIItem));
		Button increase = Btn("IncreaseBet", go.transform, 200.0f, -200.0f, typeof(GUIItem));
		Items(go.transform, -400.0f, "PlayBtn", "HomeBtn", "Shop", "FreeChipsBtn");
		GameObject goFreeChips = FreeChips(go.transform, goTarget);
		Bonus(go.transform, "BetMenu", goTarget);

		// Added last, so that ScrollRectSnap has started when SetScrollPage picks the page.
		BetMenu menu = go.AddComponent<BetMenu>();
		menu._goBetChipsTxt = betText.gameObject;
		menu._goChipsTxt = chipsText.gameObject;
		menu._goFreeChips = goFreeChips;
		menu._ScoreText = sgoScoreText;
		menu._ScrollSnapper = snap;
		menu._BetDecreaseButton = decrease;
		menu._BetIncreaseButton = increase;
		return go;
	}

	static GameObject ShopPrefab()
	{
		GameObject go = Screen("Shop");
		Text coinText;
		GameObject goTarget = Chips(go.transform, "CoinText", out coinText);
		ScrollRect scroll = UI("Items", go.transform, 0.0f, 100.0f, typeof(ScrollRect)).GetComponent<ScrollRect>();
		scroll.content = (RectTransform)UI("Content", scroll.transform, 0.0f, 0.0f).transform;
		GameObject[] items = new GameObject[6];
		Text[] prices = new Text[6];
		for (int i = 0; i < 6; i++)
		{
			// Three per row: i = 4 gives x = 1 * 300 - 300 = 0 and y = 1 * -400 + 200 = -200, so
			// the columns sit at -300, 0 and 300 and the rows at 200 and -200.
			items[i] = UI("Item" + (i + 1), scroll.content, (i % 3) * 300.0f - 300.0f, (i / 3) * -400.0f + 200.0f);
			Coins(items[i], goTarget);
			// Item, BuyButton_ and Price share the numbers 1 to 6; items and prices reach Shop as
			// parallel arrays.
			Btn("BuyButton_" + (i + 1), items[i].transform, 0.0f, 0.0f, typeof(GUIItem));
			prices[i] = Label("Price" + (i + 1), items[i].transform, 0.0f, -100.0f, "");
		}
		Items(go.transform, -450.0f, "RemoveAds", "Restore", "HomeBtn", "FreeChipsBtn");
		// Unlike the bet menu's, these carry a GUIItem and are handed to Shop as its own buttons.
		Button next = Btn("Next", go.transform, 450.0f, 100.0f, typeof(GUIItem));
		Button previous = Btn("Previous", go.transform, -450.0f, 100.0f, typeof(GUIItem));
		GlowAnimation glow = Glow(go.transform);
		GameObject goFreeChips = FreeChips(go.transform, goTarget);
		Bonus(go.transform, "Shop", goTarget);

		Shop shop = go.AddComponent<Shop>();
		shop._goCoinText = coinText.gameObject;
		shop._ScoreText = sgoScoreText;
		shop._goFreeChips = goFreeChips;
		shop._goScrollRect = scroll;
		shop._goGlow = glow;
		shop._NextButton = next;
		shop._PreviousButton = previous;
		shop._ShopItemObject = items;
		shop._ConsumablePurchaseAmount = prices;
		return go;
	}

	static GUIToggleButton Toggle(string strName, Transform parent, float fY)
	{
		GUIToggleButton toggle = Btn(strName, parent, 0.0f, fY, typeof(GUIToggleButton)).GetComponent<GUIToggleButton>();
		// Index 0 is ON and index 1 OFF; GUIToggleButton's state starts at 0, so hiding OFF makes
		// the display agree with it, and the first onNextButton shows OFF.
		toggle._States = new GameObject[] { Label("On", toggle.transform, 100.0f, 0.0f, "ON").gameObject, Label("Off", toggle.transform, 100.0f, 0.0f, "OFF").gameObject };
		toggle._States[1].SetActive(false);
		return toggle;
	}

	static GameObject SettingsPrefab()
	{
		GameObject go = Screen("Settings");
		Toggle("SoundBtn", go.transform, 300.0f);
		Toggle("MusicBtn", go.transform, 150.0f);
		Slider slider = UI("Volume", go.transform, 0.0f, 0.0f, typeof(Slider)).GetComponent<Slider>();
		Items(go.transform, -200.0f, "CreditsBtn", "BackButton");
		Settings settings = go.AddComponent<Settings>();
		settings._VolumeController = slider;
		settings._GlowAnimation = Glow(go.transform);
		return go;
	}

	static GameObject CreditPagePrefab()
	{
		GameObject go = Screen("CreditPage");
		ScrollRect scroll = UI("Credits", go.transform, 0.0f, 200.0f, typeof(ScrollRect)).GetComponent<ScrollRect>();
		scroll.content = (RectTransform)UI("Content", scroll.transform, 0.0f, 0.0f).transform;
		Label("Names", scroll.content, 0.0f, 0.0f, "CREDITS");
		Items(go.transform, -400.0f, "Share", "MoreGames", "Back");
		CreditScreen credits = go.AddComponent<CreditScreen>();
		credits._ScrollRect = scroll;
		credits._Velocity = new Vector2(0.0f, 50.0f);
		credits._GlowAnimation = Glow(go.transform);
		return go;
	}

	static GameObject InstructionPrefab()
	{
		GameObject go = Screen("Instruction");
		Label("Rules", go.transform, 0.0f, 300.0f, "Roll the dice, keep the ones that score, and bank 300 or more in each of ten turns.");
		Items(go.transform, -700.0f, "Back");
		go.AddComponent<Instruction>();
		return go;
	}

	static GameObject GameAreaUIPrefab()
	{
		GameObject go = Screen("GameAreaUI");
		Btn("MenuBtn", go.transform, -400.0f, 880.0f, typeof(GUIItem));
		Btn("CollectBtn", go.transform, 0.0f, -850.0f, typeof(GUIItem));
		go.AddComponent<GameAreaUI>();
		return go;
	}

	/// <summary>
	/// A popup whose panel starts at scale 0 and tweens open.
	/// </summary>
	static GameObject Panel(GameObject go)
	{
		GameObject goPanel = UI("Panel", go.transform, 0.0f, 0.0f, typeof(Image));
		// Returned so the caller can hand it to the popup's component as _goPanel.
		goPanel.transform.localScale = Vector3.zero;
		return goPanel;
	}

	static GameObject QuitPopUpPrefab()
	{
		GameObject go = Screen("QuitPopUp");
		GameObject goPanel = Panel(go);
		Text info = Label("Info", goPanel.transform, 0.0f, 100.0f, "");
		Btn("Yes", goPanel.transform, -150.0f, -100.0f, typeof(GUIItem));
		Btn("No", goPanel.transform, 150.0f, -100.0f, typeof(GUIItem));
		QuitPopUp popUp = go.AddComponent<QuitPopUp>();
		popUp._goInfo = info.gameObject;
		popUp._goPanel = goPanel;
		return go;
	}

	static GameObject RulePopUpPrefab()
	{
		GameObject go = Screen("RulePopUp");
		Label("Rules", go.transform, 0.0f, 0.0f, "1: 100, 5: 50, three of a kind: 100 times the face (1s: 1000), four twice that, five three times, six four times; 1 to 6: 1500; three pairs: 750.");
		go.AddComponent<RulePopUp>();
		return go;
	}

	static GameObject NotEnoughChipPopUpPrefab()
	{
		GameObject go = Screen("NotEnoughChipPopUp");
		GameObject goPanel = Panel(go);
		Label("Info", goPanel.transform, 0.0f, 0.0f, "NOT ENOUGH CHIPS");
		go.AddComponent<NotEnoughChipPopUp>()._goPanel = goPanel;
		return go;
	}

	static GameObject GameOverPrefab()
	{
		GameObject go = Screen("GameOver");
		Text score = Label("Score", go.transform, 0.0f, 300.0f, "");
		Text highScore = Label("HighScore", go.transform, 0.0f, 150.0f, "");
		Items(go.transform, -200.0f, "PlayAgain", "Home", "Share");
		GameOver gameOver = go.AddComponent<GameOver>();
		gameOver._goScore = score;
		gameOver._goHighScore = highScore;
		gameOver._goGlow = Glow(go.transform);
		return go;
	}

	static GameObject BetGameOverPrefab()
	{
		GameObject go = Screen("BetGameOver");
		Text chipsText;
		GameObject goTarget = Chips(go.transform, "ChipsTxt", out chipsText);
		Text score = Label("Score", go.transform, 0.0f, 400.0f, "");
		// Won and Loss share one spot; BetGameOver is given both, each with a glow of its own.
		GameObject goWon = Label("Won", go.transform, 0.0f, 250.0f, "YOU WON").gameObject;
		GameObject goLoss = Label("Loss", go.transform, 0.0f, 250.0f, "YOU LOST").gameObject;
		Text youWon = Label("YouWon", go.transform, 0.0f, 150.0f, "");
		Btn("PlayAgain", go.transform, -150.0f, -100.0f, typeof(GUIItem));
		Btn("Share", go.transform, 150.0f, -100.0f, typeof(GUIItem));
		Items(go.transform, -250.0f, "Home", "Shop", "FreeChipsBtn", "LeaderBoard");
		GameObject goFreeChips = FreeChips(go.transform, goTarget);
		Bonus(go.transform, "BetGameOver", goTarget);

		BetGameOver gameOver = go.AddComponent<BetGameOver>();
		gameOver._goScore = score;
		gameOver._goYouWon = youWon.gameObject;
		gameOver._goChipsTxt = chipsText.gameObject;
		gameOver._goWon = goWon;
		gameOver._goLoss = goLoss;
		// Relies on the two Btn calls above making Share and PlayAgain direct children of go; a
		// missing child makes Find return null and this line throw.
		gameOver._goShare = go.transform.Find("Share").gameObject;
		gameOver._ScoreText = sgoScoreText;
		gameOver._goReplay = go.transform.Find("PlayAgain").gameObject;
		gameOver._goFreeChips = goFreeChips;
		gameOver._goLossGlow = Glow(goLoss.transform, "LossGlow");
		gameOver._goWonGlow = Glow(goWon.transform, "WonGlow");
		return go;
	}
}
