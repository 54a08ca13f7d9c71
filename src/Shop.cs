/*
 * Chip shop screen. On start it fills six price labels with the purchaser's local prices. Button
 * clicks start coin-pack or ad-removal purchases, show a rewarded video for free chips, page a
 * two-page scroll view, or leave for the main or bet menu depending on the stored PrevScreen
 * value. The ChipsCount preference holds the chip balance: purchase and reward callbacks add to
 * it, save it and start a coin animation, and the label is refreshed when that animation reports
 * completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : GUIItemsManager,IPurchaser {

	public GameObject _goCoinText;
	public GameObject _ScoreText;
	public GameObject _goFreeChips;

	public ScrollRect _goScrollRect;

	public GlowAnimation _goGlow;

	public Button _NextButton;
	public Button _PreviousButton;

	/// <summary>
	/// Indexed 0 to 5 in the same pack order as PurchaseSuccessful; each entry needs a
	/// CoinAnimations component.
	/// </summary>
	public GameObject[] _ShopItemObject;

	string NextScreen;

	/// <summary>
	/// Set by OnBuy before a purchase and overwritten by PurchaseSuccessful from the product ID;
	/// OnBuySucceed reads whichever value was stored last.
	/// </summary>
	int miCoinsToBeAdded;

    /// <summary>
    /// Needs at least six entries: index i shows the price of the i-th pack, from 3000 up to 30000
    /// coins.
    /// </summary>
    public Text[] _ConsumablePurchaseAmount;
    // Use this for initialization
    void Start () {
		Init ();
		// The scroll starts on the first page, so only Next is usable.
		_PreviousButton.interactable = false;
		_goGlow.MakeActive (true);
		SetCoinText ();
        for (int i = 0; i < 6; i++)
        {
            string price = "---";

            switch (i)
            {
                case 0:
                    price = Purchaser.Instance.GetLocalPriceForProduct("com.lorvador.farkle.3000coins");
                    break;
                case 1:
                    price = Purchaser.Instance.GetLocalPriceForProduct("com.lorvador.farkle.7000coins");
                    break;
                case 2:
                    price = Purchaser.Instance.GetLocalPriceForProduct("com.lorvador.farkle.12000coins");
                    break;
                case 3:
                    price = Purchaser.Instance.GetLocalPriceForProduct("com.lorvador.farkle.16000coins");
                    break;
                case 4:
                    price = Purchaser.Instance.GetLocalPriceForProduct("com.lorvador.farkle.21000coins");
                    break;
                case 5:
                    price = Purchaser.Instance.GetLocalPriceForProduct("com.lorvador.farkle.30000coins");
                    break;
            }

            _ConsumablePurchaseAmount[i].text = price;
        }
        
	}

	public override void OnButtonCallBack(GUIItem item)
	{
		if (mbIsAnimating) {
			return;
		}

        string Button_Name = item.name;

        Debug.Log("===Button Clicked Name == " + Button_Name);

        switch (Button_Name)
        {
            case "BuyButton_1":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    // OnBuy maps button numbers 1 to 6 to packs; for example, BuyButton_3 buys
                    // 12000 coins.
                    OnBuy(1);

                    break;
                }

            case "BuyButton_2":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    OnBuy(2);

                    break;
                }

            case "BuyButton_3":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    OnBuy(3);
                    break;
                }

            case "BuyButton_4":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    OnBuy(4);

                    break;
                }
            case "BuyButton_5":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    OnBuy(5);
                    break;
                }
            case "BuyButton_6":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    OnBuy(6);
                    break;
                }
            case "RemoveAds":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    Purchaser.Instance.BuyNonConsumable("com.lorvador.farkle.removeads", this);
                    break;
                }
            case "Restore":
                {
                    break;
                }
            case "HomeBtn":
                {
                    // Any PrevScreen value other than 1 or 2 leaves this click with no sound and
                    // no navigation.
                    if (PlayerPrefs.GetInt("PrevScreen") == 1)
                    {
                        CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                        NextScreen = "MainMenu";
                        UICanvasHandler.Instance.CloseScreen(transform.gameObject.name, OnScreenClosed, true);
                    }
                    else if (PlayerPrefs.GetInt("PrevScreen") == 2)
                    {
                        CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                        NextScreen = "BetMenu";
                        UICanvasHandler.Instance.CloseScreen(transform.gameObject.name, OnScreenClosed, true);
                    }

                    break;
                }
            case "FreeChipsBtn":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    // The reward amount comes from the ad helper's callback argument, not from
                    // this screen.
                    CAdmobHelper.Instance.ShowRewardedAd(VideoReward);
                    break;
                }
            case "Previous":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    // The scroll is treated as two pages, with normalized position 0 at the left
                    // end and 1 at the right. The buttons are swapped so only the direction back
                    // stays enabled.
                    _goScrollRect.horizontalNormalizedPosition = 0;
                    _PreviousButton.interactable = false;
                    _NextButton.interactable = true;
                    break;
                }
            case "Next":
                {
                    CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick, 1.0f);
                    _goScrollRect.horizontalNormalizedPosition = 1;
                    _NextButton.interactable = false;
                    _PreviousButton.interactable = true;
                    break;
                }
        }
	}

	void VideoReward(int amount)
	{
		PlayerPrefs.SetInt ("ChipsCount", PlayerPrefs.GetInt ("ChipsCount") + amount);
		PlayerPrefs.Save ();

		// The balance is saved before the animation starts. The callback is set before
		// InitCoinAnimation so the label refreshes when the animation ends.
		_goFreeChips.GetComponent<CoinAnimations> ()._AnimationCallback = AnimationCompleteCallBack;
		_goFreeChips.GetComponent<CoinAnimations> ()._ScoreCount = amount;
		_goFreeChips.GetComponent<CoinAnimations> ().InitCoinAnimation ();
	}

	void AnimationCompleteCallBack()
	{
		SetCoinText ();
	}

	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen (this.gameObject);
		UICanvasHandler.Instance.LoadScreen (NextScreen, null, true);
	}

	/// <summary>
	/// Records the expected coin count, then starts the purchase with this screen as the listener;
	/// values outside 1 to 6 do nothing.
	/// </summary>
	void OnBuy(int iCh)
	{
		switch (iCh) 
		{
		case 1:
			miCoinsToBeAdded = 3000;
			Purchaser.Instance.BuyConsumable("com.lorvador.farkle.3000coins", this);
			break;
		case 2:
			miCoinsToBeAdded = 7000;
			Purchaser.Instance.BuyConsumable("com.lorvador.farkle.7000coins", this);
			break;
		case 3:
			miCoinsToBeAdded = 12000;
			Purchaser.Instance.BuyConsumable("com.lorvador.farkle.12000coins", this);
			break;
		case 4:
			miCoinsToBeAdded = 16000;
			Purchaser.Instance.BuyConsumable("com.lorvador.farkle.16000coins", this);
			break;
		case 5:
			miCoinsToBeAdded = 21000;
			Purchaser.Instance.BuyConsumable("com.lorvador.farkle.21000coins", this);
			break;
		case 6:
			miCoinsToBeAdded = 30000;
			Purchaser.Instance.BuyConsumable("com.lorvador.farkle.30000coins", this);
			break;
		}

	}

	/// <summary>
	/// Spawns a floating "+N" label one unit below the coin text, parented to it and moving up one
	/// unit, then credits miCoinsToBeAdded. For example, after OnBuy(2) it shows +7000 and adds
	/// 7000 to ChipsCount.
	/// </summary>
	public void OnBuySucceed()
	{
		GameObject Score = Instantiate (_ScoreText);
		Score.transform.SetParent (_goCoinText.transform);
		Score.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		Score.transform.position = new Vector3 (_goCoinText.transform.position.x, _goCoinText.transform.position.y - 1.0f, _goCoinText.transform.position.z);

		Text ScoreText = Score.GetComponent<Text>();
		if (ScoreText != null) {
			ScoreText.text = "+" + miCoinsToBeAdded;
		}

		ScoreTextAnimation Anim = Score.GetComponent<ScoreTextAnimation> ();
		if (Anim != null) {
			Anim._MoveByAmount = new Vector3 (0.0f, 1.0f, 0.0f);
			Anim.BeginAnimation (null);
		}

		PlayerPrefs.SetInt ("ChipsCount", PlayerPrefs.GetInt ("ChipsCount") + miCoinsToBeAdded);
		PlayerPrefs.Save ();
		SetCoinText ();
	}

	public void SetCoinText()
	{
		// PlayerPrefs returns 0 for a missing key, so a new player sees 0.
		_goCoinText.GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt ("ChipsCount");
	}

	public override void OnBackButton ()
	{
		if (mbIsAnimating) {
			return;
		}

		CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick,1.0f);

		if (PlayerPrefs.GetInt ("PrevScreen") == 1) {
			NextScreen = "MainMenu";
			UICanvasHandler.Instance.CloseScreen (transform.gameObject.name, OnScreenClosed, true);
		}else if(PlayerPrefs.GetInt ("PrevScreen") == 2) {
			NextScreen = "BetMenu";
			UICanvasHandler.Instance.CloseScreen (transform.gameObject.name, OnScreenClosed, true);
		}
	}

	public void PurchaseSuccessful(string productID, ePurchaseItemType itemType)
	{
		Debug.Log ("PRODUCT ID: " + productID);

		// Unmatched IDs keep index 0 and whatever coin count was last stored.
		int Index = 0;
		switch (productID) {
		case "com.lorvador.farkle.3000coins":
			Index = 0;
			miCoinsToBeAdded = 3000;
			break;
		case "com.lorvador.farkle.7000coins":
			Index = 1;
			miCoinsToBeAdded = 7000;
			break;
		case "com.lorvador.farkle.12000coins":
			Index = 2;
			miCoinsToBeAdded = 12000;
			break;
		case "com.lorvador.farkle.16000coins":
			Index = 3;
			miCoinsToBeAdded = 16000;
			break;
		case "com.lorvador.farkle.21000coins":
			Index = 4;
			miCoinsToBeAdded = 21000;
			break;
		case "com.lorvador.farkle.30000coins":
			Index = 5;
			miCoinsToBeAdded = 30000;
			break;
		}

		CAdmobHelper.Instance.RemoveAds (true);
		// The ad-removal product stops here, before any chips are credited or animated.
		if (productID == "com.lorvador.farkle.removeads") {
			return;
		}
		PlayerPrefs.SetInt ("ChipsCount", PlayerPrefs.GetInt ("ChipsCount") + miCoinsToBeAdded);
		PlayerPrefs.Save ();

		// Index selects the shop item for the pack, so the animation plays on the item that was
		// bought; for example, the 16000 pack animates element 3.
		_ShopItemObject [Index].GetComponent<CoinAnimations> ()._AnimationCallback = AnimationCompleteCallBack;
		_ShopItemObject [Index].GetComponent<CoinAnimations> ()._ScoreCount = miCoinsToBeAdded;
		_ShopItemObject [Index].GetComponent<CoinAnimations> ().InitCoinAnimation ();
	}

	public void PurchaseFailed(string productID, string data)
	{
		// Failure is only logged; the balance and miCoinsToBeAdded stay unchanged.
		Debug.Log ("Purchase failed Id: " + productID);
	}

	public void RestoreSuccessful(string data)
	{
	}

	public void RestoreFailed(string data)
	{
	}
}
