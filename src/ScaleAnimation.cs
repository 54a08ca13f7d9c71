/*
 * Pops the object's scale up to 1.2 and back to 1.0, each half taking 0.2 s and eased by its own
 * inspector curve. The animation runs through the shared action handler, and the running set is
 * remembered so it can be stopped.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class ScaleAnimation : MonoBehaviour {

    // AnimationSet
    CActionSet mAnimationSet;

    // Public Variables
    public AnimationCurve _Curve1 = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve _Curve2 = AnimationCurve.Linear(0, 0, 1, 1);

    // Trigger to Start Animation
    public void doScaleAnimation() {
        // Stops any running pop first, so rapid triggers restart the animation instead of stacking
        // two sets on one transform.
        StopAnimating();

        var grow = CScaleTo.Scale(gameObject.transform, new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
        var shrink = CScaleTo.Scale(gameObject.transform, new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
        var easeGrow = CEaseWRTCurve.EaseWith(grow, _Curve1);
        var easeShrink = CEaseWRTCurve.EaseWith(shrink, _Curve2);

        // Grow then shrink in order, 0.4 s in total.
        var seq = CSequence.SequenceWithActions(easeGrow, easeShrink);

        // StopAnimating doubles as the completion callback, which clears the stored set once the
        // pop finishes.
        mAnimationSet = CActionSet.CreateWithMainAction(seq, StopAnimating, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
        CSharedActionsHandler.Instance.RunActionSet(mAnimationSet);
    }

    void StopAnimating() {
        if (mAnimationSet != null) {
            CAnimationFramework.CAction.CSharedActionsHandler.Instance.StopActionSet(mAnimationSet);
            mAnimationSet = null;
        }
    }
}
