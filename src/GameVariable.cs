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
}

public enum eModeType
{
	e_FREE_STYLE,
	e_TARGET_SCORE,
	e_REVERSE_BOXING,
	e_FIVE_DICES,
	e_SINGLE_TILE,
}

public enum eBetType
{
	e_LOW,
	e_MID,
	e_HIGH,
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
