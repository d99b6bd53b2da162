/*
 * Each test runs one job from start to result. Slot.Open clears every scene object and
 * PlayerPrefs, resets GlobalVars, seeds Random, builds the slot scene and runs its first 1.1
 * seconds. The test then drives the screen through its CLICK_ handlers, moves game time on with
 * Engine.Advance, and checks GlobalVars and the shown texts. The seeds fix where the reels stop,
 * which is why exact wins such as 27 can be asserted. The tests share static state, so each one
 * starts from that reset.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One short test for each job in shared/JOBS.md, from its start to its result.</summary>
public class JobTests
{
	[Fact]
	public void Opening_the_screen_loads_the_saved_state_and_shows_reels_bet_and_pay_table()
	{
		// Saved runs after Reset has emptied PlayerPrefs and before the scene is built, so these
		// keys load as an earlier session's save.
		GameController Game = Slot.Open(Saved: () => { PlayerPrefs.SetInt("Bet", 5); PlayerPrefs.SetInt("Tickets", 1234); });

		Assert.Equal("1,234", Game.TicketsText.text);
		Assert.Equal("5", Game.BetText.text);
		Assert.Equal("Total Bet: 25", Game.TotalBetText.text);
		// Each pay-table entry is a per-bet pay times the bet. At bet 5 the top 4,000 is 800 × 5
		// and the last 10 is 2 × 5; RuleTests scores the same pays at bet 3.
		Assert.Equal(new[] { "4,000", "400", "200", "125", "50", "50", "25", "25", "10" }, Game.PayTableAmountsText.Select(t => t.text));
		Assert.Equal(9, Object.FindObjectsOfType<GameObject>().Count(o => o.transform.parent == Game.ReelsHolder.transform));
		Assert.False(Game.Minigame.gameObject.activeSelf);
		Assert.False(Game.AdBonus.gameObject.activeSelf);
	}

	[Fact]
	public void A_spin_takes_five_bets_scores_the_lines_and_credits_the_win()
	{
		GameController Game = Slot.Open(Seed: 1);

		Game.CLICK_Spin();
		// Five line bets at the default bet of 3 make 15 tickets, which leave the balance as soon
		// as Spin is pressed, before any reel stops.
		Assert.Equal(50000 - 15, GlobalVars.Tickets);
		Assert.False(Slot.SpinPressable(Game));
		Engine.Advance(15f);

		Assert.Equal(27, Slot.Get<int>(Game, "TotalWin"));
		Assert.Equal("Total Win: 27", Game.WinText.text);
		// 50000 − 15 + 27 = 50012, which is shown as "50,012".
		Assert.Equal(50000 - 15 + 27, GlobalVars.Tickets);
		Assert.Equal("50,012", Game.TicketsText.text);
		Assert.True(Slot.SpinPressable(Game) && Game.Button_RaiseBet.interactable && Game.Button_LowerBet.interactable);
	}

	[Fact]
	public void Raising_the_bet_updates_bet_total_bet_and_pay_table()
	{
		GameController Game = Slot.Open();

		Game.CLICK_RaiseBet();

		Assert.Equal(5, GlobalVars.Bet);
		Assert.Equal("5", Game.BetText.text);
		Assert.Equal("Total Bet: 25", Game.TotalBetText.text);
		Assert.Equal("4,000", Game.PayTableAmountsText[0].text);
	}

	[Fact]
	public void Auto_spin_starts_each_next_spin_by_itself()
	{
		GameController Game = Slot.Open();
		Game.AutoSpin.isOn = true;

		Game.CLICK_Spin();

		// CountSpins starts from ReelsSpinning as it is now, so the clicked spin is not counted;
		// at least three more spins must begin by themselves within 40 seconds.
		Assert.True(Slot.CountSpins(Game, 40f) >= 3);
	}

	[Fact]
	public void The_minigame_symbol_on_line_one_opens_the_minigame_and_a_pick_credits_its_prize()
	{
		// Seed 344 makes the first spin stop with the minigame symbol on line one.
		GameController Game = Slot.Open(Seed: 344);
		Game.CLICK_Spin();
		Engine.Advance(15f);
		Assert.True(Game.Minigame.gameObject.activeSelf);
		Assert.False(Game.PayTableAmounts.activeSelf);
		int Before = GlobalVars.Tickets;

		Game.Minigame.CLICK_Button(1);
		// The prizes are read after the pick, from the texts the minigame shows; Prizes[1] is the
		// one under the picked button.
		int[] Prizes = Slot.Prizes(Game.Minigame);
		Engine.Advance(6f);

		// The prizes are 400, 1000 and 2000 times the bet of 3. Even the smallest, 1200, is above
		// 100 bets (300), so the title is EPIC whichever button is picked.
		Assert.Equal(new[] { 400 * 3, 1000 * 3, 2000 * 3 }, Prizes.OrderBy(p => p));
		Assert.Equal(Before + Prizes[1], GlobalVars.Tickets);
		Assert.Equal(3, GlobalVars.Bet);
		Assert.False(Game.Minigame.gameObject.activeSelf);
		Assert.True(Game.PayTableAmounts.activeSelf);
		Assert.Equal("EPIC Win!", Game.BigWinTitleText.text);
		Assert.True(Slot.SpinPressable(Game));
	}

	[Fact]
	public void A_passed_daily_bonus_time_offers_20000_and_counts_down_20_hours()
	{
		// The saved NextBonus is taken as a time already passed, so the daily bonus box opens when
		// the screen starts.
		GameController Game = Slot.Open(Saved: () => PlayerPrefs.SetString("NextBonus", "0"));
		MessageBox Box = Slot.OpenBox();
		Assert.Equal("Daily Bonus", Box.Title.text);
		Assert.Equal("Collect", Slot.Label(Box.OKButton));
		Assert.False(Box.CancelButton.activeSelf);

		Box.CLICK_OK();
		Engine.Advance(1.1f);

		Assert.Equal(50000 + 20000, GlobalVars.Tickets);
		// Collecting sets the next bonus 20 hours ahead, so a little over a second later the
		// countdown reads 19:59.
		Assert.StartsWith("Next Bonus: 19:59:", Game.NextBonusText.text);
		Assert.Null(Slot.OpenBox());
	}

	[Fact]
	public void An_available_video_offers_the_coffin_bonus_after_the_next_spin()
	{
		GameController Game = Slot.Open(Seed: 3);
		// OfferAd makes the ad due, spins with seed 3 and returns the box that opens when the spin
		// ends.
		MessageBox Box = Slot.OfferAd(Game);
		Assert.Equal("Get a Reward", Box.Title.text);
		Assert.Equal("Skip", Slot.Label(Box.CancelButton));

		Box.CLICK_OK();
		Assert.True(Game.AdBonus.gameObject.activeSelf);
		int Coffin = Array.FindIndex(Game.AdBonus.PrizeText, t => t.text == "25,000");
		int Before = GlobalVars.Tickets;
		Game.AdBonus.CLICK_Button(Coffin);
		Engine.Advance(5f);

		Assert.Equal(Before + 25000, GlobalVars.Tickets);
		Assert.False(Game.AdBonus.gameObject.activeSelf);
		Assert.True(Game.BackgroundSound.isPlaying);
		Assert.True(Slot.SpinPressable(Game));
	}

	[Fact]
	public void Options_opens_the_options_screen()
	{
		GameController Game = Slot.Open();

		Game.CLICK_Options();

		Assert.Contains(Object.FindObjectsOfType<GameObject>(), o => o.name == "Options(Clone)");
	}

	[Fact]
	public void Quit_asks_for_the_title_screen()
	{
		GameController Game = Slot.Open();

		Game.CLICK_Quit();

		Assert.Equal("Title Screen", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Saved_state_survives_a_restart()
	{
		Slot.Reset();
		GlobalVars.Tickets = 777;
		GlobalVars.IncTickets(23);
		GlobalVars.Bet = 50;
		GlobalVars.Music = 0;
		GlobalVars.Sound = 0;
		GlobalVars.FirstTime = 0;
		GlobalVars.NextDailyBonusTimeStamp = new DateTime(2030, 1, 2, 3, 4, 5);
		GlobalVars.Save();

		// DefaultState puts GlobalVars back without touching PlayerPrefs, so Load has to bring
		// back every saved value, including 777 + 23 = 800.
		Slot.DefaultState();
		GlobalVars.Load();

		Assert.Equal(800, GlobalVars.Tickets);
		Assert.Equal(50, GlobalVars.Bet);
		Assert.Equal(0, GlobalVars.Music);
		Assert.Equal(0f, GlobalVars.SoundVolume);
		Assert.Equal(0, GlobalVars.FirstTime);
		Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), GlobalVars.NextDailyBonusTimeStamp);
	}

	[Fact]
	public void A_message_box_fades_in_answers_cancel_with_0_and_removes_itself()
	{
		GameController Game = Slot.Open();
		MessageBox Box = Slot.NewBox(Game);
		int Answer = -1;

		Box.Open("Title", "Message", a => Answer = a, "Yes", "No");
		Engine.Advance(0.6f);
		Assert.Equal(1f, Box.GetComponent<CanvasGroup>().alpha);
		Assert.Equal("Message", Box.Message.text);
		Assert.Equal("Yes", Slot.Label(Box.OKButton));
		Assert.Equal("No", Slot.Label(Box.CancelButton));

		Box.CLICK_Cancel();
		// The answer is given at once, before the fade-out starts; the box is gone only after the
		// next 0.6 s.
		Assert.Equal(0, Answer);
		Engine.Advance(0.6f);

		Assert.Null(Slot.OpenBox());
	}

	[Fact]
	public void The_music_plays_at_half_the_sound_setting()
	{
		GameController Game = Slot.Open();

		Assert.True(Game.BackgroundSound.isPlaying);
		// The default sound setting gives a volume of 1, and the music plays at half of it.
		Assert.Equal(0.5f, Game.BackgroundSound.volume);
	}

	[Fact]
	public void The_coffin_smoke_removes_itself_after_four_seconds()
	{
		GameController Game = Slot.Open();
		Game.AdBonus.Begin(Amount => { });
		Game.AdBonus.CLICK_Button(0);

		Engine.Advance(3.9f);
		Assert.NotNull(Game.AdBonus.GetComponentInChildren<KillObject>());
		Engine.Advance(0.2f);

		Assert.Null(Game.AdBonus.GetComponentInChildren<KillObject>());
	}
}
