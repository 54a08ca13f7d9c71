using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

/// <summary>
/// Spawns _CoinCount coins around this RectTransform, flies each along a BezierCurve to _Shop, then
/// shows +_ScoreCount and fires _AnimationCallback once.
/// </summary>
public class CoinAnimations : MonoBehaviour {

	public delegate void  CallBackFromAnimation();
	public CallBackFromAnimation _AnimationCallback;


	public GameObject _ScoreText;
	public int _ScoreCount;
	public int _CoinCount;
	public float _Speed;
	public GameObject  _Coins;
	public GameObject _Shop;

	
	private List<GameObject > mCoinsArray;
	private Vector3  mCenterPosition;
	private int mIndex;

	// Use this for initialization
	void Start () {
		mCoinsArray = new List<GameObject> ();
	}


	/// <summary>
	/// This funtion allows to create the coins and put them into animations
	/// </summary>
	public void InitCoinAnimation () {
		// Reset so the per-coin callback counts this batch from zero.
		mIndex = 0;
		CreateCoin ();
	}

	
	/// <summary>
	/// creates the coins
	/// </summary>
	void CreateCoin(){

		Debug.Log ("CREATE COINS");

		float angle = 0;
		float radius = 0.3f;
		for (int i=0; i<_CoinCount; i++) {	
			GameObject _Coin = GameObject.Instantiate (_Coins);
			mCenterPosition = GetComponent<RectTransform> ().position;
			// Each coin sits 0.3 units from the centre at its angle; e.g. 90 degrees gives (cx,
			// cy+0.3).
			_Coin.transform.position = getPositionForCoins (radius, angle);
			_Coin.transform.SetParent (this.transform);
			// Starts invisible; doCoinAnimations scales it up to the prefab's own scale.
			_Coin.transform.localScale = new Vector3 (0, 0, 0);
			
			_Coin.GetComponent<BezierCurve> ().setDestination (_Shop.transform.position);
			_Coin.GetComponent<BezierCurve> ().setControlPoints (getControlPointSign (angle) * 0.2f,
			                                                     getControlPointSign (angle) * 0.5f);
			
			_Coin.GetComponent<BezierCurve> ()._Callback=AnimationCompleteCallback;
			
			mCoinsArray.Add (_Coin.gameObject);			
			// Integer division: 6 coins step 60 degrees, 7 coins step 51.
			angle += 360/_CoinCount;
		}
		
		doCoinAnimations ();
		
	}

	/// <summary>
	/// i'm trying to choose the right control points start and end points 
	/// so the coins goes to the shop without going outside the screen
	/// </summary>
	/// <returns>the control point sign.</returns>
	/// <param name="pAngle">P angle.</param>
	int getControlPointSign(float pAngle){
		// Angles below 180 get +1, 180 and above get -1, so the two halves of the ring curve
		// opposite ways.
		int _Sign=1;
		if(pAngle >= 180.0f){
			_Sign*= -1;
		}
		return _Sign;
	}



	/// <summary>
	/// Gets the position for the coins
	/// </summary>
	/// <returns>The position for coins.</returns>
	/// <param name="pRadius">P radius.</param>
	/// <param name="pAngle">P angle.</param>
	Vector3 getPositionForCoins(float pRadius,float pAngle){
		Vector3 _Position = new Vector3 ();
		_Position.x = mCenterPosition.x + pRadius * Mathf.Cos (pAngle * Mathf.Deg2Rad);
		_Position.y = mCenterPosition.y + pRadius * Mathf.Sin (pAngle * Mathf.Deg2Rad);
		_Position.z = mCenterPosition.z;
		
		return _Position;
	}


	/// <summary>
	/// this funtion triggers the coin animations.
	/// </summary>
	void doCoinAnimations(){
		float r = 0.3f;
		for (int i=0; i<_CoinCount; i++) {	
			GameObject _Coin = mCoinsArray[i];
			Vector3 _CoinScale= _Coins.transform.localScale;
			iTween.ScaleTo(_Coin,iTween.Hash("x",_CoinScale.x,
			                                  "y",_CoinScale.y,
			                                  "z",_CoinScale.z,
			                                  "time",0.5f,
			                                  "easetype",iTween.EaseType.easeOutElastic));
			
			// The values passed run 0.3, 0.2, 0.1, 0.0 for the first four coins, then rise by 0.1
			// per coin.
			_Coin.GetComponent<BezierCurve> ().setAnimationStart (r);		
			if(i>=3)
			{
				r+=0.1f;
			} else {
				r-=0.1f;
			}
		}
	}


	/// <summary>
	/// CallBack triggered when each coin animation finishes
	/// </summary>
	public void AnimationCompleteCallback(){

		mIndex++;


		//triggers the scaling animation for the shop logo
		if (mIndex < _CoinCount) {
			// The shop icon pulses for every coin except the last, which shows the score text
			// instead.
			_Shop.transform.Find("Icon").GetComponent<ScaleAnimation>().doScaleAnimation();
		}		



		// if all the coins animations are finished trigger other animations and callback

		if (mIndex == _CoinCount) {
			
			//Animate the score text
			GameObject _ScoreTextObj = GameObject.Instantiate(_ScoreText);
			_ScoreTextObj.transform.SetParent(_Shop.transform);
			_ScoreTextObj.transform.localScale=new Vector3(1,1,1);
			// Placed one unit below the shop, then moved up by one.
			_ScoreTextObj.transform.position=new Vector3(_Shop.transform.position.x,_Shop.transform.position.y-1,_Shop.transform.position.z);

			//Set the final descount/bonus to the user
			Text _ScoreTextComp = _ScoreTextObj.GetComponent<Text>();
			if(_ScoreTextComp!=null)
			{
				_ScoreTextComp.text ="+ "+_ScoreCount;
			}
			
			ScoreTextAnimation _Anim = _ScoreTextObj.GetComponent<ScoreTextAnimation>();
			_Anim._MoveByAmount = new Vector3(0,1,0);
			
			if(_Anim!=null)
			{
				_Anim.BeginAnimation(null);
			}
			
			// Emptied so that doCoinAnimations, which indexes mCoinsArray from 0, only sees the
			// next batch.
			mCoinsArray.Clear ();
			
			//Notify BonusChips component that coins count should be updated
			if(_AnimationCallback!=null)
			{
				_AnimationCallback();
			}
			
			Debug.Log("COIN ANIMATION CALL BACK");
			
		}



	}






	// Update is called once per frame
	void Update () {
	}



}
