/*
 * Drives the score panel of a ten-turn game: one row per turn inside a scroll list, plus labels
 * for the total, best or target score, and bet and prize. The instance registers itself in
 * `CRegister` on Awake and clears it on destroy, which is how the score logic finds it.
 * `AddScoreSlot` moves the "Current" marker down one row. `SetTurnScore` writes a turn's text, and
 * -1 stands for a farkle. `RestartGame` clears every row and label. `ScoreHandler.Start` calls it,
 * so this component must already be awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameAreaScores : MonoBehaviour
{
    public GameObject _goTotalScore;
    public GameObject _goTopScore;
    public GameObject _goBetAmount;
    public GameObject _goPrizeAmount;
    public GameObject _ScoreText;
    public Button _goRule;
    public GameObject[] _goTurnScoreArray;
    private GameObject mgoDiceManager;
    public ScrollRect _ScrollRect;
    /// <summary>
    /// Index of the row that holds the "Current" marker. It starts at 1 because the first
    /// `AddScoreSlot` call moves the marker from row 0 to row 1.
    /// </summary>
    int _iTurnNo = 1;
	// Use this for initialization

    void Awake()
    {
        CRegister._GameAreaScores = this;
    }
	void Start ()
    {
        SetTopScore();
        _ScrollRect.verticalNormalizedPosition = 1f;
	}
    /// <summary>
    /// Preconditions: the content must have a child at index `_iTurnNo`, and each row must contain
    /// children named "Current" and "Previous", otherwise `Find` returns null and the line throws.
    /// </summary>
    public void AddScoreSlot()
    {
        _ScrollRect.content.GetChild(_iTurnNo - 1).Find("Current").gameObject.SetActive(false);
        _ScrollRect.content.GetChild(_iTurnNo - 1).Find("Previous").gameObject.SetActive(true);
        _ScrollRect.content.GetChild(_iTurnNo).Find("Current").gameObject.SetActive(true);
        _iTurnNo++;
        // The scroll target depends on the new row index. For example, 5 becomes 6 and scrolls to
        // 0.8, and each later row drops 0.2 until row 10 reaches the bottom (0). Rows 2 to 5 and
        // anything past 10 fall to the default, which is the top.
        switch(_iTurnNo)
        {
            case 6:
                _ScrollRect.verticalNormalizedPosition = 0.8f;
                break;
            case 7:
                _ScrollRect.verticalNormalizedPosition = 0.6f;
                break;
            case 8:
                _ScrollRect.verticalNormalizedPosition = 0.4f;
                break;
            case 9:
                _ScrollRect.verticalNormalizedPosition = 0.2f;
                break;
            case 10:
                _ScrollRect.verticalNormalizedPosition = 0f;
                break;
            default:
                _ScrollRect.verticalNormalizedPosition = 1f;
                break;
        }

    }
    public void SetTotalScore(int iScore)
    {
        _goTotalScore.GetComponent<Text>().text = string.Empty + iScore;
    }
    public void SetTopScore()
    {
        string strText = string.Empty;
        // Normal mode shows the stored best score and blanks the bet and prize labels. Any other
        // mode value shows the target, bet and prize from `GameVariable`.
        if(PlayerPrefs.GetInt("GameMode") == (int)eModeType.MODE_NORMAL)
        {
            strText = "Best : " + PlayerPrefs.GetInt("HighScore");
            _goBetAmount.GetComponent<Text>().text = string.Empty;
            _goPrizeAmount.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            strText = "Target : " + GameVariable.Target_Score;
            _goBetAmount.GetComponent<Text>().text = "Bet : "+ GameVariable.Game_Entry;
            _goPrizeAmount.GetComponent<Text>().text = "Prize : " + GameVariable.Game_Prize;
        }

        _goTopScore.GetComponent<Text>().text = strText;
    }
    public void SetTurnScore(int iTurnNo, int iScore)
    {
        string strValue = string.Empty + iScore;
        // -1 marks a farkle. `ScoreHandler.OnFarkle` calls this before it resets its count, so on
        // the third farkle in a row the count still reads 3 or more here, and the -500 text shows.
        if (iScore == -1)
        {
            if (CRegister._DiceManager.GetComponent<ScoreHandler>().GetFarkleNo() >= 3)
            {
                strValue = "Farkle -500";

                // Spawns a floating "-500" label on the total-score label, then starts its
                // animation with a downward move of one unit.
                GameObject goScoreText = Instantiate(_ScoreText);
                goScoreText.transform.SetParent(_goTotalScore.transform);
                goScoreText.transform.localScale = new Vector3(1f, 1f, 1f);
                goScoreText.transform.position = new Vector3(_goTotalScore.transform.position.x, _goTotalScore.transform.position.y, _goTotalScore.transform.position.z);
                Text txt = goScoreText.GetComponent<Text>();
                if (txt != null)
                {
                    txt.text = "-500";
                }
                ScoreTextAnimation textAnimation = goScoreText.GetComponent<ScoreTextAnimation>();
                textAnimation._MoveByAmount = new Vector3(0f, -1f, 0f);
                if (textAnimation != null)
                {
                    textAnimation.BeginAnimation(null);
                }

            }
            else
            {
                strValue = "Farkle";
            }

        }

        GameObject goCurrent = _ScrollRect.content.GetChild(iTurnNo).Find("Current").gameObject;
        // A farkle never turns the marker on. A row that was already highlighted stays
        // highlighted.
        if (goCurrent.activeSelf== false)
        {
            if (iScore != -1)
                goCurrent.SetActive(true);
        }

        _goTurnScoreArray[iTurnNo].GetComponent<Text>().text = strValue;

    }
    void OnDestroy()
    {
        CRegister._GameAreaScores = null;
    }
    public void RestartGame()
    {
        _iTurnNo = 1;
        GameVariable.GameState = eGameState.GAME_STATE_PLAY;
        _ScrollRect.verticalNormalizedPosition = 1f;
        // Runs once per turn-score label and indexes content children by the same position. The
        // content therefore needs at least as many rows as the array has entries.
        for (int i = 0; i < _goTurnScoreArray.Length; i++)
        {
            _goTurnScoreArray[i].GetComponent<Text>().text = string.Empty;
            GameObject goCurrent = _ScrollRect.content.GetChild(i).Find("Current").gameObject;
            if(goCurrent.activeSelf)
            {
                goCurrent.SetActive(false);
            }
            GameObject goPrevious = _ScrollRect.content.GetChild(i).Find("Previous").gameObject;
            if (goPrevious.activeSelf)
            {
                goPrevious.SetActive(false);
            }
        }
        _goTotalScore.GetComponent<Text>().text = string.Empty;
        // Refreshed here because the game mode, and with it the target, bet and prize, may have
        // changed since `Start`.
        SetTopScore();

    }
}
