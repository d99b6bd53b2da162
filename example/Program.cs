/*
 * Reads commands from standard input and plays the game through them. Press maps each command to a
 * CLICK_ call on the GameController, a bonus screen or the newest MessageBox. Only an accepted
 * command is followed by 15 seconds of game time and a fresh print. Run checks the two win windows
 * between frames, since their texts fade before Print could show them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the host's part: builds the slot scene, runs its frames, turns typed commands into button
/// presses and prints the screen after each.
/// </summary>
public static class Program
{
	/// <summary>Game time run after each command: enough for a spin and its win display.</summary>
	const float SecondsAfterCommand = 15f;

	static readonly float[] ReelColumns = { 60f, 169f, 277f };
	static readonly float[] WindowRows = { 370f, 325f, 280f };

	public static void Main()
	{
		GameController Game = SlotScene.Build();
		// The first run gives every behaviour its Start and lets the opening state settle before
		// the first print.
		Run(Game, SecondsAfterCommand);
		Print(Game);

		string Line;
		// ReadLine gives null at the end of input, which ends the program without a quit.
		while ((Line = Console.ReadLine()) != null)
		{
			string[] Words = Line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (Words.Length == 0)
				continue;
			if (!Press(Game, Words))
			{
				Console.WriteLine("unknown command: " + Line.Trim());
				continue;
			}
			// Checked after Press, so the game's CLICK_Quit has run before the host returns
			// without running further time.
			if (Words[0] == "quit")
				return;
			// After wait N this adds 15 seconds to the N already run in Press: wait 5 gives 20
			// seconds in all.
			Run(Game, SecondsAfterCommand);
			Print(Game);
		}
	}

	/// <summary>Presses what the command names; a button that is hidden or not interactable does nothing.</summary>
	static bool Press(GameController Game, string[] Words)
	{
		int Number = 0;
		// Only coffin, pick and wait take a single whole-number argument; every other command
		// takes none, so spin 2 or pick x is rejected.
		if (Words.Length != (Words[0] == "coffin" || Words[0] == "pick" || Words[0] == "wait" ? 2 : 1)
			|| (Words.Length == 2 && !int.TryParse(Words[1], out Number)))
			return false;
		// FindObjectsOfType skips inactive objects, so the prefab under the hidden holder is never
		// chosen; of the shown boxes the last, in creation order, is the newest.
		MessageBox Box = Object.FindObjectsOfType<MessageBox>().LastOrDefault();
		bool OneToThree = Number >= 1 && Number <= 3;
		switch (Words[0])
		{
			// Button state is checked here because the CLICK_ methods are called directly; bet,
			// auto, options and quit skip the check.
			case "spin": if (Pressable(Game.ButtonSpin.GetComponent<Button>())) Game.CLICK_Spin(); return true;
			case "raise": if (Pressable(Game.Button_RaiseBet)) Game.CLICK_RaiseBet(); return true;
			case "lower": if (Pressable(Game.Button_LowerBet)) Game.CLICK_LowerBet(); return true;
			case "bet": Game.CLICK_Bet(); return true;
			case "auto": Game.AutoSpin.isOn = !Game.AutoSpin.isOn; return true;
			case "options": Game.CLICK_Options(); return true;
			case "quit": Game.CLICK_Quit(); return true;
			case "ok": if (Box != null && Pressable(Box.OKButton.GetComponent<Button>())) Box.CLICK_OK(); return true;
			case "cancel": if (Box != null && Pressable(Box.CancelButton.GetComponent<Button>())) Box.CLICK_Cancel(); return true;
			case "coffin":
				if (OneToThree && Pressable(Game.AdBonus.SelectionButtons[Number - 1])) Game.AdBonus.CLICK_Button(Number - 1);
				// A number outside 1 to 3 makes the command unknown, while a valid pick on a
				// button that cannot be pressed is accepted and does nothing.
				return OneToThree;
			case "pick":
				if (OneToThree && Pressable(Game.Minigame.SelectionButtons[Number - 1])) Game.Minigame.CLICK_Button(Number - 1);
				return OneToThree;
			// Wait 0 or a negative number runs no frames here.
			case "wait": Run(Game, Number); return true;
		}
		return false;
	}

	static bool Pressable(Button Pressed)
	{
		return Pressed.gameObject.activeInHierarchy && Pressed.interactable;
	}

	/// <summary>Runs game time; a win window's texts are printed as it starts to fade out.</summary>
	static void Run(GameController Game, float Seconds)
	{
		// One engine frame per pass, 0.02 s each: 15 seconds gives 750 frames, with the windows'
		// alphas sampled between them.
		for (int Frame = 0; Frame < Math.Round(Seconds / Engine.FrameTime); Frame++)
		{
			float WinAlpha = Alpha(Game.WinTextWindow);
			float BigWinAlpha = Alpha(Game.BigWinWindow);
			Engine.Advance(Engine.FrameTime);
			ShowFading(Game.WinTextWindow, WinAlpha, Game.WinText);
			ShowFading(Game.BigWinWindow, BigWinAlpha, Game.BigWinTitleText, Game.BigWinAmountText);
		}
	}

	static float Alpha(GameObject Window)
	{
		return Window.activeInHierarchy ? Window.GetComponent<CanvasGroup>().alpha : 0f;
	}

	static void ShowFading(GameObject Window, float AlphaBefore, params Text[] Texts)
	{
		// Prints once as alpha falls from full, say 1 to 0.98; a window that never reaches full
		// alpha prints nothing.
		if (AlphaBefore >= 1f && Alpha(Window) < 1f)
			foreach (Text Shown in Texts)
				Console.WriteLine(Shown.gameObject.name + ": " + Shown.text);
	}

	/// <summary>Prints what the player sees: every visible Text, the reel window, the buttons, what is open.</summary>
	static void Print(GameController Game)
	{
		Console.WriteLine("----");
		foreach (Text Shown in Object.FindObjectsOfType<Text>().Where(t => Visible(t.transform)))
			Console.WriteLine(Shown.gameObject.name + ": " + Shown.text);

		GameObject[] Symbols = Object.FindObjectsOfType<GameObject>().Where(s => s.transform.parent == Game.ReelsHolder.transform).ToArray();
		foreach (float Row in WindowRows)
		{
			Console.Write("reels:");
			foreach (float Column in ReelColumns)
			{
				GameObject Symbol = Symbols.FirstOrDefault(s => Math.Abs(s.transform.localPosition.x - Column) < 1f
					&& Math.Abs(s.transform.localPosition.y - Row) < 1f);
				Console.Write(" " + (Symbol == null ? "-" : Symbol.name.Replace("(Clone)", "")).PadRight(11));
			}
			Console.WriteLine();
		}

		Console.WriteLine("buttons: Spin " + OnOff(Pressable(Game.ButtonSpin.GetComponent<Button>())) + ", Raise " + OnOff(Pressable(Game.Button_RaiseBet))
			+ ", Lower " + OnOff(Pressable(Game.Button_LowerBet)) + ", AutoSpin " + OnOff(Game.AutoSpin.isOn));
		// One entry per active MessageBox, then the minigame, the ad bonus and options copies
		// while active, the copies found by the name Instantiate gives them.
		string[] Open = Object.FindObjectsOfType<MessageBox>().Select(b => "MessageBox")
			.Concat(Object.FindObjectsOfType<GameObject>().Where(o => o == Game.Minigame.gameObject || o == Game.AdBonus.gameObject
				|| o.name == Game.OptionsScreen.name + "(Clone)").Select(o => o.name)).ToArray();
		Console.WriteLine("open: " + (Open.Length == 0 ? "none" : string.Join(", ", Open)));
		Console.WriteLine("music: " + (Game.BackgroundSound.isPlaying ? "playing at volume " + Game.BackgroundSound.volume : "stopped"));
	}

	static bool Visible(Transform Shown)
	{
		for (; Shown != null; Shown = Shown.parent)
		{
			CanvasGroup Group = Shown.GetComponent<CanvasGroup>();
			// Any ancestor group at alpha 0 hides the text; a text with no group above it counts
			// as visible.
			if (Group != null && Group.alpha <= 0f)
				return false;
		}
		return true;
	}

	static string OnOff(bool On)
	{
		return On ? "on" : "off";
	}
}
