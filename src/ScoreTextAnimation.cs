/*
 * Moves a GUIItem text by _MoveByAmount while fading it in to _TextColor and then out to
 * transparent. When that finishes, it calls the caller's callback and then destroys its own
 * GameObject. Call setTime before BeginAnimation to change the default 2 s move, 1 s settle and 1
 * s exit.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class ScoreTextAnimation : MonoBehaviour
{

    // AnimationSet
    CActionSet mSet;

    float mMoveTime = 2.0f;
    float mSettledTime = 1.0f;
    float mExitTime = 1.0f;

    public Vector3 _MoveByAmount = new Vector3(0.0f, 1.0f, 0.0f);
    public Color _TextColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    public void setTime(float pMoveTime, float pColorSettledTime, float pExitTime)
    {
        mMoveTime = pMoveTime;
        mSettledTime = pColorSettledTime;
        mExitTime = pExitTime;
    }

    public void BeginAnimation(System.Action callback)
    {
        // All three colors share _TextColor's RGB; only alpha differs, going 0, then the
        // configured alpha, then 0.
        Color textInColor = _TextColor;
        Color settledColor = _TextColor;
        Color exitColor = _TextColor;

        textInColor.a = 0.0f;
        exitColor.a = 0.0f;

        // Applied at once so the text starts invisible instead of showing at full color until the
        // first action update.
        GetComponent<GUIItem>().SetColor(textInColor);

        var moveOut = CMoveBy.Move(gameObject.transform, _MoveByAmount, mMoveTime);
        var textSettle = CChangeGUIItemColorTo.ChangeColor(GetComponent<GUIItem>(), settledColor, mSettledTime);
        var colorChangeOut = CChangeGUIItemColorTo.ChangeColor(GetComponent<GUIItem>(), exitColor, mExitTime);

        var Seq = CSequence.SequenceWithActions(textSettle, colorChangeOut);
        // The move and the fade sequence run side by side, so the fade-in and fade-out happen
        // while the text is still moving.
        var moveAndFadeOut = CSpawnAction.SpawnWithActions(moveOut, Seq);
        var callback1 = CCallFunc.CallBackWith(callback);

        // The caller's callback runs before Animationcomplete destroys the object.
        var mainSeq = CSequence.SequenceWithActions(moveAndFadeOut, callback1);

        mSet = CActionSet.CreateWithMainAction(mainSeq, Animationcomplete, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
        CSharedActionsHandler.Instance.RunActionSet(mSet);
    }

    void Animationcomplete()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        // Stops the set if the object is destroyed by other code before the animation ends, so the
        // handler is not left updating a destroyed transform.
        if (mSet != null)
        {
            CAnimationFramework.CAction.CSharedActionsHandler.Instance.StopActionSet(mSet);
            mSet = null;
        }
    }
}
