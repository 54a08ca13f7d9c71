/*
 * Builds a triangular board of 21 tiles and places dice in the row for the current roll.
 * SetDiceToTile puts a dice on the first free tile of that row and RemoveDiceFromTile frees its
 * tile. Both then call SetDiceInTilesByCondition, which reorders the row's dice by face value.
 * SetDiceManager must be called first, since these methods read the roll number from its
 * RollManager. CheckFarkleCondition separately scores a list of dice and returns stPairValue
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileManager : MonoBehaviour
{
	public GameObject _goTile;

	Vector3 mvInitialTilePos;

	GameObject mgoDiceManager;

	public float fXspace;
	public float fYspace;
	/// <summary>
	/// 21 = 6+5+4+3+2+1 tiles, stored in row order; each array index equals that tile's TileArrNo.
	/// </summary>
	public GameObject[] mgoArrTile=new GameObject[21];

	// Use this for initialization
	void Start ()
	{
		// The template tile's position becomes the origin for the start of every row.
		mvInitialTilePos = _goTile.transform.position;
		CreateTile ();
	}

	public void SetDiceManager(GameObject goDiceManager)
	{
		mgoDiceManager = goDiceManager;
	}

	/// <summary>
	/// The old children are destroyed and the array entries are overwritten by the new tiles.
	/// </summary>
	public void ResetTiles()
	{
		foreach(Transform t in gameObject.transform)
		{
			Destroy(t.gameObject);
		}

		CreateTile ();
	}

	public void CreateTile()
	{
		Vector3 tempInitVector = mvInitialTilePos;

		int iIndex=0;
		// Row i holds 6-i tiles, and each row restarts at the origin x and moves by fYspace on y.
		// For example, row 2 gets indexes (2,0) to (2,3) and array numbers 11 to 14.
		for (int i=0; i<6; i++)
		{
		
			for (int j=i; j<6; j++) 
			{
				GameObject goTile =Instantiate(_goTile);
				goTile.transform.position=tempInitVector;
				goTile.GetComponent<Tile>().TileIndex=new Vector2 (i,j-i);
				goTile.GetComponent<Tile>().TileArrNo=iIndex;

				goTile.transform.parent=this.gameObject.transform;
				mgoArrTile[iIndex]=goTile;
				tempInitVector.x=tempInitVector.x+fXspace;
				iIndex=iIndex+1;
			}

			tempInitVector.x = mvInitialTilePos.x;
			tempInitVector.y=tempInitVector.y+fYspace;
		}
	}

	public void SetDiceToTile(GameObject goDice)
	{
		// Roll 1 uses row 0 (six tiles), roll 2 uses row 1, and so on.
		int iXindex = mgoDiceManager.GetComponent<RollManager> ().GetRollNo () - 1;
		for (int i=0; i<mgoArrTile.Length; i++)
		{
			Tile tmpTile=mgoArrTile[i].GetComponent<Tile>();
			
			// Takes the first empty tile in that row; if the row is full, the method returns
			// without placing anything.
			if(tmpTile.TileIndex.x==iXindex && tmpTile.TileValue == -1)
			{
				// Made kinematic so physics no longer moves the placed dice.
				goDice.GetComponent<Rigidbody>().isKinematic=true;
				Vector3 tmpDiceToTilePos=tmpTile.gameObject.transform.position;
				tmpDiceToTilePos.z=tmpDiceToTilePos.z-2.0f;
				goDice.transform.position=tmpDiceToTilePos;
				tmpTile.TileValue=goDice.GetComponent<Dice>().GetDiceNo();
				tmpTile.DiceInTile=goDice;
				// Sets a fixed rotation for each face value; values outside 1 to 6 keep the
				// current rotation.
				switch(tmpTile.TileValue)
				{
				case 1 : goDice.transform.eulerAngles=new Vector3(0.0f,270.0f,90.0f);break;
				case 2 : goDice.transform.eulerAngles=new Vector3(90.0f,90.0f,0.0f);break;
				case 3 : goDice.transform.eulerAngles=new Vector3(0.0f,180.0f,180.0f);break;
				case 4 : goDice.transform.eulerAngles=new Vector3(0.0f,0.0f,270.0f);break;
				case 5 : goDice.transform.eulerAngles=new Vector3(0.0f,90.0f,180.0f);break;
				case 6 : goDice.transform.eulerAngles=new Vector3(90.0f,0.0f,0.0f);break;
				}
				
				goDice.GetComponent<Dice>().TileIndex=tmpTile.TileIndex;
				goDice.GetComponent<Dice>().TileArrNo=i;


				SetDiceInTilesByCondition();
				return;
			}
		}
	}

	public void RemoveDiceFromTile(GameObject goDice)
	{
		for (int i=0; i<mgoArrTile.Length; i++)
		{
			Tile tmpTile=mgoArrTile[i].GetComponent<Tile>();
			// A dice that is not on a tile carries (-1,-1) and matches no tile.
			if(tmpTile.TileIndex.x==goDice.GetComponent<Dice>().TileIndex.x)
			{
				
				if(tmpTile.TileIndex.y==goDice.GetComponent<Dice>().TileIndex.y)
				{
					tmpTile.TileValue=-1;
					tmpTile.DiceInTile=null;
					goDice.GetComponent<Dice>().TileIndex=new Vector2(-1.0f,-1.0f);
					goDice.GetComponent<Dice>().TileArrNo=-1;
					
					SetDiceInTilesByCondition();
					
					return;
				}
			}
		}
	}

	/// <summary>
	/// Collects the row's tiles in array order and the dice on them, sorts the dice by face, clears
	/// only the tiles' values, then puts dice k on the first empty tile from position k on. Since
	/// every tile was just cleared, dice k lands on tile k. For example, faces 5,2,empty,1 become
	/// 1,2,5 on the first three tiles.
	/// </summary>
	public void SetDiceInTilesByCondition()
	{
		List<GameObject> lsTile=new List<GameObject>();
		List<GameObject> lsDiceInTile=new List<GameObject>();

		int iXindex = mgoDiceManager.GetComponent<RollManager> ().GetRollNo () - 1;
		for (int i=0; i<mgoArrTile.Length; i++)
		{
			Tile tmpTile=mgoArrTile[i].GetComponent<Tile>();
			if(tmpTile.TileIndex.x==iXindex)
			{
				lsTile.Add(tmpTile.gameObject);
				if(tmpTile.TileValue!=-1)
				{
					lsDiceInTile.Add(tmpTile.DiceInTile);
				}
			}
		}

		// List.Sort is not stable, so dice with equal faces may swap places.
		lsDiceInTile.Sort ((x,y)=>x.GetComponent<Dice>().GetDiceNo().CompareTo(y.GetComponent<Dice>().GetDiceNo()));
		
		for (int i=0; i<lsTile.Count; i++)
		{
			// Writes the field directly. DiceInTile is left as it was and is replaced only where a
			// dice is placed again.
			lsTile[i].GetComponent<Tile>().miTileValue=-1;
		}
		
		for (int i=1; i<=lsDiceInTile.Count; i++) 
		{
			bool bIsValueSet = false;
			GameObject goItems = lsDiceInTile[i - 1];
			
			for (int j = i; j <= lsTile.Count&&!bIsValueSet; j++) 
			{
				GameObject goTileItem = lsTile[j - 1];
				Tile T = goTileItem.GetComponent<Tile>();
				if (T.TileValue == -1)             // tile is empty
				{
					Vector3 tmpDiceToTilePos = T.gameObject.transform.position;
					tmpDiceToTilePos.z = tmpDiceToTilePos.z - 2.0f;
					goItems.transform.position = tmpDiceToTilePos;
					goItems.GetComponent<Dice> ().TileArrNo = T.TileArrNo;
					goItems.GetComponent<Dice> ().TileIndex = T.mvTileIndex;
					T.DiceInTile = goItems;
					T.TileValue = goItems.GetComponent<Dice> ().GetDiceNo ();
					bIsValueSet = true;
				}
			}
		}

	}

	/// <summary>
	/// For six dice, the straight and three-pair checks assume ascending face order, because they
	/// compare position i with face i+1 and compare neighbours. Dice counted in a group get InPair
	/// set so the singles pass skips them, and this method only ever sets InPair to true. An empty
	/// input, or one with nothing scoring, returns an empty list.
	/// </summary>
	public List<stPairValue> CheckFarkleCondition(List<GameObject> lsDiceList)
	{
		List<stPairValue> lsPairValue = new List<stPairValue>();
		int KindCount=-1;

		if (lsDiceList.Count == 6)
		{
			int i;
			for (i = 0; i < lsDiceList.Count; i++)
			{
				Dice D= lsDiceList[i].GetComponent<Dice>();
				int iVal=D.GetDiceNo();
				// Requires faces exactly 1 to 6 in order; the first mismatch resets KindCount and
				// stops the loop.
				if(iVal==(i+1))           // for stright    1 , 2 , 3 , 4 , 5 , 6
				{
					KindCount=(int)eFarkle.StrightFarkle;
					continue;
				}
				else
				{
					KindCount=-1;
					break;
				}
			}

			if(KindCount==(int)eFarkle.StrightFarkle)         // if stright found then return value
			{
				stPairValue tmpPair;
				tmpPair.iPairType=(int)eFarkle.StrightFarkle;
				tmpPair.iPairValue=0;
				tmpPair.iProcessedDiceNo=-1;
				lsPairValue.Add(tmpPair);
				return lsPairValue;
			}


			int iPreVal=-1;            // for tripleTriplePaySame
			// Dice 0, 2 and 4 must all differ, then dice 1, 3 and 5 must equal the die before
			// each. For example, 2,2,4,4,6,6 passes, while 2,2,2,2,4,4 fails the first test and is
			// counted as four of a kind below.
			if(lsDiceList[0].GetComponent<Dice>().GetDiceNo()!=lsDiceList[2].GetComponent<Dice>().GetDiceNo()&&
			   lsDiceList[0].GetComponent<Dice>().GetDiceNo()!=lsDiceList[4].GetComponent<Dice>().GetDiceNo()&&
			   lsDiceList[2].GetComponent<Dice>().GetDiceNo()!=lsDiceList[4].GetComponent<Dice>().GetDiceNo())
			{
				for(int k=1;k<=lsDiceList.Count;k++)
				{
					Dice D=lsDiceList[k-1].GetComponent<Dice>();
					int iVal= D.GetDiceNo();
					if(k%2==1)
					{
						iPreVal=iVal;
					}
					else
					{
						if(iPreVal!=iVal)
						{
							KindCount=-1;
							break;
						}
						else
						{
							KindCount=(int)eFarkle.TripleTriplePairSame;
						}
					}
				}
			}

			if(KindCount==(int)eFarkle.TripleTriplePairSame)         // if found then return value
			{
				stPairValue tmpPair;
				tmpPair.iPairType=(int)eFarkle.TripleTriplePairSame;
				tmpPair.iPairValue=0;
				tmpPair.iProcessedDiceNo=-1;
				lsPairValue.Add(tmpPair);
				return lsPairValue;
			}

		}


		// Counts how many dice share each die's face, itself included. Six of a kind returns at
		// once with that one entry. Groups of five, four or three add one entry per type and face,
		// because every die in the group yields the same pair. A count of two adds nothing.
		for (int i=0; i<lsDiceList.Count; i++) 
		{
			int iNoofKinds=1;
			Dice D=lsDiceList[i].GetComponent<Dice>();
			int iVal= D.GetDiceNo();

			for (int j=0; j<lsDiceList.Count; j++)
			{
				if(i==j)
				{
					continue;
				}
				else
				{
					Dice D1=lsDiceList[j].GetComponent<Dice>();
					int iVal1=D1.GetDiceNo();

					if(iVal==iVal1)
					{
						iNoofKinds++;
					}
				}
		
			}
			
			if(iNoofKinds==6)        // six dice same value
			{
				KindCount=6;
				stPairValue tmpPair;
				tmpPair.iPairType=KindCount;
				tmpPair.iPairValue=iVal;
				tmpPair.iProcessedDiceNo=i;
				lsPairValue.Add (tmpPair);
				return lsPairValue;
			}
			else if(iNoofKinds==5)      // five dice same value
			{
				Debug.Log ("iNoofKinds 5");
				KindCount=5;
				stPairValue tmpPair;
				tmpPair.iPairType=KindCount;
				tmpPair.iPairValue=iVal;
				tmpPair.iProcessedDiceNo=i;
				D.InPair=true;
				if(lsPairValue.Count>0)
				{
					bool bIsSamePairValueAvailable=false;
					for(int l=0;l<lsPairValue.Count;l++)
					{
						if(lsPairValue[l].iPairType==tmpPair.iPairType && lsPairValue[l].iPairValue==tmpPair.iPairValue)
						{
							bIsSamePairValueAvailable=true;
						}
					}

					if(!bIsSamePairValueAvailable)
					{
						lsPairValue.Add (tmpPair);
					}

				}
				else
				{
					lsPairValue.Add(tmpPair);
				}
			}
			else if(iNoofKinds==4)    // four dice same value
			{
				Debug.Log ("iNoofKinds 4");
				KindCount=4;
				stPairValue tmpPair;
				tmpPair.iPairType=KindCount;
				tmpPair.iPairValue=iVal;
				tmpPair.iProcessedDiceNo=i;
				D.InPair=true;
				if(lsPairValue.Count>0)
				{
					bool bIsSamePairValueAvailable=false;
					for(int l=0;l<lsPairValue.Count;l++)
					{
						if(lsPairValue[l].iPairType==tmpPair.iPairType && lsPairValue[l].iPairValue==tmpPair.iPairValue)
						{
							bIsSamePairValueAvailable=true;
						}
					}
					
					if(!bIsSamePairValueAvailable)
					{
						lsPairValue.Add (tmpPair);
					}
				}
				else
				{
					lsPairValue.Add(tmpPair);
				}
			}
			else if(iNoofKinds==3)   // three dice same value
			{
				KindCount=3;
				Debug.Log ("iNoofKinds 3");
				stPairValue tmpPair;
				tmpPair.iPairType=KindCount;
				tmpPair.iPairValue=iVal;
				tmpPair.iProcessedDiceNo=i;
				D.InPair=true;
				if(lsPairValue.Count>0)
				{
					bool bIsSamePairValueAvailable=false;
					for(int l=0;l<lsPairValue.Count;l++)
					{
						if(lsPairValue[l].iPairType==tmpPair.iPairType)
						{
							if(lsPairValue[l].iPairValue==tmpPair.iPairValue)
							{
								bIsSamePairValueAvailable=true;
							}
						}
					}
					
					if(!bIsSamePairValueAvailable)
					{
						lsPairValue.Add (tmpPair);
					}
				}
				else
				{
					lsPairValue.Add(tmpPair);
				}
			}
		}


		// Dice not in a group score singly: face 1 gives type 1 and face 5 gives type 2. For
		// example, 1,1,3,3,3,5 returns one type-3 entry, two type-1 entries and one type-2 entry.
		for (int j=0; j<lsDiceList.Count; j++) 
		{
			Dice D=lsDiceList[j].GetComponent<Dice>();
			int iVal= D.GetDiceNo();
			if(!D.InPair)
			{
				if(iVal==1)
				{
					Debug.Log ("One 1");
					KindCount=1;
					stPairValue tmpPair;
					tmpPair.iPairType=KindCount;
					tmpPair.iPairValue=iVal;
					tmpPair.iProcessedDiceNo=j;
					D.InPair=true;
					lsPairValue.Add (tmpPair);
				}
				else if(iVal==5)
				{
					Debug.Log ("One 5");
					KindCount=2;
					stPairValue tmpPair;
					tmpPair.iPairType=KindCount;
					tmpPair.iPairValue=iVal;
					tmpPair.iProcessedDiceNo=j;
					D.InPair=true;
					lsPairValue.Add (tmpPair);
				}
			}
		}
		Debug.Log ("stPairList Count = " + lsPairValue.Count);
		return lsPairValue;
	}

}
