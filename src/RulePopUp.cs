/*
 * Shows a rules popup that closes on a left mouse click while the game is paused, or on the back
 * button, destroying itself and setting the game state back to play.
 */
using UnityEngine;

public class RulePopUp : GUIItemsManager {

	// Use this for initialization
	void Start () {
		Init ();
		CEffectsPlayer.Instance.Play (Common.SFX_PopUp,1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) 
		{
			if (GameVariable.GameState == eGameState.GAME_STATE_PAUSE) {
				UICanvasHandler.Instance.DestroyScreen (this.gameObject);
				GameVariable.GameState = eGameState.GAME_STATE_PLAY;
			}
		}
	}

	public override void OnBackButton()
	{
		CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick,1.0f);
		UICanvasHandler.Instance.DestroyScreen(this.gameObject);

		GameVariable.GameState = eGameState.GAME_STATE_PLAY;
	}
}
