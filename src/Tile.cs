/*
 * Holds one board slot's state: its (row, position) index, its slot number in TileManager's array,
 * the dice face placed on it (-1 when empty) and the dice object itself.
 */
using UnityEngine;

public class Tile : MonoBehaviour
{

	GameObject mgoDice;

	public Vector2 mvTileIndex;
	public int miTileValue;

	public int miTileArrNo = -1;

	void Start ()
	{
		miTileValue = -1;
	}



	public Vector2 TileIndex
	{
		get{
			return mvTileIndex;
		}
		set{
			mvTileIndex = value;
		}
	}

	public int TileValue
	{
		get{
			return miTileValue;
		}
		set{
			miTileValue = value;
		}
	}

	public int TileArrNo
	{
		get{
			return miTileArrNo;
		}
		set{
			miTileArrNo = value;
		}
	}

	public GameObject DiceInTile
	{
		get{
			return mgoDice;
		}
		set{
			mgoDice = value;
		}
	}
}
