// Stand-in for sign-in and leaderboards (UnityEngine.Social, UnityEngine.SocialPlatforms): a local
// player signs in at once, each board keeps its best score, and the boards are printed when shown.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unity's ILocalUser also has friends, underage and the IUserProfile members; this stub keeps
	/// only the sign-in state and Authenticate.
	/// </summary>
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform { }
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("[Social] signed in");
				callback(true);
			}
		}

		static LocalUser sUser = new LocalUser();
		static SortedDictionary<string, long> sBoards = new SortedDictionary<string, long>();

		public static ILocalUser localUser { get { return sUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (sUser.authenticated && (!sBoards.TryGetValue(board, out best) || score > best))
				sBoards[board] = score;
			callback(sUser.authenticated);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("[Leaderboard]" + (sBoards.Count == 0 ? " no scores" : ""));
			foreach (KeyValuePair<string, long> board in sBoards)
				Debug.Log("  " + board.Key + ": " + board.Value);
		}
	}
}
