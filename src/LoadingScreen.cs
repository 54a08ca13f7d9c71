/*
 * Boot screen. It initializes the ad and social helpers and enables analytics. It then spins the
 * logo from 720 degrees on Y back to 0 over three seconds, shaped by _Curve. When the spin ends,
 * LogoAnimationComplete loads the game scene and closes this screen. The close callback then
 * destroys it and opens the main menu. A second loading sound plays one second after the entry
 * animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

using CAnimationFramework.CAction;

public class LoadingScreen : GUIItemsManager 
{
	public Transform _Logo;
	/// <summary>
	/// The default linear curve maps elapsed time straight to rotation progress; a different curve
	/// changes only the pacing, not the three-second length.
	/// </summary>
	public AnimationCurve _Curve = AnimationCurve.Linear(0,0,1,1);
	bool mbLoading;

	void Start()
	{
		//init
		Init();

		CAdmobHelper.Instance.Initialize ();
		CSocialHandler.Instance.Initialize ();

		CEffectsPlayer.Instance.Play(Common.SFX_Loading1, 1.0f);

		CRotateFromTo _Rotate = CRotateFromTo.Rotate(_Logo, new Vector3(0,720f,0), new Vector3(0.0f,0.0f,0.0f), 3f, true);
		CEaseWRTCurve _Ease = CEaseWRTCurve.EaseWith(_Rotate, _Curve);
		CActionSet _ActionSet = CActionSet.CreateWithMainAction(_Ease, LogoAnimationComplete, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet(_ActionSet);

		// firebase analytics
		FirebaseAnalytics.SetAnalyticsCollectionEnabled (true);
		FirebaseAnalytics.LogEvent("LoadedGame");
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
			LogoAnimationComplete();
	}
	
	public override void OnEntryAnimationCompleted()
	{
		CDelayTime _Delay = CDelayTime.Delay(1.0f);
		// The delay runs on the shared action handler, so it continues even while the logo spin is
		// still running.
		CActionSet _ActionSet = CActionSet.CreateWithMainAction(_Delay, PlaySoundEffect, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet(_ActionSet);
	}
	
	public override void OnExitAnimationCompleted()
	{
	}
	
	void LoadGame()
	{
		CAdmobHelper.Instance.ShowBannerAds (eAdMobHelperBannerPosition.TOP_CENTER);
		//Load Game
		Common.DoFirstTimeInitialization ();
		SceneManager.LoadScene("GameScene");
		// The main menu is loaded only from the close callback, after this screen's exit
		// animation.
		UICanvasHandler.Instance.CloseScreen(name, OnScreenLoad, true);
	}
	
	void OnScreenLoad()
	{
		UICanvasHandler.Instance.DestroyScreen(gameObject);
		UICanvasHandler.Instance.LoadScreen("MainMenu", null, true);
	}
	
	void PlaySoundEffect()
	{
		CEffectsPlayer.Instance.Play(Common.SFX_Loading2, 1.0f);
	}
	
	void LogoAnimationComplete()
	{
		// Key A or the spin's end, whichever comes first, loads the game once.
		if (mbLoading)
			return;
		mbLoading = true;
		LoadGame();
	}
}
