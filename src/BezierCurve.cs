/*
 * Moves this GameObject along a cubic Bezier path to a destination, then destroys it and invokes
 * _Callback. setDestination must come before the end of setAnimationStart's delay, since doStart
 * turns mDestination into an offset from the object's position at that moment. Update advances
 * BezierTime by Time.deltaTime * _Speed, so the flight lasts 1/_Speed seconds; a speed of 2 gives
 * 0.5 s.
 */
using UnityEngine;




public class BezierCurve : MonoBehaviour {



	public delegate void CallBackFromTimer();



	public CallBackFromTimer _Callback;

	
	public float _Speed;



	private GameObject _Coins;

	private bool IsStart;



	private float StartPointX ;

	private float StartPointY ;



	private float EndPointX;

	private float EndPointY;

	
	/// <summary>
	/// Control points and the end point are offsets from the start position, not world positions;
	/// the start offset stays at zero.
	/// </summary>
	private float ControlPointX1 = 50;

	private float ControlPointY1 = 50;



	private float ControlPointX2 = 50;

	private float ControlPointY2 = 50;





	private float CurveX;

	private float CurveY;



	private float BezierTime;

	private Vector3 mDestination;

	private Vector3 mStartPosition;

	private Vector3 mPreviousPosition;

	

	// Use this for initialization

	void Start () 

	{

		_Coins = this.gameObject;

		
		mStartPosition = _Coins.transform.position;

		mPreviousPosition = _Coins.transform.position;
	}



	public void setControlPoints(float pRangeX, float pRangeY)

	{

		Debug.Log("CONTROL POINTS UPDATED");

		ControlPointX1 = pRangeX;

		ControlPointY1 = pRangeX;



		ControlPointX2 = pRangeY;

		ControlPointY2 = pRangeY;

	}



	public void setDestination(Vector3 pFinalPosition)

	{

		mDestination = pFinalPosition;

	}



	public void setAnimationStart(float pfDelay)

	{

		Invoke("doStart",pfDelay);

	}


	void doStart()
	{
		EndPointX = mDestination.x - _Coins.transform.position.x;

		EndPointY = mDestination.y - _Coins.transform.position.y;

		IsStart = true;
	}


	

	void Update () 

	{

	

		

		if(IsStart)

		{

		
			BezierTime += Time.deltaTime * _Speed;

			if(BezierTime >= 1.0f)

			{

				BezierTime = 0.0f;
				
				Destroy(_Coins);
				

				if(_Callback != null)

				{

					_Callback();

				}
				
				Debug.Log("COIN ANIMATION COMPLETED");

			}



			CurveX = bezierat(StartPointX, ControlPointX1, ControlPointX2, EndPointX, BezierTime);

			CurveY = bezierat(StartPointY, ControlPointY1, ControlPointY2, EndPointY, BezierTime);

			Vector3 tmpCurPosition = _Coins.transform.position ;
			
			// Movement made by other code since the last frame, including any between Start and
			// the first frame, is added to the base so the curve travels with it.
			Vector3 tmpChange = tmpCurPosition - mPreviousPosition;
			
			mStartPosition += tmpChange;
			
			Vector3 tmpDiff = new Vector3 (CurveX,CurveY ,0.0f);
	
			Vector3 tmpPosition = mStartPosition + tmpDiff;
			_Coins.transform.position =  tmpPosition;
			
			mPreviousPosition = tmpPosition;
			

		}

	}





	/// <summary>
	/// Cubic Bernstein blend: t = 0 gives a, t = 1 gives d, and t = 0.5 gives (a + 3b + 3c + d) /
	/// 8.
	/// </summary>
	static float bezierat( float a, float b, float c, float d, float t )

{ 

	return (Mathf.Pow(1-t,3) * a + 

			3*t*(Mathf.Pow(1-t,2))*b + 

			3*Mathf.Pow(t,2)*(1-t)*c +   

			Mathf.Pow(t,3)*d );

}



}
