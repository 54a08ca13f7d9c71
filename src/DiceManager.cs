/*
 * Runs one turn of a six-dice game. It creates the dice, turns mouse clicks into keeping dice,
 * returning them or rolling, scores the kept dice, and moves RollManager's status between READY,
 * ROLLING, COMPLELTE and ELIGIBLE. A roller click starts the RollDice coroutine. Each finished die
 * reports through DiceRollComplete, and once all have, the free dice are checked for a scoring
 * group; a farkle ends the turn. Kept dice go into TileManager rows by roll number, scores go to
 * ScoreHandler, and SetCollect banks a turn worth at least 300.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Assets.Scripts.EventHandler;

public class DiceManager : MonoBehaviour 
{
	public  GameObject _goDice;
	public GameObject _goRoller;
	
	//currently serialize this

	public GameObject[] mgoDiceArray = new GameObject[6];
	
	public GameObject _goFarklePoUp;
	
	public  GameObject _goFreeRoll;

	public GameObject _goCannotCollect;

	public GameObject _goNeed300;

	public GameObject _goChooseDice;
	//end

	GameObject mgoRoller;
	
	GameObject mgoPopUp;
	
	GameObject mgoTileManager;
	
	/// <summary>
	/// Counts the dice still free to roll: keeping a die lowers it and returning one raises it. It
	/// resets to 6 whenever the dice are recreated.
	/// </summary>
	int miNoofDiceToRoll ;
	
	/// <summary>
	/// Counts down the dice still settling from the current roll; it is copied from
	/// miNoofDiceToRoll when the roll starts.
	/// </summary>
	int miNoofDiceRolled ;
	
	/// <summary>
	/// Set after all six dice have scored; it lets SetCollect bank the turn while the status is
	/// back at READY.
	/// </summary>
	bool mbFreeRoll;
	
	bool mbGameOver;

  	/// <summary>
  	/// Awake publishes this instance through CRegister before any Start runs, so other scripts can
  	/// reach it from their own Start.
  	/// </summary>
  	void Awake()
	{
		CRegister._DiceManager = this;
	}

	// Use this for initialization
	void Start () 
	{
		mbFreeRoll = false;
		mbGameOver = false;
		CreateDice();
		mgoRoller = Instantiate(_goRoller);
	}

	public void SetTileManager(GameObject goTileManager)
	{
		mgoTileManager = goTileManager;
	}

	/// <summary>
	/// Only one popup shows at a time: while mgoPopUp exists, further requests are dropped without
	/// sound.
	/// </summary>
	public  void LoadPopUp(GameObject goPopUp)
	{	
		if (mgoPopUp == null) 
		{
			CEffectsPlayer.Instance.Play (Common.SFX_PopUp, 1.0f);
			mgoPopUp = Instantiate(goPopUp);
		}
	}
	
	void CreateDice()
	{
		miNoofDiceToRoll = 6;
		for(int i = 0; i < 6 ;i++)
		{
			GameObject dice = Instantiate(_goDice);
			dice.transform.parent = transform;
			mgoDiceArray[i] = dice;
		}
		// The roll number restarts at 0 and is raised before each roll, so dice kept during roll n
		// sit in tile row n - 1.
		gameObject.GetComponent<RollManager>().SetRollNo(0);
	}
	
	IEnumerator RollDice()
	{
		for(int i = 0 ; i < 6 ;i++)
		{
			if(mgoDiceArray[i].GetComponent<Dice>().InTile == false)
			{
				// Free dice are first moved far away (z 100, y -1000), then rolled one by one
				// after a 0.5 s pause, with 0.2 s between dice; kept dice are left alone.
				mgoDiceArray[i].transform.position = Vector3.forward * 100.0f + new Vector3(0.0f,-1000.0f,0.0f);
			}
		}
		yield return new WaitForSeconds(0.5f);
		for(int i = 0 ; i < 6 ;i++)
		{
			if(mgoDiceArray[i].GetComponent<Dice>().InTile == false)
			{
				yield return new WaitForSeconds(0.2f);
				mgoDiceArray[i].gameObject.GetComponent<Dice>().RollDice();
			}
		}
		
		
		CEffectsPlayer.Instance.Play (Common.SFX_Roll, 1.0f);
		
		
	}
	
	public  void ResetDice()
	{
		// Every child is destroyed, dice or not. Destroy takes effect at the end of the frame,
		// while CreateDice replaces the array entries at once.
		foreach (Transform dice in gameObject.transform)
		{
			Destroy(dice.gameObject);
		}
		CreateDice();
	}
	
	void RollFromBegining()
	{
		// Starts over with six fresh dice and empty tiles, as after a collect, a farkle or a free
		// roll.
		gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_READY;
		
		ResetDice();
		mgoTileManager.GetComponent<TileManager>().ResetTiles();
	}
	
	void NextRoll()
	{
		gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_READY;
	}
	
	public void SetGameOver()
	{
		mbGameOver = true;
		if(mgoPopUp != null)
		{
			Destroy(mgoPopUp);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
			
		// on mouse down , to find if we hit a dice or roller, if so respective methods are called accordingly.
		
		if(mbGameOver)
		  return;
			
		
			if (Input.GetMouseButtonDown(0) )
			{
				 RaycastHit hit;
				 Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					 
				// The ray reaches only 20 units and only this object's own layer, so the dice and
				// the roller must share that layer.
				int layer  =   1 << gameObject.layer;
				Debug.Log(layer);
				if (Physics.Raycast(ray,out hit,20f,layer))
				 {
					 Debug.Log(hit.transform.name);
					 Debug.Log(hit.transform.tag);
					 
					 Debug.DrawLine(transform.position , hit.point);
				
					 if(hit.transform.tag == "Dice" && GameVariable.GameState == eGameState.e_GAME)
					 {
					 	if(gameObject.GetComponent<RollManager>().eRollStatus != RollStatus.eROLL_ROLLING)
						{
							DiceClicked(hit.transform.gameObject);
						}
					 }
					 
					 else if(hit.transform.name == "Roller" && GameVariable.GameState == eGameState.e_GAME)
					 {
						if(gameObject.GetComponent<RollManager>().eRollStatus == RollStatus.eROLL_READY || gameObject.GetComponent<RollManager>().eRollStatus == RollStatus.eROLL_ELIGIBLE)
						{
							Debug.Log("val = " + (6 - gameObject.GetComponent<RollManager>().GetRollNo()) + " miNoofDiceToRoll=  " +  miNoofDiceToRoll );
							// A roll is allowed only if the dice to roll do not exceed 6 minus the
							// rolls already taken. For example, on roll 2 with 4 dice free, 6 - 2
							// = 4 >= 4 passes, while 5 free dice would fail and the click would do
							// nothing.
							if((6 - gameObject.GetComponent<RollManager>().GetRollNo()) >= miNoofDiceToRoll && miNoofDiceToRoll != 0)
					 		{
								hit.transform.parent.gameObject.GetComponent<DiceShaker>().ShakeRoller();
								Debug.Log ("ShakeRoller11");
								miNoofDiceRolled = miNoofDiceToRoll;	
								gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_ROLLING;						
								gameObject.GetComponent<RollManager>().SetRollNo(gameObject.GetComponent<RollManager>().GetRollNo() + 1);
								StartCoroutine(RollDice());	 
								
								gameObject.GetComponent<ScoreHandler>().SetCurrentTurnFixedScore();
							}
							else if(miNoofDiceToRoll == 0)
							{
								Debug.Log ("ShakeRoller22");
								hit.transform.parent.gameObject.GetComponent<DiceShaker>().ShakeRoller();
								// With all six dice kept there is nothing to roll, so the board
								// restarts with six fresh dice.
								RollFromBegining();
								gameObject.GetComponent<ScoreHandler>().SetCurrentTurnFixedScore();
							}
						}
						else
						{
							// Reached when the roller is clicked while the status is neither READY
							// nor ELIGIBLE.
							LoadPopUp(_goChooseDice);
						}
					 }
				}
			}	
			

			
			
			
	}
		
	public void SetNextRoll()
	{
		if(gameObject.GetComponent<RollManager>().eRollStatus == RollStatus.eROLL_ELIGIBLE )
		{
			NextRoll();
		}

	}
	
	//to collect the score
	public void SetCollect()
	{
		// Collecting needs a scoring pick (ELIGIBLE), or a pending free roll whose board was just
		// reset to READY.
		if(gameObject.GetComponent<RollManager>().eRollStatus == RollStatus.eROLL_ELIGIBLE || (mbFreeRoll && (gameObject.GetComponent<RollManager>().eRollStatus == RollStatus.eROLL_READY)))
		{
			if(gameObject.GetComponent<ScoreHandler>().GetTurnScore() >= 300)
			{
				mbFreeRoll = false;
				gameObject.GetComponent<ScoreHandler>().StoreScoreInArray();
				gameObject.GetComponent<ScoreHandler>().InitializeTurnScore();
				//increaseTurnNo
				SetNextTurn();
				RollFromBegining();
			}
			else
			{
				Debug.Log("Less Than 300");
				LoadPopUp(_goNeed300);
			}
			

		}
		else
		{
			LoadPopUp(_goCannotCollect);
		}
		
	}

	
	// if the dice is clicked it's checked weather it's inside the tile or not , and sets respective value.
	void DiceClicked(GameObject goDice)
	{
		CEffectsPlayer.Instance.Play (Common.SFX_DiceSelect, 1.0f);
		if(goDice.GetComponent<Dice>().InTile)
		{
			Vector2 tmpSendVec = goDice.GetComponent<Dice>().TileIndex;
			// Only dice kept during the current roll can be returned. Dice in earlier rows stay
			// locked, and clicking them changes no dice.
			if(tmpSendVec.x == (gameObject.GetComponent<RollManager>().GetRollNo() - 1))
			{
				miNoofDiceToRoll ++;		
				goDice.GetComponent<Dice>().InTile = false;
				goDice.GetComponent<Dice>().ResetToSettledPos();
				mgoTileManager.GetComponent<TileManager>().RemoveDiceFromTile(goDice);				
			}
		}
		else
		{
			miNoofDiceToRoll -- ;
			goDice.GetComponent<Dice>().InTile = true;
			mgoTileManager.GetComponent<TileManager>().SetDiceToTile(goDice);
		}
		
			//check if more than 1 pair is selected
		
		List<GameObject> goTempList = new List<GameObject>();
		
		
		int i ;
		//for checking how many dices have been selected in tile
		for(i = 0; i < 6; i++ )
		{
			
			// InPair is cleared for the current row's dice before the check, so the pair test
			// below sees only marks made after this point.
			if(mgoDiceArray[i].GetComponent<Dice>().InTile == true)
			{
				
				Vector2 vec2 = mgoDiceArray[i].GetComponent<Dice>().TileIndex;
				
				if((int)vec2.x == gameObject.GetComponent<RollManager>().GetRollNo() -1 )
				{
					mgoDiceArray[i].GetComponent<Dice>().InPair = false;
					goTempList.Add(mgoDiceArray[i]);
				}
			}
		
		}
		Debug.Log(goTempList.Count);
		goTempList.Sort((GameObject x,GameObject y) => x.GetComponent<Dice>().GetDiceNo().CompareTo(y.GetComponent<Dice>().GetDiceNo()));
		
		List<stPairValue> stPair = mgoTileManager.GetComponent<TileManager>().CheckFarkleCondition(goTempList);
		
		
		// The score is rebuilt from the whole current row on every click and then handed to
		// ScoreHandler.
		int iScore = 0;
			for(int k = 0; k < stPair.Count; k++)
			{
				Debug.Log(stPair[k].iPairType + "  " + stPair[k].iPairValue);
				
				if(stPair[k].iPairType == (int)eFarklie.GLASS_FARKLIE)
				{
					iScore += 1500;
				}
				if(stPair[k].iPairType == (int)eFarklie.FARKLIE)
				{
					iScore += 750;
				}
				if(stPair[k].iPairType == (int)eFarklie.TRIPLE_GLASS_ONES)
				{
					iScore += 100;
				}
				
				if(stPair[k].iPairType == (int)eFarklie.DOUBLE_GLASS_ONES)
				{
					iScore += 50;
				}
				
				if( stPair[k].iPairType == (int)eFarklie.SIX_OF_A_KIND ||
					stPair[k].iPairType == (int)eFarklie.FIVE_OF_A_KIND ||
					stPair[k].iPairType == (int)eFarklie.FOUR_OF_A_KIND ||
					stPair[k].iPairType == (int)eFarklie.THREE_OF_A_KIND 
					)
					
				{
					if(stPair[k].iPairValue == 1)
					{
						// N of a kind scores face x 100 x (N - 2), with 1s worth 1000 per step.
						// Three 4s give 400, four 3s give 600, six 2s give 800 and three 1s give
						// 1000.
						iScore += ((stPair[k].iPairValue * 1000) * (stPair[k].iPairType - 2));
					}
					else
					{
						iScore += ((stPair[k].iPairValue  *100) *  (stPair[k].iPairType - 2));
					}
				}
				
			}		
		
		Debug.Log("Score == >" + iScore);
		gameObject.GetComponent<ScoreHandler>().SetCurrentRollScore(iScore);
		
		bool bpairStatus = true;
		//checking pairs fullfilled or not
		if(stPair.Count > 0)
		{
			//find weather a farkie has been there or not
			for (int x = 0;x < stPair.Count ; x++)
			{
				// Straight, triple-pair and six-of-a-kind groups make the pick eligible outright;
				// any other group needs every kept die in the row to be InPair. The status is
				// written for each group in turn, so the last group's result stands.
				if(	stPair[x].iPairType == (int)eFarklie.GLASS_FARKLIE || 
					stPair[x].iPairType == (int)eFarklie.FARKLIE ||
					stPair[x].iPairType == (int)eFarklie.SIX_OF_A_KIND
					)
				{
					bpairStatus = true;
				}
				else
				{
					for(int y = 0 ; y < goTempList.Count ;y++)
					{
						if(goTempList[y].GetComponent<Dice>().InPair == false || goTempList[y].GetComponent<Dice>().InTile == false)
						{
							bpairStatus = false;
						}
					}
				}
				

				
				if(bpairStatus)
				{
					gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_ELIGIBLE;
				}	
				else
				{
					gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_COMPLELTE;
				}
				
			}
		}
		else
		{
			// Nothing kept scores, so an earlier valid pick no longer counts.
			gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_COMPLELTE;
		}
		
		
			//to check if free roll popup should be on
		if(miNoofDiceToRoll == 0 && gameObject.GetComponent<RollManager>().eRollStatus == RollStatus.eROLL_ELIGIBLE)
		{
			// All six dice scored, so a free-roll popup appears, the board is reset, and
			// mbFreeRoll still lets the turn be collected.
			mbFreeRoll = true;
			LoadPopUp(_goFreeRoll);
			RollFromBegining();
		}
				
		
	}
	
	public void DiceRollComplete()
	{
		// Only the call that brings the countdown to zero evaluates the roll; earlier calls just
		// decrement it.
		miNoofDiceRolled --;
		if(miNoofDiceRolled == 0)
		{
			gameObject.GetComponent<RollManager>().eRollStatus = RollStatus.eROLL_COMPLELTE;
			//check for possibility
			List<GameObject> goTempList = new List<GameObject>();
			int i ;
			
			for(i = 0; i < 6; i++ )
			{
				
				// Only the dice left free, the ones just rolled, are checked for a scoring group.
				if(mgoDiceArray[i].GetComponent<Dice>().InTile == false)
				{
					goTempList.Add(mgoDiceArray[i]);
				}
			}
			
			
			goTempList.Sort((GameObject x,GameObject y) => x.GetComponent<Dice>().GetDiceNo().CompareTo(y.GetComponent<Dice>().GetDiceNo()));
			List<stPairValue> stPair = mgoTileManager.GetComponent<TileManager>().CheckFarkleCondition(goTempList);
			
			Debug.Log("stPair = " + stPair);
			//if stPair is empty farkie start-----------------
			if(stPair.Count <= 0)
			{
				// No scoring group means a farkle: ScoreHandler records it, the turn score is
				// stored, the turn advances and the board resets.
				Debug.Log ("Farkle");
				LoadPopUp(_goFarklePoUp);
				// Invoke finds ShowFullAd by name half a second later, so renaming that method
				// stops the ad without any error.
				Invoke ("ShowFullAd",0.5f);
				gameObject.GetComponent<ScoreHandler>().OnFarkle();
				gameObject.GetComponent<ScoreHandler>().StoreScoreInArray();
				SetNextTurn();
				RollFromBegining();
			}
			
			for(int j = 0; j < stPair.Count; j++)
			{
				Debug.Log(stPair[j].iPairType + "  " + stPair[j].iPairValue);
			}
			//if stPair is empty end -------------------------
		}
		
	}
	
	void ShowFullAd()
	{
		CAdmobHelper.Instance.ShowInterstitialAds();
		
	}
	
	void SetNextTurn()
	{
		gameObject.GetComponent<RollManager>().SetTurnNo(gameObject.GetComponent<RollManager>().GetTurnNo() + 1);
	}
	
	void OnDestroy()
	{
		// The roller and the popup were instantiated without a parent, so they outlive this object
		// unless destroyed here; the dice are children and go with it.
		if(mgoRoller != null)
		{
			Destroy(mgoRoller);
		}
		if(mgoPopUp != null)
		{
			Destroy(mgoPopUp);
		}
	}
}
