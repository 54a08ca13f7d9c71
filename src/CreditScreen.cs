/*
 * Shows a credits screen whose scroll list is driven at a fixed velocity every frame, with a glow
 * animation switched on at start. Its buttons trigger a share action, open a store page in the
 * browser, or return to Settings. Leaving sets ScreenName and asks the canvas handler to close
 * this screen; OnScreenClosed then destroys it and loads that screen.
 */
using UnityEngine.UI;
using UnityEngine;

public class CreditScreen : GUIItemsManager
{
    public ScrollRect _ScrollRect;
    public Vector2 _Velocity;
    public GlowAnimation _GlowAnimation;
    /// <summary>
    /// Screen to load once the close finishes.
    /// </summary>
    string ScreenName;

    // Start is called before the first frame update
    void Start()
    {
        Init();
        _GlowAnimation.MakeActive(true);
    }

    private void LateUpdate()
    {
        // Set every frame after Update so the list keeps scrolling at _Velocity instead of slowing
        // down.
        _ScrollRect.velocity = _Velocity;
    }

    public override void OnButtonCallBack(GUIItem item)
    {
        if (mbIsAnimating)
            return;


        string lName = item.name;
        Debug.Log("===Button Clicked Name == " + lName);
        switch (lName)
        {
            case "Share":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
                CSocialHandler.Instance.DoShare();
                break;

            case "MoreGames":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
                Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER&hl=en");
                break;

            case "Back":
                CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
                ScreenName = "Settings";
                UICanvasHandler.Instance.CloseScreen(gameObject.name, OnScreenClosed);
                break;


        }
    }

    void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(gameObject);
        UICanvasHandler.Instance.LoadScreen(ScreenName);
    }

    public override void OnBackButton()
    {
        if (mbIsAnimating)
            return;
        CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick);
        ScreenName = "Settings";
        UICanvasHandler.Instance.CloseScreen(gameObject.name, OnScreenClosed);
    }
}
