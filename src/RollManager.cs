/*
 * Holds the current roll number, turn number and roll status. `Start` resets both counters to 0.
 * `ScoreHandler` reads the turn number to pick the score row and to detect the last turn.
 */
using UnityEngine;
using Assets.Scripts.EventHandler;

public class RollManager : MonoBehaviour 
{
    public RollStatus meRollStatus;
    public int miRollNo;
    public int miTurnNo;
	// Use this for initialization
	void Start ()
	{
        this.miRollNo = 0;
        this.miTurnNo = 0;
	}
    public void SetRollNo(int iNo)
    {
        miRollNo = iNo;
    }
    public int GetRollNo()
    {
        return miRollNo;
    }
    public void SetTurnNo(int iNo)
    {
        miTurnNo = iNo;
        Debug.Log("Turn No = " +miTurnNo);
    }
    public int GetTurnNo()
    {
        return miTurnNo;
    }
    public RollStatus eRollStatus { get { return meRollStatus; } set { meRollStatus = value; } }
}
