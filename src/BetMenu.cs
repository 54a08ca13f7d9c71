/*
 * Drives the bet selection screen. A snapping scroll list picks a table, and UpdateBetAmount turns
 * its page index into the shared GameVariable target, prize, entry and multiplier. The increase
 * and decrease buttons step a custom bet through eight fixed amounts, which only the double-chips
 * table uses. The chip balance is stored in PlayerPrefs under ChipsCount; Play compares it to the
 * entry fee, then either starts gameplay or opens a not-enough-chips popup, and a rewarded video
 * adds chips to it. Leaving sets NextScreen and asks the canvas handler to close this screen;
 * OnScreenClosed then destroys it and loads that screen.
 */
using UnityEngine.UI;
using UnityEngine;

public class BetMenu : GUIItemsManager {

	public GameObject _goBetChipsTxt;

	public GameObject _goChipsTxt;

	public GameObject _goFreeChips;
	public GameObject _ScoreText;
    public ScrollRectSnap _ScrollSnapper;
    public Button _BetDecreaseButton;
    public Button _BetIncreaseButton;
    /// <summary>
    /// Step of the custom bet, kept between 1 and 8 by SetCustomBetAmount; miCustomBetAmount is the
    /// chip value that step maps to.
    /// </summary>
    int miCustomBetIndex = 0;
    int miCustomBetAmount = 0;

    /// <summary>
    /// Name of the screen that OnScreenClosed loads; every path that closes this screen sets it
    /// first.
    /// </summary>
    string NextScreen;
    /// <summary>
    /// Cleared when leaving for the main menu or starting a game, so any later button press on this
    /// screen is ignored while it closes.
    /// </summary>
    bool ButtonAction = true;

    // Start is called before the first frame update
    void Start(){
		Init();
        // Starts at the lowest step, 100 chips; SetCustomBetAmount then writes the label and
        // disables the decrease button.
        miCustomBetIndex = 1;
        miCustomBetAmount = 100;

        SetCustomBetAmount();
		SetChips();
        SetScrollPage();
	}

	/// <summary>
	/// Ignores presses while the screen animates or after an exit has started, then dispatches on
	/// the pressed item's GameObject name.
	/// </summary>
	public override void OnButtonCallBack (GUIItem item){
		if(mbIsAnimating)
			return;

        if (!ButtonAction)
            return;

        switch (item.name){
			case "HomeBtn":
                    ButtonAction = false;
                    CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick);
					NextScreen = "MainMenu";
                    UICanvasHandler.Instance.CloseScreen(gameObject.name, OnScreenClosed);
					break;

			case "PlayBtn":
                    CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick);
                    // The entry fee depends on the chosen table, so the GameVariable values must
                    // be set from the current page before the balance check below.
                    UpdateBetAmount(_ScrollSnapper.getCurrentIndex());

                    if (PlayerPrefs.GetInt("ChipsCount") >= GameVariable.Game_Entry)
                    {
                        ButtonAction = false;
                        LoadGame();
                    }
                    else
                    {
                        CEffectsPlayer.Instance.Play(Common.SFX_PopUp);
                        UICanvasHandler.Instance.LoadScreen("NotEnoughChipPopUp");
                    }
                    break;

			case "Shop":
					CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick);
                    PlayerPrefs.SetInt("PrevScreen", 2);
                    PlayerPrefs.Save();
                    NextScreen = "Shop";
                    UICanvasHandler.Instance.CloseScreen(gameObject.name, OnScreenClosed);
					break;

			case "FreeChipsBtn":
					CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick);
                    // VideoReward is passed as the reward callback and receives the granted
                    // amount.
                    CAdmobHelper.Instance.ShowRewardedAd(VideoReward);
					break;

            case "IncreaseBet":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
                // Stepping past 8 or below 1 is clamped back inside SetCustomBetAmount; for
                // example, pressing increase at 30000 leaves the bet at 30000.
                miCustomBetIndex++;
                SetCustomBetAmount();
                break;

            case "DecreaseBet":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
                miCustomBetIndex--;
                SetCustomBetAmount();
                break;

        }
	}

    void LoadGame()
    {
        // Gameplay is started on the GameHandler object before this screen closes and GameAreaUI
        // is loaded.
        GameObject.Find("GameHandler").GetComponent<GameHandler>().LoadGameplay();
        NextScreen = "GameAreaUI";
        UICanvasHandler.Instance.CloseScreen(gameObject.name, OnScreenClosed);
    }

    /// <summary>
    /// Credits the reward to the saved balance at once, but the chip label is refreshed only when
    /// the coin animation reports completion through AnimationCompleteCallBack.
    /// </summary>
    void VideoReward (int amount){
		PlayerPrefs.SetInt("ChipsCount", PlayerPrefs.GetInt("ChipsCount") + amount);
		PlayerPrefs.Save();
        _goFreeChips.GetComponent<CoinAnimations>()._AnimationCallback = AnimationCompleteCallBack;
        _goFreeChips.GetComponent<CoinAnimations>()._ScoreCount = amount;
        _goFreeChips.GetComponent<CoinAnimations>().InitCoinAnimation();
    }

    void AnimationCompleteCallBack()
    {
        SetChips();
    }

    /// <summary>
    /// Passed to the canvas handler as the close callback; destroys this screen before loading
    /// NextScreen.
    /// </summary>
    void OnScreenClosed (){
        UICanvasHandler.Instance.DestroyScreen(gameObject);
		UICanvasHandler.Instance.LoadScreen(NextScreen);
	}

	public void SetChips(){
		// Shows the saved balance; a missing ChipsCount key reads as 0.
		_goChipsTxt.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("ChipsCount");
	}

    void SetCustomBetAmount()
    {
        // Clamps first so the switch below always matches a case.
        if(miCustomBetIndex > 8)
            miCustomBetIndex = 8;
        if (miCustomBetIndex < 1)
            miCustomBetIndex = 1;


        // Decrease is disabled at step 1 and re-enabled at 2, and increase is disabled at 8 and
        // re-enabled at 7; because the index moves one step at a time, leaving either end always
        // passes the step that re-enables its button.
        switch (miCustomBetIndex)
        {
            case 1:
                miCustomBetAmount = 100;
                _BetDecreaseButton.interactable = false;
                break;

            case 2:
                miCustomBetAmount = 500;
                _BetDecreaseButton.interactable = true;
                break;

            case 3:
                miCustomBetAmount = 1000;
                break;

            case 4:
                miCustomBetAmount = 2000;
                break;

            case 5:
                miCustomBetAmount = 4000;
                break;

            case 6: 
                miCustomBetAmount = 8000;
                break;

            case 7:
                miCustomBetAmount = 15000;
                _BetIncreaseButton.interactable = true;
                break;

            case 8:
                miCustomBetAmount = 30000;
                _BetIncreaseButton.interactable = false;
                break;

        }

        _goBetChipsTxt.GetComponent<Text>().text = "" + miCustomBetAmount;
    }

    /// <summary>
    /// Casts a scroll page index to a table and writes its target score, prize, entry fee and
    /// multiplier into the shared GameVariable fields; an index outside eBetType matches no case
    /// and leaves the previous values in place.
    /// </summary>
    public void UpdateBetAmount(int pIndex)
    {
        GameVariable.BetType = (eBetType)pIndex;
        Debug.Log(GameVariable.BetType);
        switch (GameVariable.BetType)
        {
            case eBetType.BET_WINTER_CLUB:
                //********** Code for BET_WINTER_CLUB **********
                GameVariable.Target_Score = 5000;
                GameVariable.Game_Prize = 750;
                GameVariable.Game_Entry = 500;
                GameVariable.Prize_Multiplier = 1;
                //********** Code for BET_WINTER_CLUB **********
                break;

            case eBetType.BET_DOWNTOWN:

                //********** Code for BET_DOWNTOWN **********
                GameVariable.Target_Score = 6000;
                GameVariable.Game_Prize = 2000;
                GameVariable.Game_Entry = 1000;
                GameVariable.Prize_Multiplier = 1;
                //********** Code for BET_DOWNTOWN **********
                break;

            case eBetType.BET_BEACH_HOUSE:

                //********** Code for BET_BEACH_HOUSE **********
                GameVariable.Target_Score = 7000;
                GameVariable.Game_Prize = 6000;
                GameVariable.Game_Entry = 1500;
                GameVariable.Prize_Multiplier = 1;
                //********** Code for BET_BEACH_HOUSE **********
                break;

            case eBetType.BET_TOKYO_CITY:

                //********** Code for BET_TOKYO_CITY **********
                GameVariable.Target_Score = 8000;
                GameVariable.Game_Prize = 12000;
                GameVariable.Game_Entry = 2000;
                GameVariable.Prize_Multiplier = 1;
                //********** Code for BET_TOKYO_CITY **********
                break;

            case eBetType.BET_VEGAS_CASINO:

                //********** Code for BET_VEGAS_CASINO **********
                GameVariable.Target_Score = 9000;
                GameVariable.Game_Prize = 25000;
                GameVariable.Game_Entry = 2500;
                GameVariable.Prize_Multiplier = 1;
                //********** Code for BET_VEGAS_CASINO **********
                break;

            case eBetType.BET_HIDEOUT_CAFE:

                //********** Code for BET_HIDEOUT_CAFE **********
                GameVariable.Target_Score = 10000;
                GameVariable.Game_Prize = 60000;
                GameVariable.Game_Entry = 3000;
                GameVariable.Prize_Multiplier = 1;
                //********** Code for BET_HIDEOUT_CAFE **********
                break;

            case eBetType.BET_DOUBLE_CHIPS:

                //********** Code for BET_DOUBLE_CHIPS **********
                GameVariable.Target_Score = 8000;
                // The entry is the custom bet and the prize doubles it; for example, a custom bet
                // of 2000 gives Game_Entry 2000 and Game_Prize 4000.
                GameVariable.Prize_Multiplier = 2;
                GameVariable.Game_Entry = miCustomBetAmount;
                GameVariable.Game_Prize = miCustomBetAmount * (int)GameVariable.Prize_Multiplier;
                //********** Code for BET_DOUBLE_CHIPS **********
                break;
        }
    }

    /// <summary>
    /// Opens the scroll on the highest-entry fixed table the saved balance can pay for, using the
    /// same thresholds as the entry fees in UpdateBetAmount; for example, 2700 chips selects
    /// BET_VEGAS_CASINO, whose entry is 2500. Balances of 4000 or more, and balances below 500,
    /// open on BET_DOUBLE_CHIPS.
    /// </summary>
    void SetScrollPage()
    {
        int lChipsCount = PlayerPrefs.GetInt("ChipsCount");

        if (lChipsCount >= 4000)
        {
            _ScrollSnapper.SetPageIndex((int)eBetType.BET_DOUBLE_CHIPS);
        }
        else if(lChipsCount >= 3000)
        {
            _ScrollSnapper.SetPageIndex((int)eBetType.BET_HIDEOUT_CAFE);
        }
        else if (lChipsCount >= 2500)
        {
            _ScrollSnapper.SetPageIndex((int)eBetType.BET_VEGAS_CASINO);
        }
        else if (lChipsCount >= 2000)
        {
            _ScrollSnapper.SetPageIndex((int)eBetType.BET_TOKYO_CITY);
        }
        else if (lChipsCount >= 1500)
        {
            _ScrollSnapper.SetPageIndex((int)eBetType.BET_BEACH_HOUSE);
        }
        else if (lChipsCount >= 1000)
        {
            _ScrollSnapper.SetPageIndex((int)eBetType.BET_DOWNTOWN);
        }
        else if (lChipsCount >= 500)
        {
            _ScrollSnapper.SetPageIndex((int)eBetType.BET_WINTER_CLUB);
        }
        else
        {
            _ScrollSnapper.SetPageIndex((int)eBetType.BET_DOUBLE_CHIPS);
        }
    }

    /// <summary>
    /// Same exit to MainMenu as HomeBtn, but guarded only by mbIsAnimating.
    /// </summary>
    public override void OnBackButton(){
		if(mbIsAnimating)
			return;
        CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick);
        NextScreen = "MainMenu";
        UICanvasHandler.Instance.CloseScreen(gameObject.name, OnScreenClosed);
    }
}
