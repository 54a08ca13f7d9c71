/*
 * Briefly shows the not-enough-chips panel: it scales up with a bounce, shrinks away, and the
 * screen removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughChipPopUp : GUIItemsManager 
{
	public GameObject _goPanel;
	void Start()
	{
		//init
		Init();

		CEffectsPlayer.Instance.Play (Common.SFX_PopUp, 1.0f);
		// Grows over 0.2 s after a 0.2 s delay; the shrink starts at 1 s and ends at 1.9 s, just
		// before the 2 s destroy.
		iTween.ScaleTo(_goPanel.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.2f, "delay", 0.2f, "easetype", iTween.EaseType.easeInBounce));
		iTween.ScaleTo(_goPanel.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.9f, "delay", 1f));
		Invoke ("DestroyScreen", 2.0f);
		
	}
	void DestroyScreen()
	{
		UICanvasHandler.Instance.DestroyScreen (gameObject);
	}

		
}
