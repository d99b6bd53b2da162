using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the slot screen as the example does, from empty PlayerPrefs, GlobalVars at their defaults
/// and a fixed seed; reaches the private rules that have no public way in.
/// </summary>
static class Slot
{
	static readonly FieldInfo[] State = typeof(GlobalVars).GetFields(BindingFlags.Public | BindingFlags.Static);
	static readonly object[] Defaults = State.Select(f => f.GetValue(null)).ToArray();

	/// <summary>GlobalVars as a fresh start of the game has them.</summary>
	public static void DefaultState()
	{
		for (int i = 0; i < State.Length; i++)
			State[i].SetValue(null, Defaults[i]);
	}

	public static void Reset(int Seed = 1)
	{
		foreach (GameObject Old in Object.FindObjectsOfType<GameObject>(true))
			Object.DestroyImmediate(Old);
		PlayerPrefs.DeleteAll();
		DefaultState();
		Supersonic.Agent.VideoAvailable = true;
		UnityEngine.Random.InitState(Seed);
	}

	/// <summary>Builds the scene after Saved has written any saved state, and runs its first second.</summary>
	public static GameController Open(int Seed = 1, Action Saved = null)
	{
		Reset(Seed);
		Saved?.Invoke();
		GameController Game = SlotScene.Build();
		Engine.Advance(1.1f);
		return Game;
	}

	public static bool SpinPressable(GameController Game)
	{
		return Game.ButtonSpin.GetComponent<Button>().interactable;
	}

	/// <summary>A message box made as GameController makes one, not yet opened.</summary>
	public static MessageBox NewBox(GameController Game)
	{
		return Object.Instantiate(Game.MBPrefab, Vector3.zero, Quaternion.identity, Game.Holder.transform).GetComponent<MessageBox>();
	}

	public static MessageBox OpenBox()
	{
		return Object.FindObjectsOfType<MessageBox>().SingleOrDefault();
	}

	/// <summary>Makes the ad offer due, spins, and returns the box the spin's end opened, if any.</summary>
	public static MessageBox OfferAd(GameController Game)
	{
		GlobalVars.NextAdTimeStamp = DateTime.Now.AddSeconds(-1);
		Engine.Advance(0.1f);
		Game.CLICK_Spin();
		Engine.Advance(15f);
		return OpenBox();
	}

	/// <summary>The minigame's dealt prizes, pick by pick, as its texts show them.</summary>
	public static int[] Prizes(MiniGame Screen)
	{
		return Screen.PrizeText.Select(t => int.Parse(t.text.Replace(",", ""))).ToArray();
	}

	public static string Label(GameObject Button)
	{
		return Button.GetComponentInChildren<Text>().text;
	}

	public static T Get<T>(object Target, string Field)
	{
		return (T)Target.GetType().GetField(Field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Target);
	}

	public static void Set(object Target, string Field, object Value)
	{
		Target.GetType().GetField(Field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Target, Value);
	}

	public static object Call(object Target, string Method, params object[] Args)
	{
		return Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Target, Args);
	}

	/// <summary>Scores one payline with the reels at the given positions, as FinishSpin does.</summary>
	public static int Score(GameController Game, int Reel1, int Reel2, int Reel3, int Line)
	{
		Set(Game, "Reel1", Reel1);
		Set(Game, "Reel2", Reel2);
		Set(Game, "Reel3", Reel3);
		Set(Game, "WinCoins", 0);
		Call(Game, "CheckWin", Line, false);
		return Get<int>(Game, "WinCoins");
	}

	/// <summary>Runs game time and counts the spins that start in it.</summary>
	public static int CountSpins(GameController Game, float Seconds)
	{
		int Spins = 0;
		bool Spinning = Get<bool>(Game, "ReelsSpinning");
		for (int Frame = 0; Frame < Seconds / Engine.FrameTime; Frame++)
		{
			Engine.Advance(Engine.FrameTime);
			bool Now = Get<bool>(Game, "ReelsSpinning");
			if (Now && !Spinning)
				Spins++;
			Spinning = Now;
		}
		return Spins;
	}
}
