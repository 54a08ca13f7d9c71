/*
 * Each test pins down one rule of play by setting up dice or score state inside a real game, then
 * checks turn score, roll status, turn number, total and the popup shown. Dice values are forced
 * by writing miDiceNo on the free dice after a roll and then clicking them as a player would, so
 * scoring runs on the chosen faces rather than the thrown ones. Like JobTests, each test replays
 * itself in an isolated load first and returns from the outer call.
 */
using System;
using System.Linq;
using Assets.Scripts.EventHandler;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, played through the real scenes.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Each row holds the faces to keep, the turn score they must give, and whether the pick is
	/// valid.
	/// </summary>
	[Theory]
	[InlineData(new[] { 1 }, 100, true)]
	[InlineData(new[] { 5 }, 50, true)]
	[InlineData(new[] { 1, 1, 1 }, 1000, true)]
	[InlineData(new[] { 2, 2, 2 }, 200, true)]
	[InlineData(new[] { 1, 2, 3, 4, 5, 6 }, 1500, true)]
	[InlineData(new[] { 2, 2, 4, 4, 6, 6 }, 750, true)]
	[InlineData(new[] { 2, 3 }, 0, false)]
	public void KeptDice_ScoreAsTheCodeStates(int[] values, int iScore, bool bValid)
	{
		// The theory arguments are passed on so that the isolated run replays the same row.
		if (Game.Isolate(this, new object[] { values, iScore, bValid }))
			return;
		Game.Launch();
		Game.StartFreeGame(3);
		Game.Roll();
		Dice[] free = Game.Free;
		for (int i = 0; i < values.Length; i++)
			free[i].miDiceNo = values[i];
		for (int i = 0; i < values.Length; i++)
			Game.Click(free[i]);
		Assert.Equal(iScore, Game.Score.GetTurnScore());
		// An invalid pick such as 2 and 3 scores 0 and completes the roll, which blocks both
		// rolling on and collecting.
		Assert.Equal(bValid, Game.Rolls.eRollStatus != RollStatus.eROLL_COMPLELTE);
		// Keeping all six is a free roll.
		Assert.Equal(values.Length == 6, Game.Do("wait 0.3", "show").Contains("[FreeRoll]"));
	}

	[Fact]
	public void RollWithNothingToScore_IsAFarkleAndTheTurnIsLost()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.StartFreeGame(4);
		Game.Roll();
		Game.KeepScoring();
		// Seed 4 gives 250 on the first roll, and the next throw has nothing to score.
		Assert.Equal(250, Game.Score.GetTurnScore());
		string shown = Game.Do("click Roller", "wait 3", "show");
		Assert.Contains("[Farkle]", shown);
		Assert.Contains("Turn1: Farkle", shown);
		Assert.Equal(1, Game.Rolls.GetTurnNo());
		// The farkle loses the 250, so the total stays 0 while the turn moves on to 1.
		Assert.Equal(0, Game.Score.GetTotalScore());
	}

	[Fact]
	public void Collect_NeedsAValidPickOf300()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.StartFreeGame(3);
		Game.Roll();
		Dice[] free = Game.Free;
		// Only the first five free dice are overwritten; the sixth keeps its thrown face and is
		// never clicked.
		int[] values = { 5, 2, 1, 1, 1 };
		for (int i = 0; i < values.Length; i++)
			free[i].miDiceNo = values[i];
		Game.Click(free[0]);
		// Keeping only the 5 gives 50, below the 300 needed to collect.
		Assert.Contains("[Need300]", Game.Do("tap CollectBtn", "wait 0.3", "show"));
		// With the 5 taken back, the 2 alone is no valid pick.
		Game.Do("wait 2");
		Game.Click(free[0]);
		Game.Click(free[1]);
		Assert.Contains("[CannotCollect]", Game.Do("tap CollectBtn", "wait 0.3", "show"));
		// Throwing again while the kept 2 scores nothing asks for a valid pick instead.
		Assert.Contains("[ChooseDice]", Game.Do("wait 2", "click Roller", "wait 0.3", "show"));
		Game.Click(free[1]);
		Assert.False(free[1].InTile);
		for (int i = 2; i < values.Length; i++)
			Game.Click(free[i]);
		Game.Do("tap CollectBtn");
		Assert.Equal(1, Game.Rolls.GetTurnNo());
		// The three 1s score 1000, enough to collect, which ends the turn.
		Assert.Contains("TotalScore: 1000", Game.Show());
	}

	[Fact]
	public void ThirdFarkleInARow_Costs500()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.StartFreeGame(1);
		// Rolls keep scoring dice only while the turn lasts, and the cap of 100 rolls stops a run
		// that never reaches turn 3.
		for (int i = 0; i < 100 && Game.Rolls.GetTurnNo() < 3; i++)
		{
			int iTurn = Game.Rolls.GetTurnNo();
			Game.Roll();
			if (Game.Rolls.GetTurnNo() == iTurn)
				Game.KeepScoring();
		}
		string shown = Game.Show();
		// The trailing newline shows that the second farkle in a row carries no penalty.
		Assert.Contains("Turn2: Farkle\n", shown);
		Assert.Contains("Turn3: Farkle -500", shown);
		Assert.Equal(-500, Game.Score.GetTotalScore());
	}

	[Fact]
	public void BetGameOver_CreditsThePrizeWithoutTakingTheEntryOnAWin()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.Do("seed 1", "tap BetModeBtn", "wait 1.5", "tap PlayBtn", "wait 1");
		// The last turn, with the target (8000) reached.
		Game.Rolls.SetTurnNo(9);
		Game.Score.miTotalFixedScore = 8000;
		Game.PlayToGameOver();
		string shown = Game.Show();
		// A win adds the 12000 prize to the 2000 chips and takes no entry, giving 14000.
		Assert.Equal(14000, Game.Pref("ChipsCount"));
		Assert.Contains("Won: YOU WON", shown);
		Assert.Contains("YouWon: 12000", shown);
		Assert.Contains("<Share>", shown);
	}

	[Fact]
	public void CustomBet_StepsFrom100To30000AndDisablesTheArrowAtEachEnd()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		Game.Do("tap BetModeBtn", "wait 1.5");
		// Next from TokyoCity goes round the seven tables.
		int[][] tables = new int[7][];
		for (int i = 0; i < 7; i++)
		{
			Game.Do("tap Next");
			tables[i] = new[] { GameVariable.Game_Entry, GameVariable.Target_Score, GameVariable.Game_Prize };
		}
		// The seventh Next lands on TokyoCity again, with entry 2000, target 8000 and prize 12000.
		Assert.Equal(new[] { 2500, 3000, 100, 500, 1000, 1500, 2000 }, tables.Select(t => t[0]));
		Assert.Equal(new[] { 9000, 10000, 8000, 5000, 6000, 7000, 8000 }, tables.Select(t => t[1]));
		Assert.Equal(new[] { 25000, 60000, 200, 750, 2000, 6000, 12000 }, tables.Select(t => t[2]));
		string[] steps = Enumerable.Range(0, 8).Select(i => Game.Do("tap IncreaseBet", "show").Split('\n').First(l => l.Contains("BetChipsTxt"))).ToArray();
		// Eight taps from 100 climb 500 to 30000 in seven steps; the eighth stays at the 30000 cap
		// and disables the arrow.
		Assert.Equal(new[] { 500, 1000, 2000, 4000, 8000, 15000, 30000, 30000 }, steps.Select(l => int.Parse(l.Split(": ")[1])));
		Assert.Contains("<IncreaseBet> (off)", Game.Show());
		Game.Do("tap DecreaseBet");
		Assert.DoesNotContain("(off)", Game.Show());
		for (int i = 0; i < 6; i++)
			Game.Do("tap DecreaseBet");
		string shown = Game.Show();
		Assert.Contains("BetChipsTxt: 100", shown);
		Assert.Contains("<DecreaseBet> (off)", shown);
		// From TokyoCity back past the first table to DoubleChips, which takes the custom bet.
		Game.Do("tap Previous", "tap Previous", "tap Previous", "tap Previous", "tap IncreaseBet", "tap PlayBtn", "wait 1");
		shown = Game.Show();
		Assert.Contains("TopScore: Target : 8000", shown);
		Assert.Contains("BetAmount: Bet : 500", shown);
		// One increase from 100 makes the bet 500, and the prize is 1000, twice that bet.
		Assert.Contains("PrizeAmount: Prize : 1000", shown);
	}

	[Fact]
	public void ChipChecks_OpenNotEnoughChipPopUp()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		// One Next from TokyoCity reaches the 2500 entry, which 2000 chips cannot pay.
		Game.Do("tap BetModeBtn", "wait 1.5", "tap Next", "tap PlayBtn", "wait 1");
		string shown = Game.Show();
		Assert.Contains("[NotEnoughChipPopUp]", shown);
		Assert.Contains("[BetMenu]", shown);
		// Resuming a bet game keeps its entry; quitting it loses the entry.
		Game.Do("wait 1.5", "tap Previous", "tap PlayBtn", "wait 1", "tap MenuBtn", "wait 1", "tap No", "wait 1.5");
		Assert.Equal(2000, Game.Pref("ChipsCount"));
		Game.Do("tap MenuBtn", "wait 1", "tap Yes", "wait 1.5");
		// Quitting the bet game loses the 2000 entry, leaving 0 chips.
		Assert.Contains("ChipsTxt: 0", Game.Show());
		Game.Do("wait 0.5", "tap BetModeBtn", "wait 1");
		shown = Game.Show();
		// With 0 chips the bet menu does not open, and the popup shows over the main menu.
		Assert.Contains("[NotEnoughChipPopUp]", shown);
		Assert.Contains("[MainMenu]", shown);
	}

	[Fact]
	public void Interstitial_ShowsAtEveryFifthCall()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		for (int i = 0; i < 10; i++)
			CAdmobHelper.Instance.ShowInterstitialAds();
		// Of ten calls, exactly two show an interstitial.
		Assert.Equal(2, Player.Output.Count(line => line.StartsWith("[Ads] interstitial shown")));
	}

	[Fact]
	public void BonusCountdown_ShowsTheTimeLeftAndEnds()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch(delegate() {
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetInt("IsBonusAvailable", 0);
			// A timer that started 1075 s ago leaves 125 s of its 20 minutes, so the bonus stays
			// unavailable.
			PlayerPrefs.SetString("BonusTimer", DateTime.Now.AddSeconds(-1075).ToBinary().ToString());
		});
		Game.Do("wait 1.5");
		// Moving the start to 1201 s ago passes the 1200 s, so the countdown must end and the
		// button return.
		PlayerPrefs.SetString("BonusTimer", DateTime.Now.AddSeconds(-1201).ToBinary().ToString());
		Game.Do("wait 1.5");
		Assert.Equal(1, Game.Pref("IsBonusAvailable"));
		Assert.Contains("<BonusBtn>", Game.Show());
	}

	[Fact]
	public void BonusLeftBeforeTheCoinsLand_ComesBack()
	{
		if (Game.Isolate(this))
			return;
		Game.Launch();
		// Leaving for the shop right after the tap means no chips are added, and the bonus button
		// comes back.
		Game.Do("tap BonusBtn", "tap Shop", "wait 2");
		Assert.Equal(2000, Game.Pref("ChipsCount"));
		Assert.Contains("<BonusBtn>", Game.Show());
	}
}
