/*
 * Holds static references to the shared GameAreaScores and DiceManager objects.
 */
using UnityEngine;


public class CRegister {
    public static GameAreaScores _GameAreaScores;
    public static DiceManager _DiceManager;

}
