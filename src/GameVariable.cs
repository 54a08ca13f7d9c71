using UnityEngine;

/// <summary>
/// Game state: - Game,Pause,Game Over
/// </summary>

public enum eGameState
{
	e_GAME,
	e_PAUSE,
	e_GAMEOVER,
	e_WIN,
	GAME_STATE_PLAY = e_GAME,
	GAME_STATE_PAUSE = e_PAUSE,
}

public enum eModeType
{
	e_FREE_STYLE,
	e_TARGET_SCORE,
	e_REVERSE_BOXING,
	e_FIVE_DICES,
	e_SINGLE_TILE,
	// As the "GameMode" pref stores them: 1 free, 2 bet.
	MODE_NORMAL = 1,
	MODE_BET = 2,
}

public enum eBetType
{
	e_LOW,
	e_MID,
	e_HIGH,
	// BetMenu's pages, in their order.
	BET_WINTER_CLUB = 0,
	BET_DOWNTOWN,
	BET_BEACH_HOUSE,
	BET_TOKYO_CITY,
	BET_VEGAS_CASINO,
	BET_HIDEOUT_CAFE,
	BET_DOUBLE_CHIPS,
}

/// <summary>
/// A scoring group found by TileManager.CheckFarkleCondition.
/// </summary>
public struct stPairValue
{
	public int iPairType;
	public int iPairValue;
	public int iProcessedDiceNo;
}

/// <summary>
/// Pair types of CheckFarkleCondition: N equal dice are type N.
/// </summary>
public enum eFarkle
{
	StrightFarkle = 7,
	TripleTriplePairSame = 8,
}

/// <summary>
/// The same pair types as DiceManager scores them.
/// </summary>
public enum eFarklie
{
	TRIPLE_GLASS_ONES = 1,	// a single 1: 100
	DOUBLE_GLASS_ONES = 2,	// a single 5: 50
	THREE_OF_A_KIND = 3,
	FOUR_OF_A_KIND = 4,
	FIVE_OF_A_KIND = 5,
	SIX_OF_A_KIND = 6,
	GLASS_FARKLIE = eFarkle.StrightFarkle,	// 1500
	FARKLIE = eFarkle.TripleTriplePairSame,	// 750
}

public class GameVariable
{
	public static eModeType Game_Mode = eModeType.e_FREE_STYLE;
	
	public static eGameState GameState = eGameState.e_GAME;
	public static eBetType BetType = eBetType.e_LOW;
	
	/// <summary>
	/// Points a player must reach to win in target-score mode.
	/// </summary>
	public static int Target_Score = 5000;
	
	public static int Game_Prize = 750;
	public static int Game_Entry = 500;
	
	/// <summary>
	/// Scales the prize; 1.0 leaves Game_Prize unchanged.
	/// </summary>
	public static float Prize_Multiplier = 1.0f;
	
}
