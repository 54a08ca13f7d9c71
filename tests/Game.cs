using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Assets.Scripts.EventHandler;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does. Each test runs in a new load of the game and the stand-ins, so
/// that their statics start as in a new process; PlayerPrefs start from DeleteAll.
/// </summary>
static class Game
{
	class NewProcess : AssemblyLoadContext
	{
		public NewProcess() : base(true) { }

		protected override Assembly Load(AssemblyName name)
		{
			string[] own = { "UnityEngine", "Assembly-CSharp", "Tests" };
			return own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}
	}

	/// <summary>
	/// Runs the calling test again in a new load and returns true; false when already there.
	/// </summary>
	public static bool Isolate(object test, object[] args = null, [CallerMemberName] string method = null)
	{
		if (AssemblyLoadContext.GetLoadContext(typeof(Game).Assembly) != AssemblyLoadContext.Default)
			return false;
		Assembly tests = new NewProcess().LoadFromAssemblyName(typeof(Game).Assembly.GetName());
		object o = Activator.CreateInstance(tests.GetType(test.GetType().FullName));
		try
		{
			o.GetType().GetMethod(method).Invoke(o, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	public static void Launch(Action setup = null, float fSeconds = 4.0f)
	{
		PlayerPrefs.DeleteAll();
		if (setup != null)
			setup();
		Scenes.Register();
		Player.Start();
		Player.Run(fSeconds);
	}

	/// <summary>
	/// Runs commands of the start and returns what they print.
	/// </summary>
	public static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Player.Command));
	}

	public static string Show() { return Player.Describe(); }

	public static bool Printed(string text) { return Player.Output.Any(line => line.Contains(text)); }

	public static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	public static DiceManager Dice { get { return CRegister._DiceManager; } }

	public static RollManager Rolls { get { return Dice.GetComponent<RollManager>(); } }

	public static ScoreHandler Score { get { return Dice.GetComponent<ScoreHandler>(); } }

	/// <summary>
	/// The dice on the table, not kept in a tile.
	/// </summary>
	public static global::Dice[] Free { get { return Dice.mgoDiceArray.Select(d => d.GetComponent<global::Dice>()).Where(d => !d.InTile).ToArray(); } }

	public static void StartFreeGame(int iSeed)
	{
		Do("seed " + iSeed, "tap NormalModeBtn", "wait 1");
	}

	/// <summary>
	/// Clicks the roller and waits until the thrown dice are read.
	/// </summary>
	public static void Roll()
	{
		Do("click Roller", "wait 4.5");
	}

	public static void Click(global::Dice die)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(die.transform.position);
		Do("click " + p.x + " " + p.y);
	}

	/// <summary>
	/// Keeps what a player keeps: all six when they score together, else every 1, 5 and group of three.
	/// </summary>
	public static void KeepScoring()
	{
		global::Dice[] free = Free;
		int[] counts = new int[7];
		foreach (global::Dice d in free)
			counts[d.GetDiceNo()]++;
		bool bAll = free.Length == 6 && (counts.Skip(1).All(c => c == 1) || counts.Count(c => c == 2) == 3);
		foreach (global::Dice d in free)
		{
			int v = d.GetDiceNo();
			if (bAll || v == 1 || v == 5 || counts[v] >= 3)
				Click(d);
		}
	}

	/// <summary>
	/// Plays turns until the game is over: banks each turn once it reaches 300.
	/// </summary>
	public static void PlayToGameOver()
	{
		for (int i = 0; i < 200 && UICanvasHandler.Instance.GetActiveCanvasByName("GameAreaUI") != null; i++)
		{
			int iTurn = Rolls.GetTurnNo();
			Roll();
			if (Rolls.GetTurnNo() != iTurn)
				continue;
			KeepScoring();
			if (Score.GetTurnScore() >= 300 && Rolls.eRollStatus != RollStatus.eROLL_COMPLELTE)
				Do("tap CollectBtn", "wait 0.5");
		}
		Do("wait 1");
	}
}
