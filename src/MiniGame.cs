using UnityEngine;
using UnityEngine.UI;
using DigitalRuby.Tween;

/// <summary>
/// Minigame screen with three picks. Begin deals the prizes, 400, 1,000 and 2,000 times the bet, to
/// the picks at random, the player picks one, every prize shows, and the callback gets the pick's prize.
/// </summary>
public class MiniGame : MonoBehaviour {

	public Text[] PrizeText;
	public Button[] SelectionButtons;

	public delegate void DONE_MiniGame (int WinAmount);

	private DONE_MiniGame Finished = null;

	int[] Prizes = new int[3];
	int[] PrizeMultiples = new int[] { 400, 1000, 2000 };

	bool CanClick = true;

	/// <summary>
	/// Call this each time the screen is shown. It resets the picks and deals the prizes at the
	/// current bet.
	/// </summary>
	public void Begin(DONE_MiniGame End)
	{
		CanClick = true;

		// Show
		this.gameObject.SetActive (true);

		// Who to call when done
		Finished = End;

		for (int i = 0; i < SelectionButtons.Length; i++)
		{
			SelectionButtons [i].interactable = true;
			PrizeText [i].gameObject.SetActive (false);
			PrizeText [i].color = new Color (1f, 1f, 0.6f);
			Prizes [i] = PrizeMultiples [i] * GlobalVars.Bet;
		}

		// Shuffle the prizes over the three picks
		for (int i = 2; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			int Swap = Prizes [i];
			Prizes [i] = Prizes [j];
			Prizes [j] = Swap;
		}

		for (int i = 0; i < PrizeText.Length; i++)
			PrizeText [i].text = string.Format ("{0:N0}", Prizes [i]);
	}

	public void CLICK_Button(int Which)
	{
		// One pick per round. Begin turns this back on.
		if (!CanClick)
			return;

		CanClick = false;

		for (int i = 0; i < SelectionButtons.Length; i++)
		{
			SelectionButtons [i].interactable = false;
			PrizeText [i].gameObject.SetActive (true);
		}

		PrizeText [Which].color = new Color (1.0f, 0.5f, 0.0f);

		// So we can see what we got, then end
		TweenFactory.Tween ("FinishPick", 0f, 1f, 1f, TweenScaleFunctions.Linear, delegate (ITween<float> t1) {
		}, delegate (ITween<float> t1) {

			// Turn off before Finished, so the callback may call Begin again.
			this.gameObject.SetActive (false);
			Finished (Prizes [Which]);

		});
	}
}
