/*
 * Builds the whole slot screen in code and returns its GameController with every field filled.
 * Prefabs sit under an inactive holder, so they never run and FindObjectsOfType skips them, while
 * copies placed under an active parent do run. Besides that holder, the screen and a separate
 * Music object are the roots. Start and Update wait until the host advances the engine, but
 * OnEnable runs as each behaviour is added to an active object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the scene's part, as Unity would load it: builds the slot screen's objects in code and fills
/// every inspector field. Sounds, sprites and art are blank placeholders with names; prefabs sit
/// under an inactive holder.
/// </summary>
public static class SlotScene
{
	/// <summary>Reel symbol prefabs, at the indexes of GameController's REEL_ constants.</summary>
	static readonly string[] SymbolNames = { "BLANK", "PRIZEWHEEL", null, null, null, null, null, "WILD", "BAR1", "BAR2",
		"BAR3", "CHERRY", "REDSEVEN", "WHITESEVEN", "BLUESEVEN", "RODEOWILD", "SPINTOWIN", "MOVEUP1BAR", "MOVEUP2BAR",
		"MOVEUP3BAR", "MiniGame", "BONUSFrame" };

	/// <summary>The pay table rows, in the order of GameController.PayTableWins.</summary>
	static readonly string[] PayTableNames = { "3 Wilds", "3 Red Sevens", "3 Bar3", "3 Bar2", "3 Bar1", "3 Cherries",
		"Any 3 Bars", "2 Cherries", "1 Cherry" };

	public static GameController Build()
	{
		Transform Prefabs = Make("Prefabs", null).transform;
		// Set inactive before any prefab is made under it, so none of their behaviours ever gets
		// OnEnable or a frame.
		Prefabs.gameObject.SetActive(false);

		GameObject Screen = Make("GameController", null);
		Screen.AddComponent<AudioSource>();
		// Any OnEnable of GameController runs at this line, before the fields below are set; its
		// Start waits for the first engine frame, when all are filled.
		GameController Game = Screen.AddComponent<GameController>();
		Transform Root = Screen.transform;

		Game.ButtonSound = Clip("ButtonSound");
		Game.ReelsSpinMusic = Clip("ReelsSpinMusic");
		Game.ReelsSpinEnd = Clip("ReelsSpinEnd");
		Game.ReelsStopSound = Clip("ReelsStopSound");
		Game.LineWinSound = Clip("LineWinSound");
		Game.MultiLineWinSound = Clip("MultiLineWinSound");
		Game.SOUND_MoveUp = Clip("MoveUp");
		Game.Voices = new[] { Clip("Voice1"), Clip("Voice2") };
		Game.BigWinSounds = new[] { Clip("BigWin"), Clip("HugeWin"), Clip("EpicWin") };

		Game.TotalBetText = MakeText("TotalBetText", Root);
		Game.TicketsText = MakeText("TicketsText", Root);
		Game.BetText = MakeText("BetText", Root);
		Game.NextBonusText = MakeText("NextBonusText", Root);
		// ButtonSpin is the GameObject, not the Button, so callers reach the Button through
		// GetComponent.
		Game.ButtonSpin = Make("Spin", Root);
		Game.ButtonSpin.AddComponent<Button>();
		Game.Button_RaiseBet = Make("Raise", Root).AddComponent<Button>();
		Game.Button_LowerBet = Make("Lower", Root).AddComponent<Button>();
		Game.AutoSpin = Make("AutoSpin", Root).AddComponent<Toggle>();

		Game.Paylines = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			Game.Paylines[i] = Make("Payline" + (i + 1), Root);
			Game.Paylines[i].AddComponent<SpriteRenderer>();
		}

		// Same length as SymbolNames, 22; an entry that names nothing stays null, so an index
		// matches a name across both arrays.
		Game.ReelSymbols = new GameObject[SymbolNames.Length];
		for (int i = 0; i < SymbolNames.Length; i++)
			if (SymbolNames[i] != null)
				Game.ReelSymbols[i] = Make(SymbolNames[i], Prefabs);
		// Starts empty; Print reads whatever children it gets.
		Game.ReelsHolder = Make("Reels", Root);

		Game.WinTextWindow = Window("WinTextWindow", Root);
		Game.WinText = MakeText("WinText", Game.WinTextWindow.transform);
		Game.BigWinWindow = Window("BigWinWindow", Root);
		Game.BigWinBackground = Make("BigWinBackground", Game.BigWinWindow.transform).AddComponent<Image>();
		Game.BigWinTitleText = MakeText("BigWinTitleText", Game.BigWinWindow.transform);
		Game.BigWinAmountText = MakeText("BigWinAmountText", Game.BigWinWindow.transform);

		Game.PayTableAmounts = Make("PayTable", Root);
		// Nine texts, one per row name, index for index.
		Game.PayTableAmountsText = new Text[PayTableNames.Length];
		for (int i = 0; i < PayTableNames.Length; i++)
			Game.PayTableAmountsText[i] = MakeText(PayTableNames[i], Game.PayTableAmounts.transform);

		GameObject Box = Make("MessageBox", Prefabs);
		MessageBox Dialog = Box.AddComponent<MessageBox>();
		Box.AddComponent<AudioSource>();
		Box.AddComponent<CanvasGroup>();
		Dialog.ButtonSound = Clip("ButtonSound");
		Dialog.Title = MakeText("Title", Box.transform);
		Dialog.Message = MakeText("Message", Box.transform);
		Dialog.OKButton = Make("OKButton", Box.transform);
		Dialog.OKButton.AddComponent<Button>();
		MakeText("OKLabel", Dialog.OKButton.transform);
		Dialog.CancelButton = Make("CancelButton", Box.transform);
		Dialog.CancelButton.AddComponent<Button>();
		MakeText("CancelLabel", Dialog.CancelButton.transform);
		// Because GameObject.Clone remaps references into the copied tree, an instantiated box's
		// buttons and texts are its own children, not the prefab's.
		Game.MBPrefab = Box;
		Game.Holder = Make("MessageBoxes", Root);

		Game.OptionsScreen = Make("Options", Prefabs);
		Game.Confetti = Make("Confetti", Prefabs);
		Game.Confetti.AddComponent<KillObject>();

		// Added active under the screen, so Print lists it as open for as long as it stays active.
		Game.Minigame = Make("MiniGame", Root).AddComponent<MiniGame>();
		Game.Minigame.PrizeText = new Text[3];
		Game.Minigame.SelectionButtons = new Button[3];
		// Pick i+1 and its prize text share index i, which MiniGame uses for both arrays.
		for (int i = 0; i < 3; i++)
		{
			Game.Minigame.SelectionButtons[i] = Make("Pick" + (i + 1), Game.Minigame.transform).AddComponent<Button>();
			Game.Minigame.PrizeText[i] = MakeText("Pick" + (i + 1) + "Prize", Game.Minigame.transform);
		}

		Game.AdBonus = Make("AdBonus", Root).AddComponent<AdBonusGame>();
		Game.AdBonus.gameObject.AddComponent<AudioSource>();
		Game.AdBonus.SOUND_CoffinOpen = Clip("CoffinOpen");
		Game.AdBonus.SmokePrefab = Make("Smoke", Prefabs);
		Game.AdBonus.SmokePrefab.AddComponent<KillObject>();
		Game.AdBonus.CoffinFramesSprite = new Sprite[6];
		for (int i = 0; i < 6; i++)
			Game.AdBonus.CoffinFramesSprite[i] = new Sprite { name = (i < 3 ? "CoffinClosed" : "CoffinOpen") + (i % 3 + 1) };
		Game.AdBonus.PrizeText = new Text[3];
		Game.AdBonus.SelectionButtons = new Button[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject Coffin = Make("Coffin" + (i + 1), Game.AdBonus.transform);
			Coffin.AddComponent<Image>();
			// Image and Button share one object per coffin.
			Game.AdBonus.SelectionButtons[i] = Coffin.AddComponent<Button>();
			Game.AdBonus.PrizeText[i] = MakeText("Coffin" + (i + 1) + "Prize", Game.AdBonus.transform);
		}

		GameObject Music = Make("Music", null);
		Game.BackgroundSound = Music.AddComponent<AudioSource>();
		Game.BackgroundSound.clip = Clip("BackgroundMusic");
		Game.BackgroundSound.loop = true;
		// Play starts before the BackgroundSound behaviour is added, so its OnEnable, if any,
		// meets music already playing.
		Game.BackgroundSound.Play();
		Music.AddComponent<BackgroundSound>();

		return Game;
	}

	static GameObject Make(string Name, Transform Parent)
	{
		GameObject Made = new GameObject(Name);
		// The parent setter also adds the object to the parent's Children; a null parent leaves it
		// a root.
		Made.transform.parent = Parent;
		return Made;
	}

	static Text MakeText(string Name, Transform Parent)
	{
		return Make(Name, Parent).AddComponent<Text>();
	}

	/// <summary>A window that fades with its CanvasGroup; hidden until the game shows it.</summary>
	static GameObject Window(string Name, Transform Parent)
	{
		GameObject Made = Make(Name, Parent);
		// Hidden both ways at once, alpha 0 and inactive; Program's Alpha reads 0 for it until the
		// game shows it.
		Made.AddComponent<CanvasGroup>().alpha = 0f;
		Made.SetActive(false);
		return Made;
	}

	static AudioClip Clip(string Name)
	{
		return new AudioClip { name = Name };
	}
}
