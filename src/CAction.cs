/*
 * Time-based tweens for transforms, GUI colours and callbacks, which can be chained, run side by
 * side or eased by a curve. Each CAction is driven by Run with the seconds since it began, and Run
 * turns that into a 0..1 progress for OnUpdate. Composites pass each child its own elapsed time,
 * so children never read the clock. CSharedActionsHandler adds Time.deltaTime to each CActionSet
 * every frame, runs its main action, and ends the set once the elapsed time reaches the action's
 * Duration.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CAnimationFramework.CAction
{
	/// <summary>
	/// CActionSet.CreateWithMainAction takes this mode and eActionTimeMode but stores neither; the
	/// handler advances every set in Update by Time.deltaTime.
	/// </summary>
	public enum eActionUpdateMode
	{
		Update,
	}

	public enum eActionTimeMode
	{
		// Advanced by Time.deltaTime.
		FPSDependant,
	}

	/// <summary>
	/// An action over a fixed time. Run takes the time since the action began and starts it on the
	/// first call.
	/// </summary>
	public abstract class CAction
	{
		/// <summary>
		/// Duration in seconds, set by each factory; at zero, every Run gives OnUpdate a progress
		/// of 1, so the action completes on its first frame.
		/// </summary>
		protected float mfTime;
		bool mbStarted;

		public float Duration { get { return mfTime; } }

		public void Run(float fElapsed)
		{
			if (!mbStarted)
			{
				// Set before OnStart, so OnStart runs once per instance even if the same action is
				// run again later.
				mbStarted = true;
				OnStart();
			}
			// Example: mfTime 0.5 and fElapsed 0.2 give progress 0.4; any fElapsed past 0.5 stays
			// at 1.
			OnUpdate(mfTime > 0.0f ? Mathf.Clamp01(fElapsed / mfTime) : 1.0f);
		}

		protected virtual void OnStart()
		{
		}

		protected abstract void OnUpdate(float fProgress);
	}

	public class CRotateFromTo : CAction
	{
		Transform mTarget;
		Vector3 mvFrom;
		Vector3 mvTo;
		bool mbLocal;

		/// <summary>
		/// bLocal turns the local angles, else the world angles.
		/// </summary>
		public static CRotateFromTo Rotate(Transform target, Vector3 vFrom, Vector3 vTo, float fTime, bool bLocal)
		{
			CRotateFromTo action = new CRotateFromTo();
			action.mTarget = target;
			action.mvFrom = vFrom;
			action.mvTo = vTo;
			action.mfTime = fTime;
			action.mbLocal = bLocal;
			return action;
		}

		protected override void OnUpdate(float fProgress)
		{
			// Each Euler component is interpolated on its own, so going from 350 to 10 on one axis
			// turns back through 180 rather than the short 20 degrees.
			Vector3 vAngles = Vector3.LerpUnclamped(mvFrom, mvTo, fProgress);
			if (mbLocal)
				mTarget.localEulerAngles = vAngles;
			else
				mTarget.eulerAngles = vAngles;
		}
	}

	public class CScaleTo : CAction
	{
		Transform mTarget;
		Vector3 mvFrom;
		Vector3 mvTo;

		public static CScaleTo Scale(Transform target, Vector3 vTo, float fTime)
		{
			CScaleTo action = new CScaleTo();
			action.mTarget = target;
			action.mvTo = vTo;
			action.mfTime = fTime;
			return action;
		}

		protected override void OnStart()
		{
			// Taken at the first Run, not at creation, so inside a sequence it starts from the
			// scale the earlier actions left.
			mvFrom = mTarget.localScale;
		}

		protected override void OnUpdate(float fProgress)
		{
			mTarget.localScale = Vector3.LerpUnclamped(mvFrom, mvTo, fProgress);
		}
	}

	public class CMoveBy : CAction
	{
		Transform mTarget;
		Vector3 mvBy;
		float mfDone;

		public static CMoveBy Move(Transform target, Vector3 vBy, float fTime)
		{
			CMoveBy action = new CMoveBy();
			action.mTarget = target;
			action.mvBy = vBy;
			action.mfTime = fTime;
			return action;
		}

		protected override void OnUpdate(float fProgress)
		{
			// Moved by the step since the last update, so a move of the parent is kept.
			mTarget.position += mvBy * (fProgress - mfDone);
			// Remembered so the next step moves only the difference; the steps add up to mvBy,
			// e.g. progress 0.4 then 1.0 moves 0.4 and then 0.6 of it.
			mfDone = fProgress;
		}
	}

	public class CChangeGUIItemColorTo : CAction
	{
		GUIItem mItem;
		Color mFrom;
		Color mTo;

		public static CChangeGUIItemColorTo ChangeColor(GUIItem item, Color to, float fTime)
		{
			CChangeGUIItemColorTo action = new CChangeGUIItemColorTo();
			action.mItem = item;
			action.mTo = to;
			action.mfTime = fTime;
			return action;
		}

		protected override void OnStart()
		{
			mFrom = mItem.GetColor();
		}

		protected override void OnUpdate(float fProgress)
		{
			mItem.SetColor(Color.Lerp(mFrom, mTo, fProgress));
		}
	}

	public class CDelayTime : CAction
	{
		public static CDelayTime Delay(float fTime)
		{
			CDelayTime action = new CDelayTime();
			action.mfTime = fTime;
			return action;
		}

		protected override void OnUpdate(float fProgress)
		{
		}
	}

	public class CCallFunc : CAction
	{
		System.Action mCallback;

		public static CCallFunc CallBackWith(System.Action callback)
		{
			CCallFunc action = new CCallFunc();
			action.mCallback = callback;
			return action;
		}

		protected override void OnStart()
		{
			if (mCallback != null)
				mCallback();
		}

		protected override void OnUpdate(float fProgress)
		{
		}
	}

	/// <summary>
	/// Runs its actions one after another.
	/// </summary>
	public class CSequence : CAction
	{
		CAction[] mActions;

		public static CSequence SequenceWithActions(params CAction[] actions)
		{
			CSequence action = new CSequence();
			action.mActions = actions;
			// The total is summed here, so each child's time must already be set when it is passed
			// in.
			foreach (CAction a in actions)
				action.mfTime += a.Duration;
			return action;
		}

		protected override void OnUpdate(float fProgress)
		{
			// Example: Delay 0.5 then Move 1.0 gives mfTime 1.5; at progress 0.6, fElapsed is 0.9,
			// the delay runs clamped to done and the move at 0.4 of its second.
			float fElapsed = fProgress * mfTime;
			float fBegin = 0.0f;
			foreach (CAction a in mActions)
			{
				// A later child is not run, and so not started, until its start time; finished
				// children keep getting Run at full progress.
				if (fElapsed < fBegin)
					return;
				a.Run(fElapsed - fBegin);
				fBegin += a.Duration;
			}
		}
	}

	/// <summary>
	/// Runs its actions side by side, ending with the longest.
	/// </summary>
	public class CSpawnAction : CAction
	{
		CAction[] mActions;

		public static CSpawnAction SpawnWithActions(params CAction[] actions)
		{
			CSpawnAction action = new CSpawnAction();
			action.mActions = actions;
			foreach (CAction a in actions)
				action.mfTime = Mathf.Max(action.mfTime, a.Duration);
			return action;
		}

		protected override void OnUpdate(float fProgress)
		{
			// Every child gets the same elapsed time, so the shorter ones sit at progress 1 while
			// the longest finishes.
			foreach (CAction a in mActions)
				a.Run(fProgress * mfTime);
		}
	}

	/// <summary>
	/// Runs the inner action at the curve's value of its time.
	/// </summary>
	public class CEaseWRTCurve : CAction
	{
		CAction mAction;
		AnimationCurve mCurve;

		public static CEaseWRTCurve EaseWith(CAction inner, AnimationCurve curve)
		{
			CEaseWRTCurve action = new CEaseWRTCurve();
			action.mAction = inner;
			action.mCurve = curve;
			action.mfTime = inner.Duration;
			return action;
		}

		protected override void OnUpdate(float fProgress)
		{
			// The curve's value sets the inner elapsed time; values outside 0..1 are clamped by
			// the inner Run.
			mAction.Run(mCurve.Evaluate(fProgress) * mfTime);
		}
	}

	public class CActionSet
	{
		public CAction mMainAction;
		public System.Action mOnComplete;
		public float mfElapsed;

		public static CActionSet CreateWithMainAction(CAction action, System.Action onComplete, eActionUpdateMode eUpdateMode, eActionTimeMode eTimeMode)
		{
			CActionSet set = new CActionSet();
			set.mMainAction = action;
			set.mOnComplete = onComplete;
			return set;
		}
	}

	/// <summary>
	/// Advances the running sets every frame; a set ends when its main action does.
	/// </summary>
	public class CSharedActionsHandler : MonoBehaviour
	{
		static CSharedActionsHandler _Instance;
		List<CActionSet> mSets = new List<CActionSet>();

		public static CSharedActionsHandler Instance
		{
			get
			{
				// Unity's null check is also true for a destroyed object, so a destroyed handler
				// is replaced by a new one with an empty list.
				if (_Instance == null)
				{
					GameObject go = new GameObject("CSharedActionsHandler");
					_Instance = go.AddComponent<CSharedActionsHandler>();
					DontDestroyOnLoad(go);
				}
				return _Instance;
			}
		}

		public void RunActionSet(CActionSet set)
		{
			mSets.Add(set);
		}

		public void StopActionSet(CActionSet set)
		{
			mSets.Remove(set);
		}

		void Update()
		{
			// A copy is walked, so Run and the callbacks may add or stop sets; Contains skips any
			// set stopped earlier in this same pass.
			foreach (CActionSet set in mSets.ToArray())
			{
				if (!mSets.Contains(set))
					continue;
				set.mfElapsed += Time.deltaTime;
				try
				{
					set.mMainAction.Run(set.mfElapsed);
				}
				catch (MissingReferenceException e)
				{
					// Its object is gone: the set is dropped without its callback.
					Debug.LogWarning(e.Message);
					mSets.Remove(set);
					continue;
				}
				// Checked after the Run, so the action has already received its final progress of
				// 1.
				if (set.mfElapsed >= set.mMainAction.Duration)
				{
					// Removed before the callback, so a callback that starts or stops sets cannot
					// make this one run again.
					mSets.Remove(set);
					if (set.mOnComplete != null)
						set.mOnComplete();
				}
			}
		}
	}
}
