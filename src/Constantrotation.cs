/*
 * On Start, queues one 3-second x-axis rotation from 720 to 0 degrees on the shared action
 * handler, which advances it each frame. The rotation is eased through _Curve, which is linear by
 * default and so gives an even speed.
 */
using UnityEngine;
using CAnimationFramework.CAction;
public class Constantrotation : MonoBehaviour 
{

	public AnimationCurve _Curve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f,1.0f);
	
	// Use this for initialization
	void Start () 
	{
		CRotateFromTo Rotate = CRotateFromTo.Rotate(transform,new Vector3 (720.0f,0.0f,0.0f),new Vector3 (0.0f,0.0f,0.0f),3.0f, true);		
		
		CEaseWRTCurve Eased = CEaseWRTCurve.EaseWith(Rotate,_Curve);
		
		CActionSet ActionSet = CActionSet.CreateWithMainAction(Eased,null,CAnimationFramework.CAction.eActionUpdateMode.Update,CAnimationFramework.CAction.eActionTimeMode.FPSDependant);
		
		CSharedActionsHandler.Instance.RunActionSet(ActionSet);
		
		
	
	}
	
	
}
