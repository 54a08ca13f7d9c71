/*
 * Settings screen that binds a slider to the music and effect volumes and toggles effect-sound and
 * music mute. Update copies the slider value into both players whenever it differs from the music
 * volume, so only the music player's volume is compared. The back and credits buttons store the
 * next screen name and close through the canvas handler. OnScreenClosed then destroys this screen
 * and loads the stored name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : GUIItemsManager {

	string ScreenName;

	public Slider _VolumeController;

	public GlowAnimation _GlowAnimation;
	void Start () {
		Init ();
		_GlowAnimation.MakeActive (true);
		// Seeding the slider from the music volume before the first Update keeps Update from
		// writing a new volume on the first frame.
		_VolumeController.value = CMusicPlayer.Instance.Volume;

	}

	public override void OnButtonCallBack(GUIItem item)
	{
		// Clicks are ignored while the base class reports an animation, so a close cannot be
		// started twice.
		if (mbIsAnimating) {
			return;
		}

		string Button_Name =item.name;

		Debug.Log("===Button Clicked Name == " + Button_Name);

		switch(Button_Name)
		{

			case "BackButton":
			{
				CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick,1.0f);
				ScreenName = "MainMenu";
				UICanvasHandler.Instance.CloseScreen(transform.gameObject.name,OnScreenClosed,true);
				break;
			}

			case "CreditsBtn":
			{
				CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick,1.0f);
				ScreenName = "CreditPage";
				UICanvasHandler.Instance.CloseScreen(transform.gameObject.name,OnScreenClosed,true);
				break;
			}
		case "SoundBtn":
			{
				CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick,1.0f);
                GUIToggleButton element = (GUIToggleButton)item;
                // Advances the toggle's own displayed state; SetSound then flips the effects mute
                // flag separately, without reading the toggle.
                element.onNextButton(null);
				 
				SetSound();
				break;
			}
		case "MusicBtn":
			{
				CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick,1.0f);
				GUIToggleButton element = (GUIToggleButton)item;
				element.onNextButton(null);
				 
				SetMusic();
				break;
			}
		}

	}

	void OnScreenClosed()
	{
		UICanvasHandler.Instance.DestroyScreen (this.gameObject);
		// Destroy runs before load, using the name stored by whichever handler started the close.
		UICanvasHandler.Instance.LoadScreen (ScreenName, null, true);
	}

	void SetSound()
	{
		if (!CEffectsPlayer.Instance.Mute) {
			CEffectsPlayer.Instance.Mute = true;
		} else {
			CEffectsPlayer.Instance.Mute = false;
		}
	}


	void SetMusic()
	{
		if (!CMusicPlayer.Instance.Mute) {
			// Music is paused as well as muted, and resumed when unmuted.
			CMusicPlayer.Instance.Pause ();
			CMusicPlayer.Instance.Mute = true;
		} else {
			CMusicPlayer.Instance.Resume ();
			CMusicPlayer.Instance.Mute = false;
		}
	}

	void Update()
	{
		if (_VolumeController.value != CMusicPlayer.Instance.Volume) {
			CMusicPlayer.Instance.Volume = _VolumeController.value;
			CEffectsPlayer.Instance.Volume = _VolumeController.value;
		}
	}

	public override void OnBackButton ()
	{
		if (mbIsAnimating) {
			return;
		}
		
		CEffectsPlayer.Instance.Play (Common.SFX_ButtonClick,1.0f);

		ScreenName = "MainMenu";
		UICanvasHandler.Instance.CloseScreen (transform.gameObject.name, OnScreenClosed, true);
	}
}
