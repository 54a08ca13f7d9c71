using UnityEngine;

/// <summary>
/// Sign-in, leaderboards, the rate prompt and sharing.
/// </summary>
public class CSocialHandler : MonoBehaviour
{
	static CSocialHandler _Instance;

	public static CSocialHandler Instance
	{
		get
		{
			if (_Instance == null)
			{
				GameObject go = new GameObject("CSocialHandler");
				_Instance = go.AddComponent<CSocialHandler>();
				DontDestroyOnLoad(go);
			}
			return _Instance;
		}
	}

	public void Initialize()
	{
		Social.localUser.Authenticate(delegate(bool success) {
			Debug.Log("Signed in: " + success);
		});
	}

	public void ReportScore(long lScore, string strBoardId, System.Action<bool> callback)
	{
		Social.ReportScore(lScore, strBoardId, delegate(bool success) {
			if (callback != null)
				callback(success);
		});
	}

	public void ShowLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// Called at each game over: the player is asked to rate the game once every MaxRateWaitCount game
	/// overs, which starts at the stored "RateCount", until the positive answer.
	/// </summary>
	public void CheckRatePopUp()
	{
		if (PlayerPrefs.GetInt(Common.RateGameCompleted) == 1)
			return;

		int iMaxWait = PlayerPrefs.GetInt(Common.MaxRateWaitCount, PlayerPrefs.GetInt("RateCount"));
		int iWait = PlayerPrefs.GetInt(Common.RateWaitCount) + 1;
		if (iWait >= iMaxWait)
		{
			iWait = 0;
			AndroidNativeDialogueData dialog = new AndroidNativeDialogueData();
			dialog._Title = Common.RateGameTitle;
			dialog._Message = Common.RateGameMessage;
			dialog._ButtonPositive = "RATE";
			dialog._ButtonNegative = "LATER";
			dialog._PositiveResponse = OnRate;
			AndroidNativeDialogue.CreateNewDialogue(dialog);
		}
		PlayerPrefs.SetInt(Common.RateWaitCount, iWait);
		PlayerPrefs.SetInt(Common.MaxRateWaitCount, iMaxWait);
		PlayerPrefs.Save();
	}

	void OnRate()
	{
		PlayerPrefs.SetInt(Common.RateGameCompleted, 1);
		PlayerPrefs.Save();
		Application.OpenURL(Common.RateGameLink);
	}

	/// <summary>
	/// Shares through the device's mail link.
	/// </summary>
	public void DoShare()
	{
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString(Common.ShareGameTitle) + "&body=" + System.Uri.EscapeDataString(Common.ShareGameMessage));
	}
}
