/*
 * Keeps the scores of a ten-turn game. A roll score stacks on the points already set aside this
 * turn, and the turn score stacks on the banked total. Every change is pushed to `GameAreaScores`.
 * The handler counts farkles for a 500-point penalty, and after banking turn 9 it settles bet-mode
 * chips in `PlayerPrefs` and switches screens.
 */
using UnityEngine;

public class ScoreHandler : MonoBehaviour 
{
    /// <summary>
    /// Final score of each banked turn, indexed by turn number 0 to 9.
    /// </summary>
    public int[] miTurnScoreArray = new int[10];
    [HideInInspector]
    public int miCurrentTurnScore;
    public int miTotalScore;
    /// <summary>
    /// Banked total. `miTotalScore` equals this plus the unbanked current turn.
    /// </summary>
    public int miTotalFixedScore;
    public GameAreaUI _GameAreaUI;
    private int miCurrentRollScore;
    private int miCurrentTurnFixedScore;
    int miFarkle;
    private string NextScreen;
    
	// Use this for initialization
	void Start ()
	{
        miCurrentRollScore = 0;
        miCurrentTurnFixedScore = 0;
        miCurrentTurnScore = 0;
        miTotalScore = 0;
        miTotalFixedScore = 0;

        // Relies on `GameAreaScores` having registered itself in its Awake before this Start runs.
        CRegister._GameAreaScores.RestartGame();

	}

    public void OnFarkle()
    {
        
        InitializeTurnScore();

        if (miCurrentTurnScore == 0)
        {      
            miFarkle++;
            Debug.Log("FarkleCount" + miFarkle);
        }
        else
        {
            miFarkle = 0;
        }

        CRegister._GameAreaScores.SetTurnScore(gameObject.GetComponent<RollManager>().GetTurnNo(), -1);
        
        // On the third counted farkle, 500 is taken from the banked total and the count restarts
        // at 0.
        if (miFarkle >= 3)
        {
            miTotalFixedScore -= 500;
            miFarkle = 0;
        }
   
    }
    public void InitializeTurnScore()
    {
        miCurrentRollScore = 0;
        miCurrentTurnFixedScore = 0;
        miCurrentTurnScore = 0;
        // No slot is added from turn 9 onward, so the marker stops at the last row.
        if (gameObject.GetComponent<RollManager>().GetTurnNo() < 9)
        {
            CRegister._GameAreaScores.AddScoreSlot();
        }

    }
    public void SetCurrentRollScore(int iScore)
    {
        miCurrentRollScore = iScore;
        Debug.Log("CurrentRollScore = " + miCurrentRollScore);
        // Example: banked 1000, set aside this turn 300, roll 150. That gives a turn score of 450
        // and a total of 1450.
        miCurrentTurnScore = miCurrentTurnFixedScore + miCurrentRollScore;
        miTotalScore = miTotalFixedScore + miCurrentTurnScore;
        CRegister._GameAreaScores.SetTotalScore(miTotalScore);
        CRegister._GameAreaScores.SetTurnScore(gameObject.GetComponent<RollManager>().GetTurnNo(), miCurrentTurnScore); 
    }

    /// <summary>
    /// Folds the last roll score into this turn's set-aside points. It must follow
    /// `SetCurrentRollScore` for the kept roll, and a second call adds the same roll again.
    /// </summary>
    public void SetCurrentTurnFixedScore()
    {
        miCurrentTurnFixedScore += miCurrentRollScore;
        Debug.Log("CurrentTurnFixedScore = " + miCurrentTurnFixedScore);
    }
    public void StoreScoreInArray()
    {

        if (miCurrentTurnScore > 0)
        {
            miFarkle = 0;
        }
     
        miTotalFixedScore += miCurrentTurnScore;
        miTotalScore = miTotalFixedScore;
        // Turn 9 is the last of the ten turns, so banking it ends the game.
        int iTurnNo = gameObject.GetComponent<RollManager>().GetTurnNo();
        miTurnScoreArray[iTurnNo] = miCurrentTurnScore;

        Debug.Log("TotalScore = " + miTotalFixedScore);
        CRegister._GameAreaScores.SetTotalScore(miTotalScore);

        if (iTurnNo == 9)
        {
            Debug.Log("GameOver");
            OnGameOver();
            gameObject.GetComponent<DiceManager>().SetGameOver();
        }
    }

    public int GetFarkleNo()
    {
        return miFarkle;
    }
    void OnGameOver()
    {
        // Normal mode goes to the plain game-over screen. Bet mode wins when the banked total
        // reaches the target: the prize is added to `ChipsCount` and `WonChips` records the gain.
        // On a loss, `WonChips` stores minus the bet and `ChipsCount` is left unchanged here. Any
        // other mode value does nothing.
        if (PlayerPrefs.GetInt("GameMode") == (int)eModeType.MODE_NORMAL)
        {
         NextScreen = "GameOver";
         UICanvasHandler.Instance.CloseScreen("GameAreaUI", OnScreenClosed, true);
        }
        else if (PlayerPrefs.GetInt("GameMode") == (int)eModeType.MODE_BET)
        {
            int iBetAmount = GameVariable.Game_Entry;
            int iPrizeAmount = GameVariable.Game_Prize;
            if (miTotalFixedScore >= GameVariable.Target_Score)
            {
                PlayerPrefs.SetInt("ChipsCount", PlayerPrefs.GetInt("ChipsCount") + iPrizeAmount);
                PlayerPrefs.SetInt("WonChips", iPrizeAmount);
                PlayerPrefs.Save();
                Debug.Log("WonChips" + iPrizeAmount);
            }
            else
            {
                PlayerPrefs.SetInt("WonChips", -iBetAmount);
                PlayerPrefs.Save();
                Debug.Log("LostChips" + iBetAmount);
            }
            NextScreen = "BetGameOver";
            UICanvasHandler.Instance.CloseScreen("GameAreaUI", OnScreenClosed, true);
        }  
    }
    /// <summary>
    /// Callback from `CloseScreen`. `NextScreen` was set before the close began.
    /// </summary>
    void OnScreenClosed()
    {
        UICanvasHandler.Instance.DestroyScreen(_GameAreaUI.gameObject);
        UICanvasHandler.Instance.LoadScreen(NextScreen, null, true);
    }
    /// <summary>
    /// Returns the banked total, which excludes an unbanked current turn.
    /// </summary>
    public int GetTotalScore()
    {
        return miTotalFixedScore;
    }
    /// <summary>
    /// Sets only the running total. The next `SetCurrentRollScore` or `StoreScoreInArray`
    /// recomputes it.
    /// </summary>
    public void SetTotalScore(int iScore)
    {
        miTotalScore = iScore;
    }
    public int GetTurnScore()
    {
        return miCurrentTurnScore;
    }
    public void SetHUDScreen(GameObject goHUDScreen)
    {
        _GameAreaUI = goHUDScreen.GetComponent<GameAreaUI>();
    }
}
