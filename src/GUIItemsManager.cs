using UnityEngine;
using UnityEngine.UI;
using CAnimationFramework.CAction;

/// <summary>
/// Base of every screen. Init joins the screen's GUIItems to OnButtonCallBack; UICanvasHandler plays
/// the entry and exit animations, during which mbIsAnimating holds.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	protected bool mbIsAnimating;

	// The screen slides this far up into place, and back down when it closes.
	Vector3 mvSlide = new Vector3(0.0f, 0.5f, 0.0f);
	float mfAnimationTime = 0.25f;
	CActionSet mSet;

	protected void Init()
	{
		foreach (GUIItem item in GetComponentsInChildren<GUIItem>(true))
		{
			GUIItem tmpItem = item;
			Button button = item.GetComponent<Button>();
			if (button != null)
			{
				button.onClick.AddListener(delegate() {
					OnButtonCallBack(tmpItem);
				});
			}
		}
	}

	public virtual void OnButtonCallBack(GUIItem item)
	{
	}

	public virtual void OnBackButton()
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	/// <summary>
	/// The device's back key, which reaches the screen only while it isn't animating.
	/// </summary>
	public void BackButtonPressed()
	{
		if (!mbIsAnimating)
			OnBackButton();
	}

	public void PlayEntryAnimation(bool bAnimate, System.Action callback)
	{
		if (bAnimate)
			transform.position -= mvSlide;
		Animate(bAnimate, mvSlide, delegate() {
			mbIsAnimating = false;
			OnEntryAnimationCompleted();
			if (callback != null)
				callback();
		});
	}

	public void PlayExitAnimation(bool bAnimate, System.Action callback)
	{
		Animate(bAnimate, -mvSlide, delegate() {
			OnExitAnimationCompleted();
			if (callback != null)
				callback();
		});
	}

	void Animate(bool bAnimate, Vector3 vMoveBy, System.Action onComplete)
	{
		if (!bAnimate)
		{
			onComplete();
			return;
		}
		if (mSet != null)
			CSharedActionsHandler.Instance.StopActionSet(mSet);
		mbIsAnimating = true;
		mSet = CActionSet.CreateWithMainAction(CMoveBy.Move(transform, vMoveBy, mfAnimationTime), onComplete, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet(mSet);
	}

	void OnDestroy()
	{
		if (mSet != null)
			CSharedActionsHandler.Instance.StopActionSet(mSet);
	}
}
