/*
 * Checks the rules under the jobs one case at a time, with related cases grouped together. Private
 * fields and methods are reached by name through Slot's reflection helpers, so renaming one of
 * them breaks these tests when they run, not when they compile. Coin amounts assume the default
 * bet of 3 that Slot.Open leaves.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
	/// <summary>
	/// Each row sets the three reel positions, scores one line, and checks both the coins at bet 3
	/// and the rung stored in WinType[Line]. The rungs run from 0 for three wilds to 8 for one
	/// cherry; for example, 2400 is 800 × 3.
	/// </summary>
	[Theory]
	[InlineData(8, 8, 8, 1, 2400, 0)]    // three wilds
	[InlineData(4, 4, 6, 1, 240, 1)]     // red sevens
	[InlineData(12, 12, 12, 1, 120, 2)]  // bar 3
	[InlineData(22, 22, 22, 1, 75, 3)]   // bar 2
	[InlineData(6, 6, 4, 1, 30, 4)]      // bar 1
	[InlineData(10, 10, 10, 1, 30, 5)]   // cherries
	[InlineData(6, 12, 22, 1, 15, 6)]    // any bars
	[InlineData(10, 10, 4, 1, 15, 7)]    // two cherries
	[InlineData(10, 4, 4, 1, 6, 8)]      // one cherry
	[InlineData(11, 10, 10, 1, 15, 7)]   // a gap reads as blank, not as the cherry before it
	[InlineData(0, 0, 18, 1, 120, 2)]    // move-up symbols pay as bar 3
	[InlineData(9, 9, 9, 2, 30, 5)]      // line 2 reads one position on
	[InlineData(11, 11, 11, 3, 30, 5)]   // line 3 reads one position back
	[InlineData(9, 10, 11, 4, 30, 5)]    // line 4: one on, the same, one back
	[InlineData(11, 10, 9, 5, 30, 5)]    // line 5: one back, the same, one on
	public void CheckWin_pays_the_first_rung_of_the_ladder_that_the_line_reaches(int Reel1, int Reel2, int Reel3, int Line, int Coins, int Type)
	{
		GameController Game = Slot.Open();

		Assert.Equal(Coins, Slot.Score(Game, Reel1, Reel2, Reel3, Line));
		Assert.Equal(Type, Slot.Get<int[]>(Game, "WinType")[Line]);
	}

	[Fact]
	public void The_minigame_symbol_counts_on_line_one_only_and_pays_no_coins()
	{
		GameController Game = Slot.Open();

		Assert.Equal(0, Slot.Score(Game, 1, 1, 1, 3));
		Assert.False(Slot.Get<bool>(Game, "NeedsMiniGame"));
		Assert.Equal(0, Slot.Score(Game, 1, 1, 0, 1));
		Assert.True(Slot.Get<bool>(Game, "NeedsMiniGame"));
	}

	[Fact]
	public void Raise_lower_and_the_old_bet_button_step_through_the_bets_with_their_wraps()
	{
		GameController Game = Slot.Open();
		Func<Action, int[]> Steps = (Press) =>
		{
			int[] Bets = new int[9];
			for (int i = 0; i < Bets.Length; i++)
			{
				Press();
				Bets[i] = GlobalVars.Bet;
			}
			return Bets;
		};

		GlobalVars.Bet = 1;
		// Raising climbs 1, 2, 3, 5, 10, 25, 50, 100, 250 and wraps from 250 to 1; lowering runs
		// back down and wraps from 1 to 250.
		Assert.Equal(new[] { 2, 3, 5, 10, 25, 50, 100, 250, 1 }, Steps(Game.CLICK_RaiseBet));
		Assert.Equal(new[] { 250, 100, 50, 25, 10, 5, 3, 2, 1 }, Steps(Game.CLICK_LowerBet));
		// The single Bet button climbs only as far as 25 before it wraps to 1.
		Assert.Equal(new[] { 2, 3, 5, 10, 25, 1, 2, 3, 5 }, Steps(Game.CLICK_Bet));
		GlobalVars.Bet = 7;
		Game.CLICK_RaiseBet();
		// A bet off the ladder, such as 7, raises to 1 and lowers to 100.
		Assert.Equal(1, GlobalVars.Bet);
		GlobalVars.Bet = 7;
		Game.CLICK_LowerBet();
		Assert.Equal(100, GlobalVars.Bet);
	}

	[Fact]
	public void A_spin_that_would_leave_under_100_tickets_adds_100_first()
	{
		GameController Game = Slot.Open();
		GlobalVars.Bet = 25;
		GlobalVars.Tickets = 150;

		Game.CLICK_Spin();

		// At bet 25 a spin costs 125 and would leave only 25, so 100 is added first: 150 + 100 −
		// 125 = 125.
		Assert.Equal(150 + 100 - 125, GlobalVars.Tickets);
	}

	[Fact]
	public void A_spin_pressed_while_a_line_win_still_counts_up_keeps_the_whole_win()
	{
		GameController Game = Slot.Open(Seed: 4);
		Game.CLICK_Spin();
		while (!Slot.SpinPressable(Game))
			Engine.Advance(Engine.FrameTime);
		Assert.Equal(6, Slot.Get<int>(Game, "TotalWin"));

		Game.CLICK_Spin();
		Engine.Advance(15f);

		Assert.Equal(50000 - 15 + 6 - 15 + Slot.Get<int>(Game, "TotalWin"), GlobalVars.Tickets);
	}

	[Fact]
	public void A_big_win_on_several_lines_goes_on_once_and_leaves_the_spin_buttons_off_under_the_ad_offer()
	{
		GameController Game = Slot.Open(Seed: 10);

		// Seed 10 wins 45 over several lines, above the 30 that 10 bets make, and the win window
		// goes on once. The spin and bet buttons then stay off while the ad box is open.
		Assert.NotNull(Slot.OfferAd(Game));

		Assert.Equal("Total Win: 45", Game.WinText.text);
		Assert.False(Slot.SpinPressable(Game) || Game.Button_RaiseBet.interactable);
	}

	[Fact]
	public void A_spin_with_fewer_tickets_than_five_bets_is_refused()
	{
		GameController Game = Slot.Open();
		GlobalVars.Tickets = 14;

		// Five bets of 3 cost 15, one more than the 14 held, so nothing is taken and no spin
		// starts.
		Game.CLICK_Spin();

		Assert.Equal(14, GlobalVars.Tickets);
		Assert.False(Slot.SpinPressable(Game));
		Assert.True(Game.Button_RaiseBet.interactable && Game.Button_LowerBet.interactable);
		Assert.Equal(0, Slot.CountSpins(Game, 5f));
	}

	[Fact]
	public void Auto_spin_switches_off_when_the_balance_is_below_five_bets()
	{
		GameController Game = Slot.Open();
		Game.AutoSpin.isOn = true;
		GlobalVars.Tickets = 14;

		Slot.Call(Game, "NextSpin");

		Assert.False(Game.AutoSpin.isOn);
		Assert.Equal(0, Slot.CountSpins(Game, 5f));
	}

	[Fact]
	public void A_win_opens_the_big_huge_or_epic_window_above_10_50_and_100_bets()
	{
		GameController Game = Slot.Open();
		Func<int, string> Window = (Win) =>
		{
			Slot.Set(Game, "TotalWin", Win);
			Game.BigWinTitleText.text = "";
			// The title is cleared first so that only a window opened by this call sets it;
			// DisplayWinEffect returns whether a window opened.
			return (bool)Slot.Call(Game, "DisplayWinEffect", true) ? Game.BigWinTitleText.text : null;
		};

		// At bet 3 the thresholds are 30, 150 and 300 tickets, and a win must go above them: 30
		// opens nothing, while 31 is Big.
		Assert.Null(Window(30));
		Assert.Equal("Big Win!", Window(31));
		Assert.Equal("HUGE Win!", Window(151));
		Assert.Equal("EPIC Win!", Window(301));
	}

	[Fact]
	public void Spin_till_win_spins_again_after_a_loss_and_stops_at_a_win()
	{
		GameController Game = Slot.Open();
		Slot.Set(Game, "SpinTillWin", true);
		// A losing line leaves WinCoins at 0, so after FinishSpin exactly one new spin starts
		// within 2.1 seconds.
		Slot.Score(Game, 0, 0, 1, 1);
		Slot.Call(Game, "FinishSpin");
		Assert.Equal(1, Slot.CountSpins(Game, 2.1f));

		Game = Slot.Open();
		Slot.Set(Game, "SpinTillWin", true);
		Slot.Score(Game, 10, 10, 10, 1);
		Slot.Call(Game, "FinishSpin");
		Assert.Equal(0, Slot.CountSpins(Game, 15f));
		Assert.False(Slot.Get<bool>(Game, "SpinTillWin"));
	}

	[Fact]
	public void A_reel_stopped_just_past_a_move_up_symbol_steps_onto_it()
	{
		GameController Game = Slot.Open();

		// Reel1 at 1 steps back to 0, Reel1 at 5 stays where it is, and Reel3 at 3 steps to 2.
		Slot.Set(Game, "Reel1", 1);
		Slot.Call(Game, "DoMoveUp1");
		Assert.Equal(0, Slot.Get<int>(Game, "Reel1"));
		Slot.Set(Game, "Reel1", 5);
		Slot.Call(Game, "DoMoveUp1");
		Assert.Equal(5, Slot.Get<int>(Game, "Reel1"));
		Slot.Set(Game, "Reel3", 3);
		Slot.Call(Game, "DoMoveUp3");
		Assert.Equal(2, Slot.Get<int>(Game, "Reel3"));
	}

	[Fact]
	public void Load_keeps_defaults_for_missing_keys_and_takes_an_unreadable_next_bonus_as_past()
	{
		Slot.Reset();
		// Only Bet and an unreadable NextBonus are saved; every other key is missing, so Load
		// keeps its default.
		PlayerPrefs.SetInt("Bet", 10);
		PlayerPrefs.SetString("NextBonus", "soon");

		GlobalVars.Load();

		Assert.Equal(10, GlobalVars.Bet);
		Assert.Equal(50000, GlobalVars.Tickets);
		Assert.Equal(1f, GlobalVars.SoundVolume);
		Assert.Equal(DateTime.MinValue, GlobalVars.NextDailyBonusTimeStamp);
	}

	[Fact]
	public void A_message_box_hides_a_button_with_an_empty_label_and_answers_OK_with_1()
	{
		GameController Game = Slot.Open();
		MessageBox Box = Slot.NewBox(Game);
		int Answer = -1;

		Box.Open("Title", "Message", a => Answer = a, "", "Close");
		Engine.Advance(0.1f);
		// An empty OK label hides that button, while the "Close" label keeps Cancel shown.
		Assert.False(Box.OKButton.activeSelf);
		Assert.True(Box.CancelButton.activeSelf);

		Box.CLICK_OK();
		Assert.Equal(1, Answer);
	}

	[Fact]
	public void Skipping_the_ad_returns_the_spin_buttons_and_offers_again_in_five_minutes()
	{
		GameController Game = Slot.Open(Seed: 3);
		MessageBox Box = Slot.OfferAd(Game);

		Box.CLICK_Cancel();

		Assert.True(Slot.SpinPressable(Game));
		Assert.False(Game.AdBonus.gameObject.activeSelf);
		// The range of 4.9 to 5 minutes leaves room for the time the test itself takes to run.
		Assert.InRange(GlobalVars.NextAdTimeStamp - DateTime.Now, TimeSpan.FromMinutes(4.9), TimeSpan.FromMinutes(5));
	}

	[Fact]
	public void Without_a_video_no_ad_is_offered_and_the_next_check_is_five_minutes_away()
	{
		GameController Game = Slot.Open(Seed: 3);
		Supersonic.Agent.VideoAvailable = false;

		Assert.Null(Slot.OfferAd(Game));
		Assert.InRange(GlobalVars.NextAdTimeStamp - DateTime.Now, TimeSpan.FromMinutes(4.9), TimeSpan.FromMinutes(5));
	}

	[Fact]
	public void A_coffin_round_begun_again_from_the_callback_stays_open_and_pickable()
	{
		GameController Game = Slot.Open();
		// The callback begins a new round, and the end of the first round must not close it.
		Game.AdBonus.Begin(Amount => Game.AdBonus.Begin(Next => { }));
		Game.AdBonus.CLICK_Button(0);

		Engine.Advance(3.1f);

		Assert.True(Game.AdBonus.gameObject.activeSelf);
		Assert.True(Game.AdBonus.SelectionButtons[0].interactable);
	}

	[Fact]
	public void The_ad_bonus_minigame_prize_plays_the_minigame_at_a_bet_of_25_and_restores_the_bet()
	{
		GameController Game = Slot.Open();
		Game.AdBonus.Begin(Game.DONE_AdBonus);
		Game.AdBonus.CLICK_Button(Array.FindIndex(Game.AdBonus.PrizeText, t => t.text == "Minigame"));
		Engine.Advance(3.1f);
		Assert.True(Game.Minigame.gameObject.activeSelf);
		Assert.Equal(25, GlobalVars.Bet);
		int Before = GlobalVars.Tickets;

		Game.Minigame.CLICK_Button(0);
		int[] Prizes = Slot.Prizes(Game.Minigame);
		Engine.Advance(6f);

		// The prizes are 400, 1000 and 2000 times the bet of 25; afterwards the bet goes back to
		// the 3 it was.
		Assert.Equal(new[] { 10000, 25000, 50000 }, Prizes.OrderBy(p => p));
		Assert.Equal(Before + Prizes[0], GlobalVars.Tickets);
		Assert.Equal(3, GlobalVars.Bet);
	}
}
