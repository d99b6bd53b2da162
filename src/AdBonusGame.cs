/*
 * Runs a three-coffin pick-one bonus: Begin shuffles one top prize, one second prize and one
 * 10,000 prize across the coffins and shows the panel. CLICK_Button takes a single pick, opens
 * that coffin with sound and smoke, and opens the other two after 0.25 s. After 3 s it hides the
 * panel and passes the picked amount to the callback stored by Begin. Begin must run before any
 * click, since Finished and Rewards come from it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 
using System;
using DigitalRuby.Tween;

public class AdBonusGame : MonoBehaviour {

	public Text[] PrizeText;
	public Button[] SelectionButtons;
	/// <summary>
	/// Indices 0–2 are the closed coffin frames and 3–5 the matching open frames (used as 3+Which).
	/// </summary>
	public Sprite[] CoffinFramesSprite;
	public GameObject SmokePrefab;
	public AudioClip SOUND_CoffinOpen;

	private AudioSource SoundPlayer;

	public delegate void DONE_AdBonus (int WinAmount);

	private DONE_AdBonus Finished = null;

	/// <summary>
	/// Per coffin, an index into RewardsText and RewardAmounts: 0 is 10,000, 1 is 25,000, 2 is the
	/// minigame.
	/// </summary>
	int[] Rewards = new int[3];
	string[] RewardsText = new string[] { "10,000", "25,000", "Minigame" };
	/// <summary>
	/// The minigame prize reports -1 to the callback instead of a coin amount.
	/// </summary>
	int[] RewardAmounts = new int[] { 10000, 25000, -1 };

	/// <summary>
	/// Latches after the first click so only one coffin can be picked per round.
	/// </summary>
	bool CanClick = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void Begin(DONE_AdBonus End)
	{
		
		CanClick = true;
		
		// Show
		this.gameObject.SetActive (true);
		
		// Who to call when done
		Finished = End;
		
		for (int i = 0; i < SelectionButtons.Length; i++)
		{
			SelectionButtons[i].GetComponent<Image> ().sprite = CoffinFramesSprite [i];
			SelectionButtons [i].interactable = true;
		}


		PrizeText [0].gameObject.SetActive (false);
		PrizeText [1].gameObject.SetActive (false);
		PrizeText [2].gameObject.SetActive (false);

		Rewards [0] = 0;
		Rewards [1] = 0;
		Rewards [2] = 0;

		// 1st place
		Rewards [UnityEngine.Random.Range(0,3)] = 2;

		// 2nd place
		int SecondPlace = UnityEngine.Random.Range(0,3);
		// Rerolls until it lands on a slot still 0; two such slots remain, so it ends. Example:
		// first place at 1, roll 1 again, then roll 2 gives Rewards {0,1,2}.
		while (Rewards[SecondPlace] != 0)
			SecondPlace = UnityEngine.Random.Range(0,3);

		Rewards [SecondPlace] = 1;

		PrizeText [0].text = RewardsText [Rewards [0]];
		PrizeText [1].text = RewardsText [Rewards [1]];
		PrizeText [2].text = RewardsText [Rewards [2]];
		
		// Pale yellow for unpicked prizes; the picked one is recoloured orange on click.
		PrizeText [0].color = new Color (1f, 1f, 0.6f);
		PrizeText [1].color = new Color (1f, 1f, 0.6f);
		PrizeText [2].color = new Color (1f, 1f, 0.6f);
		
	}	

	protected int randomInt(int Max)
	{
		return (UnityEngine.Random.Range(0, Max));
	}

	public void CLICK_Button(int Which)
	{
	
		if (!CanClick)
			return;
	
		CanClick = false;

		// Needs an AudioSource on this object.
		SoundPlayer = GetComponent<AudioSource> ();
	
		SelectionButtons [0].interactable = false;
		SelectionButtons [1].interactable = false;
		SelectionButtons [2].interactable = false;
		
		PrizeText [Which].gameObject.SetActive (true);
		PrizeText [Which].color = new Color (1.0f, 0.5f, 0.0f);
		
		SoundPlayer.PlayOneShot (SOUND_CoffinOpen, GlobalVars.SoundVolume);
		
		SelectionButtons[Which].GetComponent<Image> ().sprite = CoffinFramesSprite [3+Which];
		
		// SMOKE
		GameObject Smoke = Instantiate (SmokePrefab);
		// Parenting first makes the local position below relative to the panel, placing smoke 40
		// units right of the chosen button.
		Smoke.transform.parent = this.transform;
		Vector3 SmokePos = new Vector3 (SelectionButtons [Which].transform.localPosition.x + 40.0f, SelectionButtons [Which].transform.localPosition.y, 0.0f);
		Smoke.transform.localPosition = SmokePos;
		Smoke.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		
		// So we can see what we got
		TweenFactory.Tween ("CoffinAnimate" + Which, 0f, 1f, 0.25f, TweenScaleFunctions.Linear, delegate (ITween<float> t3) {
		}, delegate (ITween<float> t3) {
			// After the 0.25 s open, a second sound plays as the remaining coffins open.
			SoundPlayer.PlayOneShot (SOUND_CoffinOpen, GlobalVars.SoundVolume);
			 
			
			if (Which != 0)
				OpenOtherSelections(0);
			if (Which != 1)
				OpenOtherSelections(1);
			if (Which != 2)
				OpenOtherSelections(2);
	
				
		});
				
		
		// Then end
		TweenFactory.Tween ("FinishMiniGame", 0f, 3f, 3f, TweenScaleFunctions.Linear, delegate (ITween<float> t4) {
		}, delegate (ITween<float> t4) {
			
			// Turn off
			this.gameObject.SetActive (false);
			// Finished is called after hiding, so the callback may call Begin again.
			Finished (RewardAmounts[Rewards[Which]]);
			
		});
		
	}
	
	/// <summary>
	/// Shows the open frame now and reveals that coffin's prize text 0.25 s later, leaving its
	/// colour pale yellow.
	/// </summary>
	void OpenOtherSelections(int Which)
	{
		SelectionButtons[Which].GetComponent<Image> ().sprite = CoffinFramesSprite [3+Which];
		
		TweenFactory.Tween ("CoffinAnimate" + Which, 0f, 1f, 0.25f, TweenScaleFunctions.Linear, delegate (ITween<float> t3) {
		}, delegate (ITween<float> t3) {
			
			PrizeText [Which].gameObject.SetActive (true);
			
		});
		
	}
}
