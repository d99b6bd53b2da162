/*
 * Runs a three-reel, five-line slot machine. A spin click takes five times the bet from the ticket
 * balance, FixedUpdate then steps the reels every 20 ms until each stops on a randomly drawn
 * position, and FinishSpin scores the lines and hands off to the win windows, the minigame or the
 * next spin. Reel positions run 0 to 25: even values show a strip symbol and odd values show the
 * blank between symbols. Chained tween callbacks carry control from one stage to the next, so a
 * stage usually ends by calling NextSpin or starting the minigame. The daily bonus opens from
 * Update as soon as its timestamp passes, while an ad offer is only flagged there and shown by
 * NextSpin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DigitalRuby.Tween;
using System;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Format strings for the ticket balance, the per-line and total win texts and the big-win
	/// counter; {0:N0} adds group separators, so 20000 shows as 20,000 in an English culture.
	/// </summary>
	private const string DisplayTickets = "{0:N0}";
	private const string DisplayWinText = "Line {0} Wins {1:N0}";
	private const string DisplayTotalWinText = "Total Win: {0:N0}";
	private const string DisplayBigWinText = "{0:N0}";
	/// <summary>
	/// Filled with the hours, minutes and seconds left until the daily bonus; the 00 formats keep
	/// two digits, e.g. 1:05:09.
	/// </summary>
	private const string DisplayNextBonus = "Next Bonus: {0}:{1:00}:{2:00}";

	/// <summary>
	/// Symbol ids serve both as entries in the Order strips and as indexes into ReelSymbols, so
	/// each id must match the prefab slot of its symbol.
	/// </summary>
	private const int REEL_BLANK = 0;
	private const int REEL_PRIZEWHEEL = 1;
	private const int REEL_CHERRY = 11;
	private const int REEL_WILD = 7;
	private const int REEL_BAR1 = 8;
	private const int REEL_BAR2 = 9;
	private const int REEL_BAR3 = 10;
	private const int REEL_REDSEVEN = 12;
	private const int REEL_WHITESEVEN = 13;
	private const int REEL_BLUESEVEN = 14;
	private const int REEL_RODEOWILD = 15;
	private const int REEL_SPINTOWIN = 16;
	private const int REEL_MiniGame = 20;
	private const int REEL_BONUSFrame = 21;
	private const int REEL_MOVEUP1BAR = 17;
	private const int REEL_MOVEUP2BAR = 18;
	private const int REEL_MOVEUP3BAR = 19;

	/// <summary>
	/// Minutes between ad offers; every reset of NextAdTimeStamp adds this many minutes to the
	/// current time, except the one-minute retry in Update.
	/// </summary>
	private const int NextAdTime = 5;

	/// <summary>
	/// Pay multiples in pay table order, indexed by the WinType values CheckWin writes (0 = three
	/// wilds at 800 through 8 = one cherry at 2). UpdateBetButton multiplies each by the bet for
	/// PayTableAmountsText, so both arrays need the same order and PayTableAmountsText no more
	/// entries than this.
	/// </summary>
	private int[] PayTableWins = {800, 80, 40, 25, 10, 10, 5, 5, 2};

	public AudioClip ButtonSound;

	public GameObject OptionsScreen;

	public Text TotalBetText;
	public Text TicketsText;
	public GameObject ButtonSpin;

	public GameObject [] Paylines;

	public GameObject [] ReelSymbols;
	public GameObject ReelsHolder;

	public AudioClip ReelsSpinMusic;
	public AudioClip ReelsSpinEnd;
	public AudioClip ReelsStopSound;
	public AudioClip LineWinSound;
	public AudioClip MultiLineWinSound;
	public AudioClip [] Voices;

	public GameObject WinTextWindow;
	public Text WinText;

	public Toggle AutoSpin;

	public GameObject BigWinWindow;
	public Image BigWinBackground;
	public Text BigWinAmountText;
	public Text BigWinTitleText;
	public AudioClip [] BigWinSounds;

	public MiniGame Minigame;

	// Used for ad bonus, daily bonus
	public Text NextBonusText;
	public GameObject MBPrefab;
	public GameObject Holder;

	public AdBonusGame AdBonus;

	public Button Button_RaiseBet;
	public Button Button_LowerBet;
	public Text BetText;

	public AudioSource BackgroundSound;

	public GameObject PayTableAmounts;
	public Text [] PayTableAmountsText;

	AudioSource SoundPlayer;

	/// <summary>
	/// Current position of each reel, 0 to 25; JustSpin counts them down and wraps 0 to 25, and
	/// CheckWin, UpdateReel and the DoMoveUp methods read them.
	/// </summary>
	int Reel1;
	int Reel2;
	int Reel3;
	/// <summary>
	/// True from CLICK_Spin until FinishSpin, and FixedUpdate only advances the reels while it is
	/// set; the per-reel flags drop one at a time as each reel reaches its stop.
	/// </summary>
	bool ReelsSpinning;
	bool ReelSpinning1;
	bool ReelSpinning2;
	bool ReelSpinning3;
	/// <summary>
	/// Extra upward offset added to a spinning reel's drawing between steps; DoSpinning raises it
	/// by 32 and resets it at 47 or more, so it alternates between 32 and 0.
	/// </summary>
	int SmoothSpin;
	/// <summary>
	/// Steps still to run before any reel may stop; CLICK_Spin sets it to 12 through 23.
	/// </summary>
	int JustMoveCount;
	bool NeedsMiniGame;
	/// <summary>
	/// Milliseconds left until the next 20 ms spin step.
	/// </summary>
	float SpinUpdateTimer;
	/// <summary>
	/// Coins won on the line CheckWin last scored; callers reset it to 0 before each line because
	/// some tiers add to it.
	/// </summary>
	int WinCoins;
	/// <summary>
	/// Number of winning lines stored in WinLines and WinAmount for the current spin.
	/// </summary>
	int WinCount;
	int TotalWin;
	/// <summary>
	/// While SpinTillWin is set, CLICK_Spin skips the animated deduction and NextSpin starts
	/// another spin by itself. NewSpinTillWin collects a spin-to-win symbol seen during scoring,
	/// and FinishSpin moves it into SpinTillWin.
	/// </summary>
	bool SpinTillWin;
	bool NewSpinTillWin;
	/// <summary>
	/// The player's bet saved before a minigame; DONE_Minigame writes it back to GlobalVars.Bet, so
	/// every path into the minigame must set it first.
	/// </summary>
	int StoredBet;
	/// <summary>
	/// Set by Update when an ad offer is due and a rewarded video is ready; NextSpin shows the
	/// offer and clears it, and while it is set Update makes no new check.
	/// </summary>
	bool NeedsAd;

	Color WinTextColor = Color.yellow;
	Color PayTextColor = Color.yellow;

	public AudioClip SOUND_MoveUp;

	public GameObject Confetti;

	/// <summary>
	/// Sets up the machine once the scene starts: loads saved values, builds the three strips,
	/// draws random starting reels and hides the paylines.
	/// </summary>
	void Start ()
	{
		GlobalVars.Load();
		SoundPlayer = GetComponent<AudioSource>();

		UpdateBetButton();

		Minigame.gameObject.SetActive(false);

		// Each strip has 13 symbols, so reel positions 0 to 25 address symbol Position / 2 with a
		// blank after each. Strips 1 and 2 are the same; strip 3 puts the minigame symbol first
		// and swaps the red seven and the single bar. Order must be filled before the GetReelStop
		// and UpdateReel calls below, which index it.
		Order[0] = new int[] {REEL_MOVEUP3BAR, REEL_MOVEUP2BAR, REEL_REDSEVEN, REEL_BAR1, REEL_WILD, 
			REEL_CHERRY, REEL_BAR3, REEL_MOVEUP1BAR, REEL_CHERRY, REEL_MOVEUP3BAR, 
			REEL_REDSEVEN, REEL_BAR2, REEL_MOVEUP1BAR};
		Order[1] = new int[] {REEL_MOVEUP3BAR, REEL_MOVEUP2BAR, REEL_REDSEVEN, REEL_BAR1, REEL_WILD, 
							    REEL_CHERRY, REEL_BAR3, REEL_MOVEUP1BAR, REEL_CHERRY, REEL_MOVEUP3BAR, 
		REEL_REDSEVEN, REEL_BAR2, REEL_MOVEUP1BAR};
		Order[2] = new int[] {REEL_MiniGame, REEL_MOVEUP2BAR, REEL_BAR1, REEL_REDSEVEN, REEL_WILD, 
			REEL_CHERRY, REEL_BAR3, REEL_MOVEUP1BAR, REEL_CHERRY, REEL_MOVEUP3BAR, 
		REEL_REDSEVEN, REEL_BAR2, REEL_MOVEUP1BAR};

		// Starting positions use the same draw as a spin, so a reel may start on a blank (odd)
		// position.
		Reel1 = GetReelStop(1);
		Reel2 = GetReelStop(2);
		Reel3 = GetReelStop(3);
		// Spots 1, 4 and 7 are the first display slots of reels 1, 2 and 3.
		UpdateReel(1, Reel1);
		UpdateReel(4, Reel2);
		UpdateReel(7, Reel3);

		// A zero deduction still runs the count tween, which writes the saved balance into
		// TicketsText; a balance under 100 first gets 100 added.
		DecTickets (0);

		TotalBetText.text = "Total Bet: " + (5 * GlobalVars.Bet);

		for (int PayLine = 0; PayLine < Paylines.Length; PayLine ++)
		{
			// Every payline starts fully transparent; ShowWinTextWindow fades one in only while
			// its win is shown.
			Paylines[PayLine].GetComponent<SpriteRenderer>().color = new Color (Paylines[PayLine].GetComponent<SpriteRenderer>().color.r, Paylines[PayLine].GetComponent<SpriteRenderer>().color.g, Paylines[PayLine].GetComponent<SpriteRenderer>().color.b, 0.0f);
		}

		PlayWinEffectSound();

		// The first ad offer cannot come sooner than NextAdTime minutes after the scene loads.
		GlobalVars.NextAdTimeStamp = DateTime.Now + new TimeSpan (0, NextAdTime, 0);

		UpdateBetButton();

		AdBonus.gameObject.SetActive(false);

		// Keeps the pay table's normal color so highlighted rows can be put back after a win.
		PayTextColor = PayTableAmountsText[0].color;
	}

	/// <summary>
	/// Called when the ad bonus game ends. A positive amount is credited, and the next spin follows
	/// one second later. Any other amount (the coffin's -1) starts the minigame at a forced bet of
	/// 25, and the player's own bet is restored in DONE_Minigame.
	/// </summary>
	public void DONE_AdBonus(int Amount)
	{
		GlobalVars.NextAdTimeStamp = DateTime.Now + new TimeSpan (0, NextAdTime, 0);
		GlobalVars.Save();
		NeedsAd = false;

		BackgroundSound.Play();
		BackgroundSound.volume = GlobalVars.SoundVolume;
		
		print ("Ad Bonus: " + Amount);

		if (Amount > 0)
		{
			IncTickets(Amount);
			// An empty tween used as a one-second timer; it shares the NextSpinWait key with the
			// wait in NextSpin.
			TweenFactory.Tween("NextSpinWait", 1.0f, 0.0f, 1.0f, TweenScaleFunctions.Linear, (t5) =>
				{
				}, (t5) =>
				{
					NextSpin();
				});
		}
		else // Streak ended
		{
			print ("Starting ad bonus minigame");

			StoredBet = GlobalVars.Bet;
			GlobalVars.Bet = 25;

			// The pay table is hidden while the minigame runs and shown again in DONE_Minigame.
			PayTableAmounts.SetActive(false);

			Minigame.Begin(DONE_Minigame);
		}
	}

	/// <summary>
	/// Daily bonus box closed: credits 20,000 whatever Answer is.
	/// </summary>
	public void DONE_MessageBox(int Answer)
	{
		IncTickets(20000);
		SetNotifications();
	}

	// Minigame done
	void DONE_Minigame(int Win)
	{
		// Every minigame returns here. The stored bet is restored before TotalWin is set, so
		// DisplayWinEffect sizes the result against the player's own bet. Example: a win of 600
		// after an ad minigame, with the player's bet at 5, is more than 100 × 5, so the EPIC
		// window opens and starts the next spin itself.
		PayTableAmounts.SetActive(true);

		GlobalVars.Bet = StoredBet;

		NeedsMiniGame = false;

		IncTickets(Win);

		TotalWin = Win;

		// NextSpin is called only when no big-win window opened, because that window calls
		// NextSpin when it closes.
		if (!DisplayWinEffect())
		NextSpin();
	}

	/// <summary>
	/// Runs the bonus timers every frame.
	/// </summary>
	void Update()
	{
		// When the daily timestamp passes, the next one is set 20 hours ahead and saved before the
		// box opens, so the award is offered once per timestamp even while the box stays open.
		if (GlobalVars.NextDailyBonusTimeStamp.Ticks < DateTime.Now.Ticks)
		{
			GlobalVars.NextDailyBonusTimeStamp = DateTime.Now + new TimeSpan (20, 0, 0);
			GlobalVars.Save();
			SetNotifications();

			GameObject NewMB = Instantiate(MBPrefab, Vector3.zero, Quaternion.identity, Holder.transform);
			NewMB.transform.localPosition = Vector3.zero;
			NewMB.GetComponent<MessageBox>().Open("Daily Bonus", "You have been awarded 20,000. Collect more every day!", DONE_MessageBox, "Collect");
		}

		// Update next bonus time
		long ts = GlobalVars.NextDailyBonusTimeStamp.Ticks - DateTime.Now.Ticks;
        TimeSpan t = TimeSpan.FromTicks(ts);
		// Only the Hours component is shown, which covers the wait of at most 20 hours; days are
		// not displayed.
		NextBonusText.text = string.Format (DisplayNextBonus, t.Hours, t.Minutes, t.Seconds);

		// Next ad?
		if (GlobalVars.NextAdTimeStamp.Ticks < DateTime.Now.Ticks && !NeedsAd)
		{
			// The next check defaults to one minute later. A ready video sets NeedsAd and NextSpin
			// shows the offer after the current spin; otherwise the full NextAdTime wait restarts.
			GlobalVars.NextAdTimeStamp = DateTime.Now + new TimeSpan (0, 1, 0);

			if (Supersonic.Agent.isRewardedVideoAvailable())
			{
				NeedsAd = true;
			}
			else
				GlobalVars.NextAdTimeStamp = DateTime.Now + new TimeSpan (0, NextAdTime, 0);
		}
	}

	/// <summary>
	/// Converts elapsed time to milliseconds and runs one ProcessSpin for each 20 ms owed, catching
	/// up with several steps when a frame ran long. Example: a step of 0.02 s takes 20 from the
	/// timer, which reaches 0, so one step runs and 20 is added back.
	/// </summary>
	void FixedUpdate()
	{
		if (ReelsSpinning)
		{
			SpinUpdateTimer = SpinUpdateTimer - (Time.deltaTime * 1000);
			
			while (SpinUpdateTimer <= 0)
			{
				SpinUpdateTimer = SpinUpdateTimer + 20;
				ProcessSpin();
			}
		}
	}

	/// <summary>
	/// Counts the balance down by Amount over one second, writing each value to GlobalVars.Tickets
	/// and TicketsText, and saves when done. A balance that would drop under 100 first gets 100
	/// added: with 120 tickets and Amount 25, 95 is under 100, so the count runs from 220 to 195.
	/// </summary>
	void DecTickets(int Amount)
	{
		// A count still running ends at once, so this one starts from the whole balance.
		TweenFactory.RemoveTweenKey ("IncTickets", TweenStopBehavior.Complete);

		if (GlobalVars.Tickets - Amount < 100)
		{
			GlobalVars.Tickets =  GlobalVars.Tickets + 100;
		}
		
		TweenFactory.Tween ("DecTickets", GlobalVars.Tickets, GlobalVars.Tickets - Amount, 1.0f, TweenScaleFunctions.Linear, (t2) => 
		    {
				GlobalVars.Tickets = (int)t2.CurrentValue;
				TicketsText.text = string.Format (DisplayTickets, GlobalVars.Tickets);
			}, (t2) => 
			{
				GlobalVars.Save();
			}
		);
	}

	/// <summary>
	/// Counts the balance up by Amount over one second and saves at the end. Both pending count
	/// tweens are first ended with TweenStopBehavior.Complete, so the new count starts from a
	/// settled balance.
	/// </summary>
	void IncTickets(int Amount)
	{
		TweenFactory.RemoveTweenKey ("DecTickets", TweenStopBehavior.Complete);
		TweenFactory.RemoveTweenKey ("IncTickets", TweenStopBehavior.Complete);
		TweenFactory.Tween ("IncTickets", GlobalVars.Tickets, GlobalVars.Tickets + Amount, 1.0f, TweenScaleFunctions.Linear, (t2) => 
		                    {
			GlobalVars.Tickets = (int)t2.CurrentValue;
			TicketsText.text = string.Format (DisplayTickets, GlobalVars.Tickets);
		}, (t2) => 
		                    {
			GlobalVars.Save();
		}
		);
	}

	void PlaySound(AudioClip Which)
	{
		SoundPlayer.PlayOneShot(Which, GlobalVars.SoundVolume);
	}

	/// <summary>
	/// Refreshes the total bet, the bet label and the pay table for the current bet; five lines are
	/// played, so a spin costs five times the bet. It only turns the spin button on when the
	/// balance covers a spin and never turns it off; CLICK_Spin does that.
	/// </summary>
	void UpdateBetButton()
	{
		TotalBetText.text = "Total Bet: " + (5 * GlobalVars.Bet);

		BetText.text = GlobalVars.Bet.ToString();

		if (GlobalVars.Tickets >= GlobalVars.Bet * 5)
			ButtonSpin.GetComponent<Button>().interactable = true;

		for (int i = 0; i < PayTableAmountsText.Length; i++)
		{
			// Example: at bet 10 the first row shows 8,000 and the last shows 20.
			PayTableAmountsText[i].text = string.Format ("{0:N0}", PayTableWins[i] * GlobalVars.Bet);
		}
	}

	/// <summary>
	/// Starts a spin: checks the balance, takes the cost, locks the buttons, starts the looping
	/// spin music and primes the reel state that FixedUpdate drives.
	/// </summary>
	public void CLICK_Spin()
	{
		PlaySound(ButtonSound);

		// When a spin can't be paid, the spin button is disabled and the bet buttons are enabled
		// so a lower bet can be chosen.
		if (GlobalVars.Tickets < GlobalVars.Bet * 5)
		{
			ButtonSpin.GetComponent<Button>().interactable = false;
			Button_RaiseBet.interactable = true;
			Button_LowerBet.interactable = true;

			return;
		}

		if (!SpinTillWin)
		{
			DecTickets (GlobalVars.Bet * 5);
		}

		// GlobalVars.Tickets is lowered at once by the cost, raised to the cost first so the
		// result is not below zero; while the DecTickets tween runs, its next update overwrites
		// this with the counted value.
		if (GlobalVars.Tickets < GlobalVars.Bet * 5)
			GlobalVars.Tickets = GlobalVars.Bet * 5;

		GlobalVars.Tickets = GlobalVars.Tickets - (GlobalVars.Bet * 5);

		Button_RaiseBet.interactable = false;
		Button_LowerBet.interactable = false;
		ButtonSpin.GetComponent<Button>().interactable = false;

		NeedsMiniGame = false;

		ReelsSpinning = true;
		SoundPlayer.clip = ReelsSpinMusic;
		SoundPlayer.loop = true;
		SoundPlayer.volume = GlobalVars.MusicVolume;
		SoundPlayer.Play();

		SmoothSpin = 0;
		JustMoveCount = 12 + UnityEngine.Random.Range(0, 12); // Number of times to go around before slow down when spinning starts

		ReelSpinning1 = true;
		ReelSpinning2 = true;
		ReelSpinning3 = true;

		// A ReelStop of -1 matches no position, so a reel keeps spinning until its stop is drawn.
		// Only reel 1's stop is drawn now; reel 2's is drawn when reel 1 stops and reel 3's when
		// reel 2 stops.
		ReelStop1 = -1;
		ReelStop2 = -1;
		ReelStop3 = -1;

		ReelStop1 = GetReelStop(1);
		ReelStop2 = -1;
		ReelStop3 = -1;

		Multiplier = 1;

		// The first step runs once FixedUpdate has counted 20 ms.
		SpinUpdateTimer = 20;
	}

	/// <summary>
	/// Cycles the bet 1, 2, 3, 5, 10, 25 and back to 1; any other value, such as 50 from
	/// CLICK_RaiseBet, also goes to 1.
	/// </summary>
	public void CLICK_Bet()
	{
		PlaySound(ButtonSound);

		if (GlobalVars.Bet == 1)
		{
			GlobalVars.Bet = 2;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 2)
		{
			GlobalVars.Bet = 3;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 3)
		{
			GlobalVars.Bet = 5;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 5)
		{
			GlobalVars.Bet = 10;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 10)
		{
			GlobalVars.Bet = 25;
			UpdateBetButton();
			return;
		}

		GlobalVars.Bet = 1;
		UpdateBetButton();
	}

	public void CLICK_Options()
	{
		PlaySound(ButtonSound);
		
		// A new options screen is made from OptionsScreen on each click; this controller keeps no
		// reference to it.
		Instantiate (OptionsScreen);
	}
	

	public void CLICK_Quit()
	{
		PlaySound(ButtonSound);
		SceneManager.LoadScene("Title Screen");
	}

	/// <summary>
	/// Draws a stop position for reel 1, 2 or 3. Range(0, 25) gives 0 to 24; an odd value is a
	/// blank and is returned as drawn, and an even value is the symbol Order[reel - 1][Which / 2].
	/// </summary>
	int GetReelStop(int reel)
	{
		int Which = UnityEngine.Random.Range(0, 25);
		int Type = Order[reel - 1][Which / 2];

		if (Which % 2 == 1)
			return Which;

		if (reel == 3)
		{
			if (Type == REEL_PRIZEWHEEL)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
					return Which;
				Which = Which + 1;
			}
			// On reel 3 a drawn minigame symbol is kept only when the second draw is 51 to 99, 49
			// cases of 100; otherwise the stop moves to the blank after it. Example: Which 0 with
			// a draw of 30 returns 1.
			if (Type == REEL_MiniGame)
			{
				if (UnityEngine.Random.Range(0, 100) > 50)
					return Which;
				Which = Which + 1;
			}
		}

		return Which;
	}

	/// <summary>
	/// Redraws one reel's three visible symbols. Spot is the first of its three ReelSpots slots (1,
	/// 4 or 7) and also selects the reel's strip and x position. Existing symbols are destroyed and
	/// made again on every call.
	/// </summary>
	void UpdateReel(int Spot, int Reel)
	{
		// ReelPos is the strip index shown in the middle slot; its neighbours wrap around the 13
		// entries, so index 0 pairs with 12. Example: Reel 25 gives ReelPos 12, ReelTop 11 and
		// ReelBottom 0.
		int ReelPos = Reel / 2;
		int ReelTop = ReelPos - 1;
		if (ReelTop < 0)
			ReelTop = 12;
		int ReelBottom = ReelPos + 1;
		if (ReelBottom > 12)
			ReelBottom = 0;

		int YPos = 0;
		// An even (symbol) position is drawn 45 units higher than an odd (blank) one, so each step
		// of a reel moves the strip by half of the 90-unit symbol spacing.
		if (Reel % 2 == 0)
			YPos = 45;

		// Spinning Balance
		int Strip = 0;
		int XPos = 60;
		// SmoothSpin is added only to reels still spinning, so a stopped reel is drawn at rest.
		if (ReelSpinning1 && Spot == 1)
			YPos = YPos + SmoothSpin;
		if (ReelSpinning2 && Spot == 4)
			YPos = YPos + SmoothSpin;
		if (ReelSpinning3 && Spot == 7)
			YPos = YPos + SmoothSpin;

		if (Spot == 4)
		{
			Strip = 1;
			XPos = 169;
		}
		if (Spot == 7)
		{
			Strip = 2;
			XPos = 277;
		}

		ReelTop = Order[Strip][ReelTop];
		ReelPos = Order[Strip][ReelPos];
		ReelBottom = Order[Strip][ReelBottom];

		// The middle symbol sits at YPos + 280, the lower-index neighbour 90 below it and the
		// higher-index one 90 above; the three go into ReelSpots[Spot], [Spot + 1] and [Spot + 2].
		int YPosTop = YPos + 325 + 45 - 90;
		int YPosMid = 90;
		
		// The old symbol object is destroyed before a new one is made, so each slot holds one
		// object.
		if (ReelSpots[Spot] != null)
			Destroy (ReelSpots[Spot]);
		ReelSpots[Spot] = Instantiate(ReelSymbols[ReelTop]);
		Vector3 NewPos = new Vector3(XPos, YPosTop - YPosMid, 0.0f);
		ReelSpots[Spot].transform.parent = ReelsHolder.transform;
		ReelSpots[Spot].transform.localPosition = NewPos - ReelsHolder.transform.position;
		ReelSpots[Spot].transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);

		Spot ++;
		if (ReelSpots[Spot] != null)
			Destroy (ReelSpots[Spot]);
		ReelSpots[Spot] = Instantiate(ReelSymbols[ReelPos]);
		NewPos = new Vector3(XPos, YPosTop, 0.0f);
		ReelSpots[Spot].transform.parent = ReelsHolder.transform;
		ReelSpots[Spot].transform.localPosition = NewPos - ReelsHolder.transform.position;
		ReelSpots[Spot].transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);

		Spot ++;
		if (ReelSpots[Spot] != null)
			Destroy (ReelSpots[Spot]);
		ReelSpots[Spot] = Instantiate(ReelSymbols[ReelBottom]);
		NewPos = new Vector3(XPos, YPosTop + YPosMid, 0.0f);
		ReelSpots[Spot].transform.parent = ReelsHolder.transform;
		ReelSpots[Spot].transform.localPosition = NewPos - ReelsHolder.transform.position;
		ReelSpots[Spot].transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
	}
	
	void ProcessSpin()
	{
		if (ReelsSpinning)
		{
			DoSpinning();
		}
	}

	/// <summary>
	/// Each 20 ms tick adds 32 to SmoothSpin. At 32 the spinning reels are only redrawn with that
	/// offset; the next tick reaches 64, which is 47 or more, so the offset resets and UpdateSpin
	/// moves the reels one position. A reel thus moves once every two ticks, or 40 ms.
	/// </summary>
	void DoSpinning()
	{
		SmoothSpin = SmoothSpin + 32;
		if (SmoothSpin >= 47)
		{
			SmoothSpin = 0;
			UpdateSpin();
		}
		else
		{
			if (ReelSpinning1)
				UpdateReel(1, Reel1);
			if (ReelSpinning2)
				UpdateReel(4, Reel2);
			if (ReelSpinning3)
				UpdateReel(7, Reel3);
		}
	}

	void PlayStopSound()
	{
		SoundPlayer.PlayOneShot(ReelsStopSound, GlobalVars.SoundVolume);
	}

	/// <summary>
	/// Moves every spinning reel one position, then stops reels in order once JustMoveCount has run
	/// out. Reel 2 can only stop after reel 1, and reel 3 after reel 2, each on a stop drawn when
	/// the reel before it stopped.
	/// </summary>
	void UpdateSpin()
	{
		// Each bounce goes down 25 units and back up, 0.125 s each way.
		float BounceTime = 0.125f;

		JustSpin();

		if (JustMoveCount > 0)
		{
			JustMoveCount --;
		}
		else
		{
		// Stopping redraws the reel without SmoothSpin, then bounces its three symbols; DoMoveUp1
		// runs after the last bounce ends.
		if (ReelSpinning1 && Reel1 == ReelStop1)
		{
			PlayStopSound();
			ReelSpinning1 = false;
			UpdateReel(1, Reel1);
			
			TweenFactory.Tween ("MoveReel1Down", ReelSpots[1].transform.localPosition.y, ReelSpots[1].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t1) => {
				Vector3 MoveBack = ReelSpots[1].transform.localPosition;
				MoveBack.y = t1.CurrentValue;
				ReelSpots[1].transform.localPosition = MoveBack;
			}, (t1) => {
				
				TweenFactory.Tween ("MoveReel1Down", ReelSpots[1].transform.localPosition.y, ReelSpots[1].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t2) => {
					Vector3 MoveBack = ReelSpots[1].transform.localPosition;
					MoveBack.y = t2.CurrentValue;
					ReelSpots[1].transform.localPosition = MoveBack;
				}, (t2) => {});
			});
			
			TweenFactory.Tween ("MoveReel2Down", ReelSpots[2].transform.localPosition.y, ReelSpots[2].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t3) => {
				Vector3 MoveBack = ReelSpots[2].transform.localPosition;
				MoveBack.y = t3.CurrentValue;
				ReelSpots[2].transform.localPosition = MoveBack;
			}, (t3) => {
				TweenFactory.Tween ("MoveReel2Down", ReelSpots[2].transform.localPosition.y, ReelSpots[2].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t4) => {
					Vector3 MoveBack = ReelSpots[2].transform.localPosition;
					MoveBack.y = t4.CurrentValue;
					ReelSpots[2].transform.localPosition = MoveBack;
				}, (t4) => {});
			});
			
			TweenFactory.Tween ("MoveReel3Down", ReelSpots[3].transform.localPosition.y, ReelSpots[3].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t5) => {
				Vector3 MoveBack = ReelSpots[3].transform.localPosition;
				MoveBack.y = t5.CurrentValue;
				ReelSpots[3].transform.localPosition = MoveBack;
			}, (t5) => {
				TweenFactory.Tween ("MoveReel3Down", ReelSpots[3].transform.localPosition.y, ReelSpots[3].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t6) => {
					Vector3 MoveBack = ReelSpots[3].transform.localPosition;
					MoveBack.y = t6.CurrentValue;
					ReelSpots[3].transform.localPosition = MoveBack;
				}, (t6) => { DoMoveUp1();});
			});

			// Reel 2's stop is drawn only now; until then ReelStop2 is -1 and can't match Reel2.
			ReelStop2 = GetReelStop(2);

		}
		if (ReelSpinning2)
		{
		// This check runs in the same call right after reel 1 stops, so reel 2 can stop on this
		// very step if it is already at its stop.
		if (!ReelSpinning1 && Reel2 == ReelStop2)
		{
			PlayStopSound();
			ReelSpinning2 = false;
			UpdateReel(4, Reel2);
						
			TweenFactory.Tween ("MoveReel4Down", ReelSpots[4].transform.localPosition.y, ReelSpots[4].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t7) => {
				Vector3 MoveBack = ReelSpots[4].transform.localPosition;
				MoveBack.y = t7.CurrentValue;
				ReelSpots[4].transform.localPosition = MoveBack;
			}, (t7) => {
				TweenFactory.Tween ("MoveReel4Down", ReelSpots[4].transform.localPosition.y, ReelSpots[4].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t8) => {
					Vector3 MoveBack = ReelSpots[4].transform.localPosition;
					MoveBack.y = t8.CurrentValue;
					ReelSpots[4].transform.localPosition = MoveBack;
				}, (t8) => {});
			});
			
			TweenFactory.Tween ("MoveReel5Down", ReelSpots[5].transform.localPosition.y, ReelSpots[5].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t9) => {
				Vector3 MoveBack = ReelSpots[5].transform.localPosition;
				MoveBack.y = t9.CurrentValue;
				ReelSpots[5].transform.localPosition = MoveBack;
			}, (t9) => {
				
				TweenFactory.Tween ("MoveReel5Down", ReelSpots[5].transform.localPosition.y, ReelSpots[5].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t10) => {
					Vector3 MoveBack = ReelSpots[5].transform.localPosition;
					MoveBack.y = t10.CurrentValue;
					ReelSpots[5].transform.localPosition = MoveBack;
				}, (t10) => {});
			});
			
			TweenFactory.Tween ("MoveReel6Down", ReelSpots[6].transform.localPosition.y, ReelSpots[6].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t11) => {
				Vector3 MoveBack = ReelSpots[6].transform.localPosition;
				MoveBack.y = t11.CurrentValue;
				ReelSpots[6].transform.localPosition = MoveBack;
			}, (t11) => {
				TweenFactory.Tween ("MoveReel6Down", ReelSpots[6].transform.localPosition.y, ReelSpots[6].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t12) => {
					Vector3 MoveBack = ReelSpots[6].transform.localPosition;
					MoveBack.y = t12.CurrentValue;
					ReelSpots[6].transform.localPosition = MoveBack;
				}, (t12) => { DoMoveUp2();});
			});
			
			// GetTestWin scores all five lines with reel 3 at the drawn stop and reels 1 and 2
			// where they are. In 74 of 100 cases (a draw of 26 to 99) a second stop is drawn and
			// kept unless it pays more than the first. Example: first pays 50, second 0, so the
			// second stays; first 0, second 50, so the first comes back.
			ReelStop3 = GetReelStop(3);
			int StoredWin = GetTestWin();
			int StoredReelStop = ReelStop3;
			if (UnityEngine.Random.Range(0, 100) > 25)
			{
				ReelStop3 = GetReelStop(3);
				if (GetTestWin() > StoredWin)
					ReelStop3 = StoredReelStop;
			}
		}
		}
		if (ReelSpinning3)
		{
		if (!ReelSpinning2 && Reel3 == ReelStop3)
		{
			// Stopping the source ends the looping spin music CLICK_Spin started.
			SoundPlayer.Stop();
			PlayStopSound();
			ReelSpinning3 = false;
			UpdateReel(7, Reel3);
			
			TweenFactory.Tween ("MoveReel7Down", ReelSpots[7].transform.localPosition.y, ReelSpots[7].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t13) => {
				Vector3 MoveBack = ReelSpots[7].transform.localPosition;
				MoveBack.y = t13.CurrentValue;
				ReelSpots[7].transform.localPosition = MoveBack;
			}, (t13) => {
				TweenFactory.Tween ("MoveReel7Down", ReelSpots[7].transform.localPosition.y, ReelSpots[7].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t14) => {
					Vector3 MoveBack = ReelSpots[7].transform.localPosition;
					MoveBack.y = t14.CurrentValue;
					ReelSpots[7].transform.localPosition = MoveBack;
				}, (t14) => {});
			});
			
			TweenFactory.Tween ("MoveReel8Down", ReelSpots[8].transform.localPosition.y, ReelSpots[8].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t15) => {
				Vector3 MoveBack = ReelSpots[8].transform.localPosition;
				MoveBack.y = t15.CurrentValue;
				ReelSpots[8].transform.localPosition = MoveBack;
			}, (t15) => {
				TweenFactory.Tween ("MoveReel8Down", ReelSpots[8].transform.localPosition.y, ReelSpots[8].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t16) => {
					Vector3 MoveBack = ReelSpots[8].transform.localPosition;
					MoveBack.y = t16.CurrentValue;
					ReelSpots[8].transform.localPosition = MoveBack;
				}, (t16) => {});
			});
			
			TweenFactory.Tween ("MoveReel9Down", ReelSpots[9].transform.localPosition.y, ReelSpots[9].transform.localPosition.y - 25.0f, BounceTime, TweenScaleFunctions.Linear, (t17) => {
				Vector3 MoveBack = ReelSpots[9].transform.localPosition;
				MoveBack.y = t17.CurrentValue;
				ReelSpots[9].transform.localPosition = MoveBack;
			}, (t17) => {
				TweenFactory.Tween ("MoveReel9Down", ReelSpots[9].transform.localPosition.y, ReelSpots[9].transform.localPosition.y + 25.0f, BounceTime, TweenScaleFunctions.Linear, (t18) => {
					Vector3 MoveBack = ReelSpots[9].transform.localPosition;
					MoveBack.y = t18.CurrentValue;
					ReelSpots[9].transform.localPosition = MoveBack;
				}, (t18) => { 
					// FinishSpin runs only after the last bounce and any move-up on reel 3, so
					// scoring reads the final positions.
					DoMoveUp3();
					FinishSpin();});
			});
		}
		}
		}
	}

	/// <summary>
	/// WinLines and WinAmount are filled in order of winning lines, up to five. WinType is indexed
	/// by line number 1 to 5 and holds the pay table row that line last paid on.
	/// </summary>
	int [] WinLines = new int [6];
	int [] WinAmount = new int [6];
	int [] WinType = new int [6];

	void FinishSpin()
	{
		WinCoins = 0;

		TotalWin = 0;
		WinCount = 0;
		NewSpinTillWin = false;

		for (int Line = 0; Line < 5; Line ++)
		{
			// Reset for each line because several pay tiers add to WinCoins instead of setting it.
			WinCoins = 0;
			CheckWin(Line + 1);
			
			if (WinCoins > 0)
			{
				WinLines [WinCount] = Line + 1;
				WinAmount [WinCount] = WinCoins;
				WinCount ++;
				TotalWin = TotalWin + WinCoins;
			}
		}

		// A spin-to-win symbol found during a spin-till-win run does not start a new run.
		if (SpinTillWin)
		{
			NewSpinTillWin = false;
		}

		ReelsSpinning = false;

		if (TotalWin > 0)
		{
			SpinTillWin = false;
			SpinTillWin = NewSpinTillWin;
			NewSpinTillWin = false;
			DoWins(0);
		}
		else
		{
			if (!SpinTillWin)
			{
				SpinTillWin = NewSpinTillWin;
			}

			// With no win, the spin-end sound plays at music volume.
			SoundPlayer.PlayOneShot(ReelsSpinEnd, GlobalVars.MusicVolume);
			
			if (NeedsMiniGame)
			{
				SpinTillWin = false;
				NeedsMiniGame = false;

				// The bet is stored even though it doesn't change here, because DONE_Minigame
				// always restores GlobalVars.Bet from StoredBet.
				StoredBet = GlobalVars.Bet;
				Minigame.Begin(DONE_Minigame);
				PayTableAmounts.SetActive(false);
			}
			else
			NextSpin();
		}
	}

	/// <summary>
	/// Starts an automatic spin; the buttons are locked first, and CLICK_Spin still checks the
	/// balance and may unlock them.
	/// </summary>
	void SpinAgain()
	{
		Button_RaiseBet.interactable = false;
		Button_LowerBet.interactable = false;
		ButtonSpin.GetComponent<Button>().interactable = false;

		CLICK_Spin();
	}

	/// <summary>
	/// Answer 1 stops the background sound and shows the rewarded video; play then resumes through
	/// RewardedVideoAdRewardedEvent and the ad bonus game, or through RewardedVideoInitFailEvent.
	/// Any other answer skips the ad and restarts the NextAdTime wait.
	/// </summary>
	public void DONE_MessageBox_Bonus(int Answer)
	{
		if (Answer == 1)
		{
			BackgroundSound.Stop();
			Supersonic.Agent.showRewardedVideo("DefaultRewardedVideo");
		}
		else
		{
			BackgroundSound.Play();
			BackgroundSound.volume = GlobalVars.SoundVolume;
			NeedsAd = false;
			GlobalVars.NextAdTimeStamp = DateTime.Now + new TimeSpan (0, NextAdTime, 0);
			GlobalVars.Save();
			NextSpin();
		}
	}

	/// <summary>
	/// Hands control back after a spin or bonus. A pending ad offer comes first; then an automatic
	/// spin after two seconds when spin-till-win or AutoSpin is on; else the buttons are unlocked
	/// for the player.
	/// </summary>
	void NextSpin()
	{
		if (NeedsAd)
		{
			NeedsAd = false;
			
			GameObject NewMB = Instantiate(MBPrefab, Vector3.zero, Quaternion.identity, Holder.transform);
			NewMB.transform.localPosition = Vector3.zero;
			NewMB.GetComponent<MessageBox>().Open("Get a Reward", "Watch a short ad and get up to 25,000!", DONE_MessageBox_Bonus,
			                                      "Collect", "Skip");
			
		}
		else
		{
			// AutoSpin is turned off when the balance can't pay the next spin; SpinTillWin is not,
			// and CLICK_Spin then refuses the spin.
			if (GlobalVars.Bet * 5 > GlobalVars.Tickets)
				AutoSpin.isOn = false;
			
			if (SpinTillWin || AutoSpin.isOn)
			{
				TweenFactory.Tween ("NextSpinWait", 1.0f, 0.0f, 2.0f, TweenScaleFunctions.Linear, (t5) =>
				                    {
				}, (t5) =>
				                    {
					SpinAgain();
				});
			}
			else
			{
				ButtonSpin.GetComponent<Button>().interactable = true;
				Button_RaiseBet.interactable = true;
				Button_LowerBet.interactable = true;
			}
		}
	}

	/// <summary>
	/// Moves every spinning reel back one position, wrapping 0 to 25, and redraws it with
	/// SmoothSpin, which DoSpinning has just reset to 0.
	/// </summary>
	void JustSpin()
	{
		if (ReelSpinning1)
		{
			Reel1 = Reel1 - 1;
			if (Reel1 < 0)
				Reel1 = 25;
		}
		if (ReelSpinning2)
		{
			Reel2 = Reel2 - 1;
			if (Reel2 < 0)
				Reel2 = 25;
		}
		if (ReelSpinning3)
		{
			Reel3 = Reel3 - 1;
			if (Reel3 < 0)
				Reel3 = 25;
		}
		
		if (ReelSpinning1)
			UpdateReel(1, Reel1);
		if (ReelSpinning2)
			UpdateReel(4, Reel2);
		if (ReelSpinning3)
			UpdateReel(7, Reel3);
	}

	/// <summary>
	/// Scores one payline into WinCoins and WinType[Line]; the first matching tier wins, from three
	/// wilds down to one cherry. UseReelStop reads reel 3 at ReelStop3 instead of Reel3, for the
	/// test scoring done before reel 3 stops.
	/// </summary>
	void CheckWin(int Line, bool UseReelStop = false)
	{
		int Type;
		int Type2;
		int Type3;

		int Reel1Pos = Reel1;
		int Reel2Pos = Reel2;
		int Reel3Pos = Reel3;
		if (UseReelStop)
			Reel3Pos = ReelStop3;

		if (Line == 3)
		{
			Reel1Pos --;
			Reel2Pos --;
			Reel3Pos --;
			if (Reel1Pos < 0)
				Reel1Pos = 25;
			if (Reel2Pos < 0)
				Reel2Pos = 25;
			if (Reel3Pos < 0)
				Reel3Pos = 25;
		}
		if (Line == 2)
		{
			Reel1Pos ++;
			Reel2Pos ++;
			Reel3Pos ++;
			if (Reel1Pos > 25)
				Reel1Pos = 0;
			if (Reel2Pos > 25)
				Reel2Pos = 0;
			if (Reel3Pos > 25)
				Reel3Pos = 0;
		}
		if (Line == 4)
		{
			Reel1Pos ++;
			Reel3Pos --;
			if (Reel3Pos < 0)
				Reel3Pos = 25;
			if (Reel1Pos > 25)
				Reel1Pos = 0;
		}
		if (Line == 5)
		{
			Reel1Pos --;
			Reel3Pos ++;
			if (Reel1Pos < 0)
				Reel1Pos = 25;
			if (Reel3Pos > 25)
				Reel3Pos = 0;
		}

		// Normal Checks
		Type = Order[0][Reel1Pos / 2];
		Type2 = Order[1][Reel2Pos / 2];
		Type3 = Order[2][Reel3Pos / 2];
		
		// Odd positions are the blanks between symbols.
		if (Reel1Pos % 2 != 0)
			Type = REEL_BLANK;
		if (Reel2Pos % 2 != 0)
			Type2 = REEL_BLANK;
		
		if (Reel3Pos % 2 != 0)
			Type3 = REEL_BLANK;
		
		// Move-up bars pay as the plain bar of the same size.
		if (Type == REEL_MOVEUP1BAR)
			Type = REEL_BAR1;
		if (Type == REEL_MOVEUP2BAR)
			Type = REEL_BAR2;
		if (Type == REEL_MOVEUP3BAR)
			Type = REEL_BAR3;
		if (Type2 == REEL_MOVEUP1BAR)
			Type2 = REEL_BAR1;
		if (Type2 == REEL_MOVEUP2BAR)
			Type2 = REEL_BAR2;
		if (Type2 == REEL_MOVEUP3BAR)
			Type2 = REEL_BAR3;
		if (Type3 == REEL_MOVEUP1BAR)
			Type3 = REEL_BAR1;
		if (Type3 == REEL_MOVEUP2BAR)
			Type3 = REEL_BAR2;
		if (Type3 == REEL_MOVEUP3BAR)
			Type3 = REEL_BAR3;

		// Minigame Check
		if (Line == 1 && Check1Kind(REEL_MiniGame, Type, Type2, Type3, false))
		{
			if (UseReelStop)
				WinCoins = 100;
			else
				NeedsMiniGame = true;

			return;
		}

		int Bet = GlobalVars.Bet;

		// 7,7,7 Check
		if (Check3Kind(REEL_WILD, Type, Type2, Type3, true))
		{
			// Three wilds pay 800 × bet without Multiplier. The tiers below include Multiplier,
			// which each check resets and raises by WildAmount per wild; with WildAmount at 1,
			// Multiplier stays 1.
			WinCoins = 800 * Bet;
			WinType[Line] = 0;
			return;
		}
		// Red 7,Red 7,Red 7 Check
		if (Check3Kind(REEL_REDSEVEN, Type, Type2, Type3, true))
		{
			WinCoins = 80 * Bet * Multiplier;
			WinType[Line] = 1;
			return;
		}
		// Bar3, Bar3, Bar3 Check
		if (Check3Kind(REEL_BAR3, Type, Type2, Type3, true))
		{
			WinCoins = WinCoins + (40 * Bet * Multiplier);
			WinType[Line] = 2;
			return;
		}
		// Bar2 x3 Check
		if (Check3Kind(REEL_BAR2, Type, Type2, Type3, true))
		{
			WinCoins = WinCoins + (25 * Bet * Multiplier);
			WinType[Line] = 3;
			return;
		}
		// Bar1 x3 Check
		if (Check3Kind(REEL_BAR1, Type, Type2, Type3, true))
		{
			WinCoins = WinCoins + (10 * Bet * Multiplier);
			WinType[Line] = 4;
			return;
		}
		// Cherry x3 Check
		if (Check3Kind(REEL_CHERRY, Type, Type2, Type3, true))
		{
			WinCoins = WinCoins + (10 * Bet * Multiplier);
			WinType[Line] = 5;
			return;
		}
		// 3 Bars Check (any)
		if (CheckAnyBars(Type, Type2, Type3))
		{
			WinCoins = WinCoins + (5 * Bet * Multiplier);
			WinType[Line] = 6;
			return;
		}
		// 2 Cherries
		if (Check2Kind(REEL_CHERRY, Type, Type2, Type3, true))
		{
			WinCoins = WinCoins + (5 * Bet);
			WinType[Line] = 7;
			return;
		}
		// 1 Cherry
		if (Check1Kind(REEL_CHERRY, Type, Type2, Type3, true))
		{
			WinCoins = WinCoins + (2 * Bet);
			WinType[Line] = 8;
			return;
		}

		// Add Spin till win check
		if (Line == 1 && Check1Kind(REEL_SPINTOWIN, Type, Type2, Type3, false))
		{
			if (!NewSpinTillWin && !SpinTillWin)
				NewSpinTillWin = true;

			return;
		}

	}
	
	/// <summary>
	/// True when all three symbols equal Type after wild substitution: each wild becomes Type and
	/// multiplies Multiplier by WildAmount, and a rodeo wild substitutes on the third reel only.
	/// Example: Type cherry with cherry, wild, cherry matches.
	/// </summary>
	bool Check3Kind(int Type, int Type1, int Type2, int Type3, bool AllowWild = true)
	{
		Multiplier = 1;
		
		// Wild Check
		if (AllowWild)
		{
			if (Type1 == REEL_WILD)
			{
				Multiplier = Multiplier * WildAmount;
				Type1 = Type;
			}
			if (Type2 == REEL_WILD)
			{
				Multiplier = Multiplier * WildAmount;
				Type2 = Type;
			}
			if (Type3 == REEL_WILD)
			{
				Multiplier = Multiplier * WildAmount;
				Type3 = Type;
			}
		}
		
		if (Type3 == REEL_RODEOWILD && AllowWild)
		{
			Type3 = Type;
		}
		
		if (Type1 == Type && Type2 == Type && Type3 == Type)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Treats wilds, a third-reel rodeo wild and every bar size as a single bar, then needs all
	/// three. Example: bar 3, wild, bar 2 passes. CheckWin calls it after the same-bar checks, so
	/// only mixed bars reach the 5 × bet tier.
	/// </summary>
	bool CheckAnyBars(int Type1, int Type2, int Type3)
	{
		Multiplier = 1;
		
		// Wild Check
		if (Type1 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type1 = REEL_BAR1;
		}
		if (Type2 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type2 = REEL_BAR1;
		}
		if (Type3 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type3 = REEL_BAR1;
		}
		
		if (Type3 == REEL_RODEOWILD)
		{
			Type3 = REEL_BAR1;
		}

		if (Type1 == REEL_BAR2 || Type1 == REEL_BAR3)
			Type1 = REEL_BAR1;
		if (Type2 == REEL_BAR2 || Type2 == REEL_BAR3)
			Type2 = REEL_BAR1;
		if (Type3 == REEL_BAR2 || Type3 == REEL_BAR3)
			Type3 = REEL_BAR1;

		if (Type1 == REEL_BAR1 && Type2 == REEL_BAR1 && Type3 == REEL_BAR1)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Like CheckAnyBars for sevens: white and blue sevens and wilds all count as red sevens.
	/// </summary>
	bool CheckAnySevens(int Type1, int Type2, int Type3)
	{
		Multiplier = 1;
		
		// Wild Check
		if (Type1 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type1 = REEL_REDSEVEN;
		}
		if (Type2 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type2 = REEL_REDSEVEN;
		}
		if (Type3 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type3 = REEL_REDSEVEN;
		}
		
		if (Type1 == REEL_WHITESEVEN || Type1 == REEL_BLUESEVEN)
			Type1 = REEL_REDSEVEN;
		if (Type2 == REEL_WHITESEVEN || Type2 == REEL_BLUESEVEN)
			Type2 = REEL_REDSEVEN;
		if (Type3 == REEL_WHITESEVEN || Type3 == REEL_BLUESEVEN)
			Type3 = REEL_REDSEVEN;

		if (Type1 == REEL_REDSEVEN && Type2 == REEL_REDSEVEN && Type3 == REEL_REDSEVEN)
		{
			return true;
		}
		
		return false;
	}

	// Only looks for exactly 2 of a kind, at most one wild
	bool Check2Kind(int Type, int Type1, int Type2, int Type3)
	{
		int Count = 0;
		int WildCount = 0;
		
		Multiplier = 1;
		
		// Wild Check
		if (Type1 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type1 = Type;
			WildCount ++;
		}
		if (Type2 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type2 = Type;
			WildCount ++;
		}
		if (Type3 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type3 = Type;
			WildCount ++;
		}
		
		if (Type3 == REEL_RODEOWILD)
		{
			Type3 = Type;
		}
		
		if (Type1 == Type)
			Count ++;
		if (Type2 == Type)
			Count ++;
		if (Type3 == Type)
			Count ++;
		
		if (WildCount > 1)
			return false;
		
		if (Count != 2)
			return false;
		
		return true;
	}

	// Allows wilds for this check
	bool Check2Kind(int Type, int Type1, int Type2, int Type3, bool IncludeWild)
	{
		int Count = 0;
		int WildCount = 0;
		
		Multiplier = 1;
		
		// Wild Check
		if (Type1 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type1 = Type;
			WildCount ++;
		}
		if (Type2 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type2 = Type;
			WildCount ++;
		}
		if (Type3 == REEL_WILD)
		{
			Multiplier = Multiplier * WildAmount;
			Type3 = Type;
			WildCount ++;
		}
		
		if (Type3 == REEL_RODEOWILD)
		{
			Type3 = Type;
		}
		
		if (Type1 == Type)
			Count ++;
		if (Type2 == Type)
			Count ++;
		if (Type3 == Type)
			Count ++;
		
		// With IncludeWild, any count of two or more passes and the wild limit is ignored.
		// CheckWin calls this after the three-cherry check, which uses the same substitution, so
		// the count is exactly two by then. Example: cherry, blank, wild counts two and passes.
		if (IncludeWild)
		{
			if (Count < 2)
				return false;
			
			return true;
		}
		
		if (WildCount > 1)
			return false;
		
		if (Count != 2)
			return false;
		
		return true;
	}

	// wild cards allowed if IncludeWild is true
	bool Check1Kind(int Type, int Type1, int Type2, int Type3, bool IncludeWild)
	{
		// True only for exactly one match. With IncludeWild each wild becomes Type first, so
		// cherry, wild, blank counts two and fails; without it, as for the minigame and
		// spin-to-win checks, wilds stay themselves.
		int Count = 0;
		
		Multiplier = 1;
		
		if (IncludeWild)
		{
			// Wild Check
			if (Type1 == REEL_WILD)
			{
				Multiplier = Multiplier * WildAmount;
				Type1 = Type;
			}
			if (Type2 == REEL_WILD)
			{
				Multiplier = Multiplier * WildAmount;
				Type2 = Type;
			}
			if (Type3 == REEL_WILD)
			{
				Multiplier = Multiplier * WildAmount;
				Type3 = Type;
			}
		}
		
		if (Type1 == Type)
			Count ++;
		if (Type2 == Type)
			Count ++;
		if (Type3 == Type)
			Count ++;
		
		if (Count == 1)
			return true;
		
		return false;
	}

	/// <summary>
	/// One winning line gets its text window, or the big-win window when the total is large enough,
	/// and the whole total is credited. With more lines, DONE_FlashWin calls DoWins again for each
	/// index; Which counts 0, 1, ... and when it equals WinCount every line has been shown, so the
	/// total window follows. Example: two lines show at Which 0 and 1, then the total at 2.
	/// </summary>
	void DoWins(int Which)
	{
	if (WinCount == 1)
	{
		if (!DisplayWinEffect())
		{
			ShowWinTextWindow(Which, WinLines[Which], WinAmount[Which], true);
			SoundPlayer.PlayOneShot(LineWinSound, GlobalVars.SoundVolume);
		}
		
		IncTickets(TotalWin);
	}
	else
	{
		if (WinCount == Which)
		{
			WinCount = 0;

			// The total window goes on to the minigame or the next spin, so the big-win window
			// does not.
			if (!DisplayWinEffect(false))
			{
				SoundPlayer.PlayOneShot(LineWinSound, GlobalVars.SoundVolume);
			}

			IncTickets(TotalWin);
			
			ShowTotalWinTextWindow();
		}
		else
		{
			ShowWinTextWindow(Which, WinLines[Which], WinAmount[Which], false);
			SoundPlayer.PlayOneShot(MultiLineWinSound, GlobalVars.SoundVolume);
		}
	}
	}

	/// <summary>
	/// Tiers are checked from largest to smallest, as multiples of the bet. Example: at bet 5, more
	/// than 500 is EPIC, more than 250 is HUGE, more than 50 is Big. Returns true when the window
	/// opened, and the window then starts the next spin itself unless NextSpinAfter is false.
	/// </summary>
	bool DisplayWinEffect(bool NextSpinAfter = true)
	{
		int Bet = GlobalVars.Bet;

		// Comparisons are strict, so a total of exactly 10 × bet opens no window.
		if (TotalWin > WINAMOUNT_Epic * Bet)
		{
			SoundPlayer.PlayOneShot(BigWinSounds[2], GlobalVars.MusicVolume);
			BigWinTitleText.text = "EPIC Win!";
			ProcessBigWinWindow(NextSpinAfter);
			return true;
		}
		if (TotalWin > WINAMOUNT_Huge * Bet)
		{
			SoundPlayer.PlayOneShot(BigWinSounds[1], GlobalVars.MusicVolume);
			BigWinTitleText.text = "HUGE Win!";
			ProcessBigWinWindow(NextSpinAfter);
			return true;
		}
		if (TotalWin > WINAMOUNT_Big * Bet)
		{
			SoundPlayer.PlayOneShot(BigWinSounds[0], GlobalVars.MusicVolume);
			BigWinTitleText.text = "Big Win!";
			ProcessBigWinWindow(NextSpinAfter);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Shows the big-win window with confetti and a voice clip; the whole sequence lasts about 2.5
	/// seconds.
	/// </summary>
	void ProcessBigWinWindow(bool NextSpinAfter)
	{
			// The confetti is made without a parent, so it takes the prefab's local position as
			// its own.
			GameObject NewConfetti = Instantiate(Confetti, Vector3.zero, Quaternion.identity);
			NewConfetti.transform.localPosition = Confetti.transform.localPosition;
		
		Vector3 Scale;
		BigWinWindow.SetActive(true);
		BigWinAmountText.text = "0";
		PlayWinEffectSound();
		
		// Alpha and scale rise together from 0 to 1 over 0.25 s; Scale is a local captured by the
		// callbacks, and each one sets all three parts before using it.
		TweenFactory.Tween ("BWinFadeIn", 0.0f, 1.0f, 0.25f, TweenScaleFunctions.Linear, (t2) => {
			BigWinWindow.GetComponent<CanvasGroup>().alpha = t2.CurrentValue;
			Scale.x = t2.CurrentValue;
			Scale.y = t2.CurrentValue;
			Scale.z = t2.CurrentValue;
			BigWinWindow.transform.localScale = Scale;
		}, (t2) => {
			// Counts the shown amount up over one second, holds for one more second, then fades
			// out and goes on to the next spin when NextSpinAfter asks it to.
			TweenFactory.Tween ("BFlashWinWait", 0.0f, TotalWin, 1.0f, TweenScaleFunctions.Linear, (t1) =>
			{
				BigWinAmountText.text = string.Format (DisplayBigWinText, (int)t1.CurrentValue);
			}, (t1) =>
			{
				TweenFactory.Tween ("BFlashWinWait2", 0.0f, TotalWin, 1.0f, TweenScaleFunctions.Linear, (t4) =>
				{
				}, (t4) =>
					{
					TweenFactory.Tween ("BFlashWin", 1.0f, 0.0f, 0.25f, TweenScaleFunctions.Linear, (t3) =>
						{
							BigWinWindow.GetComponent<CanvasGroup>().alpha = t3.CurrentValue;
							Scale.x = t3.CurrentValue;
							Scale.y = t3.CurrentValue;
							Scale.z = t3.CurrentValue;
							BigWinWindow.transform.localScale = Scale;
						}, (t3) =>
						{
							BigWinWindow.SetActive(false);
							if (NextSpinAfter)
								NextSpin();
						});
					});
			});
		});

	}

	/// <summary>
	/// Shows the total with a 0.25 s fade in, a 1.25 s hold and a 0.25 s fade out, then calls
	/// DONE_TotalWin.
	/// </summary>
	void ShowTotalWinTextWindow()
	{
		WinTextWindow.SetActive(true);
		WinText.text = string.Format (DisplayTotalWinText, TotalWin);

		TweenFactory.Tween ("WinFadeIn", 0.0f, 1.0f, 0.25f, TweenScaleFunctions.Linear, (t2) => 
		                    {
			WinTextWindow.GetComponent<CanvasGroup>().alpha = t2.CurrentValue;
		}, (t2) => 
		                    {
			TweenFactory.Tween ("FlashWinWait", 0.0f, 1.0f, 1.25f, TweenScaleFunctions.Linear, (t1) =>
			                    {
			}, (t1) =>
			                    {
				TweenFactory.Tween ("FlashWin", 1.0f, 0.0f, 0.25f, TweenScaleFunctions.Linear, (t3) =>
				                    {
					WinTextWindow.GetComponent<CanvasGroup>().alpha = t3.CurrentValue;
				}, (t3) =>
				                    {
					DONE_TotalWin();
				});
			});
		});
	}

	/// <summary>
	/// Puts every pay table row back to its normal color, then starts the minigame or the next
	/// spin.
	/// </summary>
	void DONE_TotalWin()
	{
		for (int i = 0; i < PayTableAmountsText.Length; i ++)
		{
			PayTableAmountsText[i].color = PayTextColor;
		}

		if (NeedsMiniGame)
		{
			NeedsMiniGame = false;
			
			StoredBet = GlobalVars.Bet;

			PlayWinEffectSound();

			Minigame.Begin(DONE_Minigame);
			PayTableAmounts.SetActive(false);
		}
		else
		NextSpin();
	}

	/// <summary>
	/// Shows one line's win, lights its pay table row and flashes its payline. Done is true for a
	/// single winning line, which goes on to DONE_LastWin; otherwise DONE_FlashWin moves to index
	/// Which + 1. Tween keys carry the line number, so flashes of different lines don't share a
	/// key.
	/// </summary>
	void ShowWinTextWindow(int Which, int Line, int WinAmount, bool Done)
	{
		WinTextWindow.SetActive(true);
		WinText.text = string.Format (DisplayWinText, Line, WinAmount);

		// WinType is indexed by line number, so this lights the row of the tier that line paid.
		PayTableAmountsText[WinType[Line]].color = WinTextColor;

		// Fade in pay line
		TweenFactory.Tween ("FadeInPayLine" + Line, 0.0f, 1.0f, 0.25f, TweenScaleFunctions.Linear, (t3) => 
		{
			Paylines[Line - 1].GetComponent<SpriteRenderer>().color = new Color (Paylines[Line - 1].GetComponent<SpriteRenderer>().color.r, Paylines[Line - 1].GetComponent<SpriteRenderer>().color.g, Paylines[Line - 1].GetComponent<SpriteRenderer>().color.b, t3.CurrentValue);
		}, (t3) => 
		{
			TweenFactory.Tween ("FadeInPayLineWait" + Line, 0.0f, 1.0f, 0.45f, TweenScaleFunctions.Linear, (t4) => 
			{
			}, (t4) => 
			{
				// The fade-out tween writes nothing while it runs; its completion sets the
				// payline's alpha to the end value 0, so the line vanishes at once 0.5 s later and
				// the row color is restored.
				TweenFactory.Tween ("FadeOutPayLine" + Line, 1.0f, 0.0f, 0.50f, TweenScaleFunctions.Linear, (t5) => 
				{
				}, (t5) =>
				{
					Paylines[Line - 1].GetComponent<SpriteRenderer>().color = new Color (Paylines[Line - 1].GetComponent<SpriteRenderer>().color.r, Paylines[Line - 1].GetComponent<SpriteRenderer>().color.g, Paylines[Line - 1].GetComponent<SpriteRenderer>().color.b, t5.CurrentValue);
					PayTableAmountsText[WinType[Line]].color = PayTextColor;
				});
			});
		});

		if (Done)
		TweenFactory.Tween ("WinFadeIn", 0.0f, 1.0f, 0.25f, TweenScaleFunctions.Linear, (t2) => 
		{
			WinTextWindow.GetComponent<CanvasGroup>().alpha = t2.CurrentValue;
		}, (t2) => 
		{
			DONE_LastWin();
		});
		else
		TweenFactory.Tween ("WinFadeIn", 0.0f, 1.0f, 0.25f, TweenScaleFunctions.Linear, (t2) => 
		                                      {
			WinTextWindow.GetComponent<CanvasGroup>().alpha = t2.CurrentValue;
		}, (t2) => 
		                                      {
			DONE_FlashWin(Which + 1);
		});
	}

	/// <summary>
	/// Holds the line's text 0.75 s, fades it out in 0.25 s, then shows the next index.
	/// </summary>
	void DONE_FlashWin(int Which)
	{
		TweenFactory.Tween ("FlashWinWait", 0.0f, 1.0f, 0.75f, TweenScaleFunctions.Linear, (t1) =>
		                                      {
		}, (t1) =>
		                                      {
			TweenFactory.Tween ("FlashWin", 1.0f, 0.0f, 0.25f, TweenScaleFunctions.Linear, (t2) =>
			                                      {
				WinTextWindow.GetComponent<CanvasGroup>().alpha = t2.CurrentValue;
			}, (t2) =>
			                                      {
				DoWins (Which);
			});
		});
	}

	/// <summary>
	/// Starts the 2 s hold and fade of the single-line window but goes on to the minigame or
	/// NextSpin at once without waiting for it; an automatic spin still waits two more seconds in
	/// NextSpin.
	/// </summary>
	void DONE_LastWin()
	{
		TweenFactory.Tween ("LastWinWait", 0.0f, 1.0f, 2.0f, TweenScaleFunctions.Linear, (t1) =>
		                                      {
		}, (t1) =>
		                                      {
			TweenFactory.Tween ("LastWin", 1.0f, 0.0f, 0.25f, TweenScaleFunctions.Linear, (t2) =>
			                                      {
				WinTextWindow.GetComponent<CanvasGroup>().alpha = t2.CurrentValue;
			}, (t2) =>
			                                      {
			});
		});
		
		if (NeedsMiniGame)
		{
			NeedsMiniGame = false;
			
			// Stored so DONE_Minigame can restore the unchanged bet.
			StoredBet = GlobalVars.Bet;

			PlayWinEffectSound();

			Minigame.Begin(DONE_Minigame);
			PayTableAmounts.SetActive(false);
		}
		else
		NextSpin();
	}

	void PlayWinEffectSound()
	{
		// Picks one clip from Voices at random; Range with int bounds excludes Length, so every
		// index stays in the array.
		SoundPlayer.PlayOneShot(Voices[UnityEngine.Random.Range(0, Voices.Length)], GlobalVars.SoundVolume);
	}

	public void SetNotifications()
	{
		return;
	}
	
	/// <summary>
	/// Hooks the rewarded video callbacks while this object is enabled; OnDisable removes the same
	/// handlers, so none stay attached to a disabled controller.
	/// </summary>
	void OnEnable()
	{
		SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent;
		SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFailEvent;
		SupersonicEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		
		SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
		SupersonicEvents.onVideoStartEvent += VideoStartEvent;
		SupersonicEvents.onVideoEndEvent += VideoEndEvent;
		
	}
	
	void OnDisable()
	{
		SupersonicEvents.onRewardedVideoInitSuccessEvent -= RewardedVideoInitSuccessEvent;
		SupersonicEvents.onRewardedVideoInitFailEvent -= RewardedVideoInitFailEvent;
		SupersonicEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
		SupersonicEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
		
		SupersonicEvents.onVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
		SupersonicEvents.onVideoStartEvent -= VideoStartEvent;
		SupersonicEvents.onVideoEndEvent -= VideoEndEvent;
	}

	void RewardedVideoInitSuccessEvent() 
	{
	}
	
	/// <summary>
	/// If the video service fails to start, the ad wait restarts and play goes on with NextSpin.
	/// </summary>
	void RewardedVideoInitFailEvent(SupersonicError error) 
	{
		Debug.Log("Init rewarded video error ");
		GlobalVars.NextAdTimeStamp = DateTime.Now + new TimeSpan (0, NextAdTime, 0);
		GlobalVars.Save();
		NextSpin();
	}
	
	
	void RewardedVideoAdOpenedEvent() 
	{
	}
	
	/************* RewardedVideo AdInfo Delegates *************/
	void RewardedVideoAdClosedEvent() 
	{
	}
	
	void VideoAvailabilityChangedEvent(bool available) 
	{
	}
	
	void VideoStartEvent() 
	{
	}
	
	void VideoEndEvent() 
	{
	}
	
	/// <summary>
	/// A completed reward opens the ad bonus game, which reports back to DONE_AdBonus.
	/// </summary>
	void RewardedVideoAdRewardedEvent(SupersonicPlacement placement) 
	{
		AdBonus.Begin(DONE_AdBonus);
	}

	/// <summary>
	/// Steps the bet up through 1, 2, 3, 5, 10, 25, 50, 100 and 250; 250 and any value off the list
	/// go back to 1.
	/// </summary>
	public void CLICK_RaiseBet()
	{
		PlaySound(ButtonSound);

		if (GlobalVars.Bet == 1)
		{
			GlobalVars.Bet = 2;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 2)
		{
			GlobalVars.Bet = 3;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 3)
		{
			GlobalVars.Bet = 5;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 5)
		{
			GlobalVars.Bet = 10;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 10)
		{
			GlobalVars.Bet = 25;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 25)
		{
			GlobalVars.Bet = 50;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 50)
		{
			GlobalVars.Bet = 100;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 100)
		{
			GlobalVars.Bet = 250;
			UpdateBetButton();
			return;
		}
		
		GlobalVars.Bet = 1;
		UpdateBetButton();
	}

	/// <summary>
	/// Steps the bet down the same list; 1 wraps to 250, and 250 or any value off the list goes to
	/// 100.
	/// </summary>
	public void CLICK_LowerBet()
	{
		PlaySound(ButtonSound);

		if (GlobalVars.Bet == 1)
		{
			GlobalVars.Bet = 250;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 2)
		{
			GlobalVars.Bet = 1;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 3)
		{
			GlobalVars.Bet = 2;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 5)
		{
			GlobalVars.Bet = 3;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 10)
		{
			GlobalVars.Bet = 5;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 25)
		{
			GlobalVars.Bet = 10;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 50)
		{
			GlobalVars.Bet = 25;
			UpdateBetButton();
			return;
		}
		if (GlobalVars.Bet == 100)
		{
			GlobalVars.Bet = 50;
			UpdateBetButton();
			return;
		}
		
		GlobalVars.Bet = 100;
		UpdateBetButton();
	}

	/// <summary>
	/// Same test scoring as GetTestWin, reduced to whether anything pays.
	/// </summary>
	bool SeeIfSpinWillWin()
	{
		WinCoins = 0;
		
		int TotalWin = 0;
		for (int Line = 0; Line < 5; Line ++)
		{
			WinCoins = 0;
			CheckWin(Line + 1, true);

			if (WinCoins > 0)
			{
				TotalWin = TotalWin + WinCoins;
			}
		}
		
		WinCoins = 0;

		NeedsMiniGame = false;

		if (TotalWin == 0)
		return false;

		return true;
	}

	/// <summary>
	/// Target position for each reel's stop; -1 means not drawn yet.
	/// </summary>
	int ReelStop1 = -1;
	int ReelStop2 = -1;
	int ReelStop3 = -1;
	/// <summary>
	/// WildAmount is the factor each wild applies to Multiplier, so at 1 a wild only substitutes.
	/// Multiplier is shared state that each check resets to 1 and CheckWin reads right after the
	/// check that matched.
	/// </summary>
	int WildAmount = 1;
	int Multiplier = 1;
	/// <summary>
	/// ReelSpots holds the drawn symbol objects; slots 1 to 9 are used, three per reel starting at
	/// 1, 4 and 7. Order holds the three strips built in Start.
	/// </summary>
	GameObject [] ReelSpots = new GameObject [20];
	int [][] Order = new int [3][];

	int WINAMOUNT_Big = 10; // Times bet placed
	int WINAMOUNT_Huge = 50; // Times bet placed
	int WINAMOUNT_Epic = 100; // Times bet placed

		/// <summary>
		/// Scores all five lines with reel 3 at ReelStop3 and returns the sum. The local TotalWin
		/// hides the field, so the spin's shown total is untouched, and WinCoins and NeedsMiniGame
		/// are cleared afterwards so the real scoring starts fresh.
		/// </summary>
		int GetTestWin()
		{
			WinCoins = 0;
			
			int TotalWin = 0;
			for (int Line = 0; Line < 5; Line ++)
			{
				WinCoins = 0;
				CheckWin(Line + 1, true);
				
				if (WinCoins > 0)
				{
					TotalWin = TotalWin + WinCoins;
				}
			}
			
			WinCoins = 0;
			
			NeedsMiniGame = false;

			return TotalWin;
		}

	void DoMoveUp1()
	{
		int Type;
		int Reel1Pos = Reel1 - 1;
		if (Reel1Pos < 0)
			Reel1Pos = 25;

		// Normal Checks
		Type = Order[0][Reel1Pos / 2];
		
		if (Reel1Pos % 2 != 0)
			Type = REEL_BLANK;

		if (Type == REEL_MOVEUP1BAR || Type == REEL_MOVEUP2BAR || Type == REEL_MOVEUP3BAR)
		{
			Reel1 --;
			if (Reel1 < 0)
				Reel1 = 25;
			
			SoundPlayer.PlayOneShot(SOUND_MoveUp, GlobalVars.SoundVolume);
			
			UpdateReel(1, Reel1);
		}
	}
	
	/// <summary>
	/// Same as DoMoveUp1 for reel 2, using strip 2 and slots 4 to 6.
	/// </summary>
	void DoMoveUp2()
	{
		int Type;
		int Reel2Pos = Reel2 - 1;
		if (Reel2Pos < 0)
			Reel2Pos = 25;
		
		// Normal Checks
		Type = Order[1][Reel2Pos / 2];
		
		if (Reel2Pos % 2 != 0)
			Type = REEL_BLANK;
		
		if (Type == REEL_MOVEUP1BAR || Type == REEL_MOVEUP2BAR || Type == REEL_MOVEUP3BAR)
		{
			Reel2 --;
			if (Reel2 < 0)
				Reel2 = 25;
			
			SoundPlayer.PlayOneShot(SOUND_MoveUp, GlobalVars.SoundVolume);
			
			UpdateReel(4, Reel2);
		}
	}
	
	/// <summary>
	/// Same as DoMoveUp1 for reel 3; it runs before FinishSpin scores, so a moved bar is counted.
	/// </summary>
	void DoMoveUp3()
	{
		int Type;
		int Reel3Pos = Reel3 - 1;
		if (Reel3Pos < 0)
			Reel3Pos = 25;
		
		// Normal Checks
		Type = Order[2][Reel3Pos / 2];
		
		if (Reel3Pos % 2 != 0)
			Type = REEL_BLANK;
		
		if (Type == REEL_MOVEUP1BAR || Type == REEL_MOVEUP2BAR || Type == REEL_MOVEUP3BAR)
		{
			Reel3 --;
			if (Reel3 < 0)
				Reel3 = 25;
			
			SoundPlayer.PlayOneShot(SOUND_MoveUp, GlobalVars.SoundVolume);
			
			UpdateReel(7, Reel3);
		}
	}

}
