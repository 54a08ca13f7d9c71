/*
 * Holds shared static names for audio clips and stored settings, store and share texts, global
 * flags and the one-time app setup. DoFirstTimeInitialization sets a 30 fps target and keeps the
 * screen awake on every call. It seeds the default PlayerPrefs values only while the "FirstTime"
 * key is absent, so later launches keep the player's saved chips, score and settings.
 */
using UnityEngine;

public class Common
{
	//music
    public static string Music_MainMenu = "MenuTune";
    public static string Music_GameTune = "GameTune";
	
	//SFX
    public static string SFX_ButtonClick = "Click";
    public static string SFX_DiceSelect = "DiceSelect";
	public static string SFX_PopUp = "PopUp";
    public static string SFX_Roll = "Roll";
    public static string SFX_Shake = "Shake";
    public static string SFX_Loading1 = "Upper01";
    public static string SFX_Loading2 = "Rise05";
	
	/// <summary>
	/// These flags are plain mutable statics: any script can change them at run time, and they
	/// return to these values on each launch.
	/// </summary>
	public static bool AdsEnabled = true;
	
	public static string ShouldShowAds = "ShouldShowAds";
	public static string AchievementData_IOS = "AchievementData_IOS";
	public static string AchievementData_Android = "AchievementData_Android";
	public static string AchievementData = "AchievementData";
	public static string RateGameCompleted = "RateGameCompleted";
	public static string MaxRateWaitCount = "MaxRateWaitCount";
	
	public static string RateWaitCount = "RateWaitCount";
	public static string RateGameTitle = "Rate Glass Farkle";
	public static string RateGameMessage = "If you enjoy playing this game , would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support!";
	public static string RateGameLink = "market://details?id=com.lorvador.Farkle";
	
	public static string ShareGameTitle = "Glass Farkle";
	public static string ShareGameMessage = "Glass Farkle is pretty cool. Check it out on Google Play Games.See if you can beat my score! \n\nhttps://play.google.com/store/apps/details?id=com.lorvador.Farkle";
	public static bool IsBonusChipAvailable = true;
	
	public static bool IsCoinAnimation = false;
	
	static public void DoFirstTimeInitialization ()
	{
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if (!PlayerPrefs.HasKey("FirstTime")) 
		{
			PlayerPrefs.SetInt ("FirstTime",1);
			
			PlayerPrefs.SetInt ("DailyBonus",1);
			PlayerPrefs.SetInt ("ChipsCount",2000);
			// Stored as the enum's numeric value, which is 1 for MODE_NORMAL.
			PlayerPrefs.SetInt ("GameMode",(int)eModeType.MODE_NORMAL);
			PlayerPrefs.SetInt ("HighScore",0);	
			PlayerPrefs.SetInt ("IsBonusAvailable",1);	//enabling boxes
			PlayerPrefs.SetInt ("RateCount",4);
			PlayerPrefs.SetInt ("RemoveAds",0);	//to show ads
			
			// Save writes the seeded values to disk right away, so they persist even if the app
			// does not quit normally.
			PlayerPrefs.Save ();
		}
	}

	
	
}
