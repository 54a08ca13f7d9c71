using UnityEngine;
using System;
using UnityEngine.UI;

public class BonusChips : MonoBehaviour {

	public string _ScreenName;
	public Button _Button;
	public Text _Timer;
	public GameObject _BonusPanel;
	public string _StorageName="BonusTimer";
	private long miDelayTime=20*60;//20 MINUTES

	private float mfTimer;
	
	void Start () {
	
		// A missing key reads as 0, so on first run the bonus counts as unavailable.
		Common.IsBonusChipAvailable = (PlayerPrefs.GetInt ("IsBonusAvailable") == 1) ? true : false;

		// When ready, pop the panel in over 0.2 s; otherwise hide it at once with a zero-length
		// tween.
		if (Common.IsBonusChipAvailable) {
			iTween.ScaleTo(_BonusPanel,iTween.Hash("x",1.0f,
			                                        "y",1.0f,
			                                        "z",1.0f,
			                                        "time",0.2f,
			                                        "easetype",iTween.EaseType.easeOutElastic));
			
			_Timer.text=string.Empty;
			
		} else {
			iTween.ScaleTo(_BonusPanel,iTween.Hash("x",0f,
			                                        "y",0f,
			                                        "z",0f,
			                                        "time",0.0f,
			                                        "easetype",iTween.EaseType.easeInOutSine));
		}

		// CoinAnimations must sit on this same GameObject; its completion callback is what credits
		// the chips.
		_Button.onClick.AddListener (DidClick);
		//Assign a callback so the coins count would be updated once the coin animations are completed
		//the callback is received by the coinAnimations script
		GetComponent<CoinAnimations> ()._AnimationCallback = AnimationCompleteCallBack;
	}

	/// <summary>
	/// funtion called When the buttons gets clicked
	/// </summary>
	void DidClick(){

		if (Common.IsBonusChipAvailable) {
			CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick,1.0f);
			//update isBonusAvailable
			Common.IsBonusChipAvailable=false;
			// Cleared and saved before the coins fly, so further taps during the animation award
			// nothing.
			PlayerPrefs.SetInt("IsBonusAvailable",(Common.IsBonusChipAvailable==true) ? 1 : 0);
			PlayerPrefs.Save();

			iTween.ScaleTo(_BonusPanel,iTween.Hash("x",0f,
			                                        "y",0f,
			                                        "z",0f,
			                                        "time",0.2f,
			                                        "easetype",iTween.EaseType.easeInOutSine));
			//Start Coin Animations
			GetComponent<CoinAnimations>().InitCoinAnimation();

		}


	}



	/// <summary>
	/// Updates the bonus time if the player has not received the coins yet
	/// </summary>
	void UpdateBonusTime(){
	    // The stored value is a DateTime.ToBinary string written when the last award landed; with
	    // none, 0 (long past) makes the bonus available.
	    DateTime TimeNow=DateTime.Now;

		long TimeTemp = Convert.ToInt64 (PlayerPrefs.GetString (_StorageName, "0"));

		DateTime OldTime = DateTime.FromBinary (TimeTemp);

		TimeSpan _TimeSpan = TimeNow.Subtract (OldTime);


		long _TimePlayed=(long)_TimeSpan.TotalSeconds;


		// The cooldown is 1200 s; e.g. 1075 s elapsed leaves 125 s.
		long _RemainingTme = miDelayTime - _TimePlayed;
		
		//set the new old time and set isBonuschipavaiable as true
		if (_RemainingTme <= 0) {
			//set the new bintry time
			Common.IsBonusChipAvailable = true;
			
			PlayerPrefs.SetInt("IsBonusAvailable",(Common.IsBonusChipAvailable==true) ? 1 : 0);
			PlayerPrefs.Save();

			iTween.ScaleTo(_BonusPanel,iTween.Hash("x",1.0f,
			                                        "y",1.0f,
			                                        "z",1.0f,
			                                        "time",0.2f,
			                                        "easetype",iTween.EaseType.easeOutElastic));

			_Timer.text=string.Empty;
			
		} else {

		// For example, 125 s shows as 00:02:05.
		int _Seconds = (int)(_RemainingTme % 60);
		int _Minutes = (int)_RemainingTme/60;
		int _Hours = _Minutes/60;
				
		string _Time=_Seconds.ToString("D2");
		string _OnlyMinutes=_Minutes.ToString("D2");
		string _OnlyHours=_Hours.ToString("D2");

		_Timer.text = string.Empty+_OnlyHours + ":" +_OnlyMinutes + ":" +_Time;
		}
	}


	/// <summary>
	/// CallBack Received when all the coins animations finishes
	/// </summary>
	void AnimationCompleteCallBack(){

		// The cooldown starts when the coins land, not at the tap; each award adds 500 chips.
		PlayerPrefs.SetString(_StorageName,DateTime.Now.ToBinary().ToString());
		PlayerPrefs.SetInt ("ChipsCount",PlayerPrefs.GetInt ("ChipsCount") + 500);
		PlayerPrefs.Save ();
		
		// Refresh the chip display of the hosting screen; an unrecognised _ScreenName refreshes
		// nothing.
		switch (_ScreenName) {

		case "MainMenu":
			_BonusPanel.GetComponentInParent<MainMenu>().SetChips();
			break;
			
		case "BetMenu":
			_BonusPanel.GetComponentInParent<BetMenu>().SetChips();
			break;
			
		case "BetGameOver":
			_BonusPanel.GetComponentInParent<BetGameOver>().SetChips();
			break;
			
		case "Shop":
			//update value in the shop
			_BonusPanel.GetComponentInParent<Shop>().SetCoinText();
			break;
			
		}



	}


	void Update () {
	
		if (!Common.IsBonusChipAvailable) {
			
			mfTimer+=Time.deltaTime;
			
			// Recheck about once a second; resetting to zero drops the overshoot past 1 s.
			if(mfTimer >= 1.0f){
				mfTimer=0.0f;
				UpdateBonusTime();
			}
			
		}


	}




}
